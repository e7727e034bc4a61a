/*
 * A factory whose Create returns another IPacketWorker.
 */
namespace Network.Base
{
    public interface IPacketWorker
    {
        IPacketWorker Create();
    }
}
