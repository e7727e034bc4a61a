/*
 * Holds the client's major, middle and minor version numbers and builds the dotted "1.1.4" string
 * once in the static constructor. It compares incoming version parts against these numbers, while
 * the patch number is read live from AssetManager each time.
 */
using UnityEngine;

namespace DORTATIA
{
    public static class GameVersion
    {
        public static readonly int CLIENT_MAJOR = 1;
        public static readonly int CLIENT_MIDDLE = 1;
        public static readonly int CLIENT_MINOR = 4;

        public static int PatchVersion
        {
            get
            {
                return MonoSingleton<AssetManager, DontDestroyable>.inst.ClientPatchVersion;
            }
        }

        public static string ClientVersionString { get; private set; }
        public static string UIVersionString { get; private set; }

        static GameVersion()
        {
            var _sb = new System.Text.StringBuilder();
            _sb.Clear();
            ClientVersionString = _sb.AppendArray(CLIENT_MAJOR.ToString(), ".", CLIENT_MIDDLE.ToString(), ".", CLIENT_MINOR.ToString());
        }

        public static void SetupClientVersion()
        {
            UIVersionString = Util.SbConcat("Ver ", GameVersion.ClientVersionString, ".", PatchVersion.ToString());
        }

        /// <summary>
        /// Exact text comparison with the decimal form, so "01" or " 1" does not match 1.
        /// </summary>
        public static bool IsMatchMajorVersion(string strVersion_)
        {
            return CLIENT_MAJOR.ToString() == strVersion_;
        }

        public static bool IsMatchMiddleVersion(string strVersion_)
        {
            return CLIENT_MIDDLE.ToString() == strVersion_;
        }

        public static bool IsMatchMinorVersion(string strVersion_)
        {
            return CLIENT_MINOR.ToString() == strVersion_;
        }

        public static bool IsMatchPatchVersion(string strVersion_)
        {
            return PatchVersion.ToString() == strVersion_;
        }
    }

}
