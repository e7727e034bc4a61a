/*
 * Registry of worker factories keyed by packet id. Add and Allocate take a shared lock, so they
 * can be called from several threads. Allocate returns whatever the registered worker's Create
 * produces.
 */
using System.Collections.Generic;
using Packet;
using Network.Base;


namespace Network.Packet
{
    public class PacketWorkerFactoryManager
    {
        private object PacketWorkerFactoryMapLock { get; set; }
        private Dictionary<ePacketId, IPacketWorker> PacketWorkerFactoryMap { get; set; }


        public PacketWorkerFactoryManager()
        {
            PacketWorkerFactoryMapLock = new object();
            PacketWorkerFactoryMap = new Dictionary<ePacketId, IPacketWorker>();
        }
        
        /// <summary>
        /// Removes every registered factory. Unlike Add and Allocate, it does not take the lock.
        /// </summary>
        public void Initialize()
        {
            PacketWorkerFactoryMap.Clear();
        }

        /// <summary>
        /// The first registration wins; a duplicate id returns false and leaves the existing entry.
        /// </summary>
        public bool Add(ePacketId packetId, IPacketWorker packetWorker)
        {
            lock (PacketWorkerFactoryMapLock)
            {
                if (PacketWorkerFactoryMap.ContainsKey(packetId) == true)
                {
                    return false;
                }

                PacketWorkerFactoryMap.Add(packetId, packetWorker);
                return true;
            }
        }

        /// <summary>
        /// Returns null for an unregistered id. Create runs while the lock is held.
        /// </summary>
        public IPacketWorker Allocate(ePacketId packetId)
        {
            lock (PacketWorkerFactoryMapLock)
            {
                IPacketWorker packetWorkerCreateor = null;
                if (PacketWorkerFactoryMap.TryGetValue(packetId, out packetWorkerCreateor) == false)
                {
                    return null;
                }

                return packetWorkerCreateor.Create();
            }
        }
    }
}
