/*
 * Writes a list of objects to a UTF-8 file as comma-separated rows: one header row of field names,
 * then one row per object. Either constructor opens the file, truncating any existing one, and
 * fixes whether values pass through TripleDES.Encrypt with the given key. WriteToStream does all
 * the writing and closes the writer itself, so each instance takes one non-empty list. Dispose and
 * Close release the writer and stream only on the first call, while the finalizer just marks the
 * object disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using VELDANIA.Utility;

namespace VELDANIA.Script {
    public class CSVWriterWrapper : IDisposable {
        private bool Disposed = false;

        public CSVWriterWrapper( string objectFullPathName ) {
            Stream = new FileStream( objectFullPathName, FileMode.Create, FileAccess.Write );
            Writer = new StreamWriter( Stream, Encoding.UTF8 );

            Encryption = false;
            EncryptionKey = string.Empty;
        }

        public CSVWriterWrapper( string objectFullPathName, bool isEncryption, string encryptionKey = "" ) {
            // An empty key is refused only when encryption is requested; without encryption the
            // key is stored but never used.
            if( isEncryption && 0 >= encryptionKey.Length ) {
                throw new ArgumentException( "Encryption key is null." );
            }
            Encryption = isEncryption;
            EncryptionKey = encryptionKey;

            Stream = new FileStream( objectFullPathName, FileMode.Create, FileAccess.Write );
            Writer = new StreamWriter( Stream, Encoding.UTF8 );
        }

        ~CSVWriterWrapper() {
            Dispose( false );
        }

        private FileStream Stream { get; set; }
        private StreamWriter Writer { get; set; }
        private bool Encryption { get; set; }
        private string EncryptionKey { get; set; }

        public void Close() {
            Dispose();
        }

        public void Dispose() {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        protected virtual void Dispose( bool disposing ) {
            // The writer and stream are touched only on the first call from Dispose, never from
            // the finalizer, but the flag is set in every case.
            if( !Disposed && disposing ) {
                Writer.Close();
                Stream.Dispose();
            }
            Disposed = true;
        }

        /// <summary>
        /// Writes one cell: null becomes an empty string, encrypted text is written unescaped, and
        /// plain text has commas and line breaks replaced by markers so each row stays on one line.
        /// </summary>
        private static void WriteItem( TextWriter stream, object item, bool isEncryption, string encrytionKey ) {
            if( null == item ) {
                item = string.Empty;
            }
            var postfix = string.Empty;
            if( isEncryption ) {
                postfix = TripleDES.Encrypt( encrytionKey, Convert.ToString( item ), true );
            }
            else {
                // CRLF is replaced before LF, so "a\r\nb" becomes "a<BR>b" rather than "a\r<BR>b".
                postfix = item.ToString().Replace( ",", "<COMMA>" ).Replace( "\r\n", "<BR>" ).Replace( "\n", "<BR>" );
            }
            stream.Write( postfix );
            stream.Flush();
        }

        public void WriteToStream<T>( List<T> data ) where T : class {
            // An empty list writes nothing, not even the header, and leaves the writer open.
            if( 1 > data.Count ) {
                return;
            }

            var type = typeof( T );
            // Only fields are read, public and private alike; this one array orders both the
            // header and every row, so the columns line up.
            var members = type.GetFields( BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );
            for( var i = 0; i < members.Length; ++i ) {
                if( 0 < i ) {
                    Writer.Write( ',' );
                }
                // Header names are escaped but never encrypted.
                WriteItem( Writer, members[ i ].Name, false, string.Empty );
            }
            Writer.Write( "\r\n" );

            foreach( var row in data ) {
                for( var i = 0; i < members.Length; ++i ) {
                    if( 0 < i ) {
                        Writer.Write( ',' );
                    }
                    WriteItem( Writer, members[ i ].GetValue( row ), Encryption, EncryptionKey );
                }
                Writer.Write( "\r\n" );
            }
            Writer.Flush();
            // After this, a second call on the same instance has no open writer to write to.
            Writer.Close();
        }
    }
}
