/*
 * Keeps a pool of reusable packet workers keyed by packet id, backed by a factory manager.
 * Allocate takes a pooled worker for an id if one exists and otherwise asks the factory manager,
 * while Deallocate puts a worker back into the pool. The constructor calls Initialize, which
 * empties the pool and initializes the factory manager.
 */
using System.Net.Sockets;
using System.Collections.ObjectModel;
using VELDANIA;
using Packet;
using Network.Base;


namespace Network.Packet
{
    public class PacketWorkerManager
    {
        private MultiDictionary<ePacketId, IPacketWorker> PacketWorkerMap { get; set; }
        private PacketWorkerFactoryManager PacketWorkerFactoryManager { get; set; }


        public PacketWorkerManager()
        {
            PacketWorkerMap = new MultiDictionary<ePacketId, IPacketWorker>();
            PacketWorkerFactoryManager = new PacketWorkerFactoryManager();

            Initialize();
        }

        /// <summary>
        /// Calling this again later drops every pooled worker.
        /// </summary>
        public void Initialize()
        {
            PacketWorkerMap.Clear();
            PacketWorkerFactoryManager.Initialize();
        }

        public void AddPacketWorker(ePacketId packetId, IPacketWorker packetWorker)
        {
            PacketWorkerMap.Add(packetId, packetWorker);
        }

        /// <summary>
        /// Workers registered here are only reached through Allocate once the pool holds no usable
        /// worker for that id.
        /// </summary>
        public bool AddPacketWorkerFactory(ePacketId packetId, IPacketWorker packetWorker)
        {
            return PacketWorkerFactoryManager.Add(packetId, packetWorker);
        }

        public IPacketWorker Allocate(ePacketId packetId)
        {
            IPacketWorker packetWorker = null;
            ReadOnlyCollection<IPacketWorker> packetWorkerCollection = PacketWorkerMap.EqualRange(packetId);
            foreach (var v in packetWorkerCollection)
            {
                packetWorker = v;
                // Null entries are skipped; the first non-null one is removed and returned at
                // once, so the loop stops as soon as the map changes.
                if (packetWorker != null)
                {
                    PacketWorkerMap.Remove(packetId, packetWorker);
                    return packetWorker;
                }
            }

            packetWorker = PacketWorkerFactoryManager.Allocate(packetId);
            return packetWorker;
        }

        public void Deallocate(ePacketId packetId, IPacketWorker packetWorker)
        {
            // The worker returns to the pool Allocate draws from, so it can be handed out again
            // for this id.
            PacketWorkerMap.Add(packetId, packetWorker);
        }
    }
}
