/*
 * Declares an empty class with no fields, methods or base type.
 */
using Packet;

namespace DORTATIA
{
    public class SpellClassType
    {
    }
}
