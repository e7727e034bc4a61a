/*
 * A plain list of tutorial records with no added constructor or reset.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class TutorialXMLDataList : System.Collections.Generic.List<TutorialXMLData>
    {
    }
}
