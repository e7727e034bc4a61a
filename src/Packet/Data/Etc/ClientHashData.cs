/*
 * Pairs a unique id string with a client hash string, both starting empty rather than null.
 */
namespace Packet.Data.Etc
{
    public class ClientHashData
    {
        public ClientHashData()
        {
            UniqueId = string.Empty;
            ClientHash = string.Empty;
        }

        public string UniqueId { get; set; }
        public string ClientHash { get; set; }
    }
}
