using Packet.Base;
using Network.Base;


namespace ClientNetworkLib.Network
{
    /// <summary>
    /// Posts the packet string to the server URL in the form field "param".
    /// </summary>
    public class WebPeerForPost : WebClientPeerBase
    {
        public WebPeerForPost(IMarshaller marshaller,
                              IPacketManager packetManager,
                              IPacketHandlerManager packetHandlerManager,
                              string url)
          : base(marshaller, packetManager, packetHandlerManager, url)
        {
        }

        public override string GetURL(IPacket packet)
        {
            MakeParameter(packet);
            URL = ServerURL;
            return URL;
        }
    }
}
