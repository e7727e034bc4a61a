/*
 * A List of strings given its own type name, adding no members.
 */
namespace Packet.Data
{
    using System.Collections.Generic;

    public class AccountIdList : List<string>
    {
        public AccountIdList() { }
    }
}
