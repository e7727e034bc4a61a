/*
 * GetURL first lets MakeParameter number and marshal the packet into Parameter, then builds the
 * query URL from ServerURL, so each call replaces the previous URL.
 */
using System;
using Packet.Base;
using Network.Base;


namespace ClientNetworkLib.Network
{
    /// <summary>
    /// Sends the packet string in the query of the URL: "server URL?param=...".
    /// </summary>
    public class WebPeerForGet : WebClientPeerBase
    {
        public WebPeerForGet(IMarshaller marshaller,
                             IPacketManager packetManager,
                             IPacketHandlerManager packetHandlerManager,
                             string url)
          : base(marshaller, packetManager, packetHandlerManager, url)
        {
        }

        public override string GetURL(IPacket packet)
        {
            MakeParameter(packet);
            // EscapeDataString encodes the commas, '+', '/' and '=' in the packet string; a
            // Parameter of "a,b" becomes "a%2Cb".
            URL = string.Format("{0}?param={1}", ServerURL, Uri.EscapeDataString(Parameter));
            return URL;
        }
    }
}
