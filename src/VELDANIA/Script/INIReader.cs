/*
 * Reads and writes keys in one INI file through the Windows profile-string functions, with the
 * path fixed at construction. Every read reuses one StringBuilder whose capacity caps the length
 * of a returned value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// (*.ini) INI Reader Class.
/// </summary>
namespace VELDANIA.Script {
    public class INIReader {
        [DllImport( "kernel32" )]
        private static extern long WritePrivateProfileString( string section, string key, string val, string filePath );

        [DllImport( "kernel32" )]
        private static extern int GetPrivateProfileString( string section, string key, string def, StringBuilder retVal, int size, string filePath );

        public INIReader( string INIPath, int StringBufferSize ) {
            Path = INIPath;
            Buffer = new StringBuilder( StringBufferSize );
        }

        public string Path { get; private set; }
        private StringBuilder Buffer { get; set; }

        public void WriteValue( string Section, string Key, string Value ) {
            WritePrivateProfileString( Section, Key, Value, Path );
        }

        public string ReadValue( string Section, string Key, string defaultValue = "" ) {
            // The returned character count is ignored; the buffer holds defaultValue when the key
            // is missing, and longer values are cut short to fit the capacity.
            var temp = GetPrivateProfileString( Section, Key, defaultValue, Buffer, Buffer.Capacity, Path );
            return Buffer.ToString();
        }
    }
}
