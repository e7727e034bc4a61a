/*
 * Declares no members, so any class can implement it.
 */
namespace Network.Base
{
    public interface ISocketStream
    {
    }
}
