/*
 * Declares a MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;

namespace DORTATIA
{
    public class Txt_SkillIconLoader : MonoBehaviour
    {
    }
}
