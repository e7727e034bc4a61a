/*
 * Empty parameter base type with only a no-argument constructor and no state.
 */
using VELDANIA.Utility;
using Packet.Base;

namespace Network.Base
{
    public class PacketWorkerParameterBase
    {
        public PacketWorkerParameterBase()
        {
        }
    }
}
