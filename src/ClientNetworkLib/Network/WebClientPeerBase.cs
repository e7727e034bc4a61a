using System;
using Packet.Base;
using Network.Base;
using Network.Utility;


namespace ClientNetworkLib.Network
{
    /// <summary>
    /// The client side of a web server peer: GetURL turns a packet into the request (URL and
    /// Parameter, "id,account,payload" with the key PacketUtility picks), WebServerRequest sends it,
    /// and OnCompletedRequest hands the reply to its packet handler.
    /// </summary>
    public abstract class WebClientPeerBase : IPeer
    {
        public string PeerId { get; set; }
        public IMarshaller Marshaller { get; set; }
        public string CryptoKey { get; set; }

        public string URL { get; protected set; }
        public string Parameter { get; protected set; }

        protected string ServerURL { get; set; }
        protected IPacketManager PacketManager { get; set; }
        protected IPacketHandlerManager PacketHandlerManager { get; set; }
        protected int PacketSequenceNo { get; set; }
        private IPacket LastPacket { get; set; }

        public abstract string GetURL(IPacket packet);

        public WebClientPeerBase(IMarshaller marshaller,
                                 IPacketManager packetManager,
                                 IPacketHandlerManager packetHandlerManager,
                                 string url)
        {
            PeerId = string.Empty;
            CryptoKey = string.Empty;
            Marshaller = marshaller;
            PacketManager = packetManager;
            PacketHandlerManager = packetHandlerManager;
            ServerURL = url;
            URL = url;
            Parameter = string.Empty;
        }

        public void InitializePacketSequenceNo()
        {
            PacketSequenceNo = 0;
        }

        /// <summary>
        /// Numbers the request (a resent packet keeps its number) and marshals it into Parameter.
        /// </summary>
        protected void MakeParameter(IPacket packet)
        {
            var webPacket = packet as JSONWebPacketBase;
            if (webPacket != null && packet != LastPacket)
            {
                webPacket.PacketSequenceNo = ++PacketSequenceNo;
            }
            LastPacket = packet;

            Parameter = PacketUtility.Marshal(Marshaller, PacketManager, packet, PeerId, CryptoKey);
        }

        /// <summary>
        /// Returns false when the reply has a bad header, an unknown packet id, a body that does not
        /// decrypt or parse, or no handler.
        /// </summary>
        public bool OnCompletedRequest(string responseText)
        {
            var requestParameter = new RequestParameter();
            if (PacketUtility.ExtractPacketHeader(responseText, ref requestParameter) == false)
            {
                return false;
            }

            IPacket packet = null;
            try
            {
                packet = PacketUtility.Unmarshal(Marshaller, PacketManager, requestParameter, CryptoKey);
            }
            catch (Exception)
            {
                return false;
            }

            if (packet == null)
            {
                return false;
            }

            return PacketHandlerManager.Execute(this, packet);
        }

        /// <summary>
        /// Only prepares the request; WebServerRequest sends it.
        /// </summary>
        public void Send(IPacket packet)
        {
            GetURL(packet);
        }

        public string GetPeerId()
        {
            return PeerId;
        }

        public Int64 GetPeerIdByInt64()
        {
            if (string.Empty == PeerId)
            {
                return -1;
            }

            return Convert.ToInt64(PeerId);
        }

        public IMarshaller GetMarshaller()
        {
            return Marshaller;
        }

        public string GetCryptoKey()
        {
            return CryptoKey;
        }
    }
}
