/*
 * A list of GuildMatchUpOpponentData; Initialize empties it for reuse.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GuildMatchUpOpponentDataList : List<GuildMatchUpOpponentData> 
    {
        public GuildMatchUpOpponentDataList() { Initialize(); }

        public void Initialize()
        {
            Clear();
        }
    }
}
