/*
 * One bool switch, false in a default instance.
 */
namespace GameLib.Data
{
    public struct SystemStruct
    {
        public bool AutoCSVUpdateEnabled;
    }
}
