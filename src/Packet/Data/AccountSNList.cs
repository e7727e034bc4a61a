/*
 * A List of long values given its own type name, adding no members.
 */
namespace Packet.Data
{
    using System.Collections.Generic;

    public class AccountSNList : List<long>
    {
        public AccountSNList() { }
    }
}
