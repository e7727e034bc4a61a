using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace DORTATIA
{
	/// <summary>
	/// Util.
	/// </summary>
	public static class Util
	{
		/// <summary>
		/// SB
		/// </summary>
		private static StringBuilder _sb = new StringBuilder();
		
		/// <summary>
		/// Emoji regex
		/// </summary>
		public static readonly Regex emojiRegex = new Regex(@"\uD83C[\uDC00-\uDFFF]|\uD83D[\uDC00-\uDFFF]|\uD83E[\uDC00-\uDFFF]|\uDBB9[\uDC00-\uDFFF]|\u200D");

		/// <summary>
		/// Replace emoji
		/// </summary>
		public static readonly string replaceEmoji = "□";
		
		/// <summary>
		/// 요청된 경로에 디렉토리가 없으면 생성
		/// </summary>
		/// <param name="path_">Path_.</param>
		public static void CheckAndCreateDirectory(string path_)
		{
			string dirPath = Path.GetDirectoryName(path_) + "/";
			if(false == Directory.Exists(dirPath))
			{
				Directory.CreateDirectory(dirPath);
			}
		}
		
		/// <returns>The path.</returns>
		/// <param name="paths_">Paths_.</param>
		public static string CombinePath(params string[] paths_)
		{
			string retval = paths_[0];
			for(int i=1; i<paths_.Length; i++)
			{
				retval = Path.Combine(retval, paths_[i]);
			}
			
			return retval;
		}
		
		/// <summary>
		/// File size bytes
		/// </summary>
		/// <returns>File size bytes</returns>
		/// <param name="filePath_">File path_</param>
		public static long GetFileSizeByte(string filePath_)
		{
			long retval = 0;
			if(true == File.Exists(filePath_))
			{
				FileInfo fileInfo = new FileInfo(filePath_);
				retval = fileInfo.Length;
			}
			
			return retval;
		}
		
		public static void OpenFolder(string path_)
		{
			#if UNITY_EDITOR_WIN || UNITY_STANDALONE_WIN
			OpenFolderWin(path_);
			#elif UNITY_EDITOR_OSX || UNITY_STANDALONE_OSX
			OpenFolderMac(path_);
			#endif
		}
		
		/// <summary>
		/// Opens the folder.
		/// </summary>
		/// <param name="path_">Path_ : 폴더 경로</param>
		public static void OpenFolderWin(string path_)
		{
			try 
			{
				Process.Start(new ProcessStartInfo 
				{
					FileName = Environment.GetEnvironmentVariable("WINDIR") + @"\explorer.exe",
					Arguments = path_.Replace(@"/", @"\")
				});
			}
			catch(System.ComponentModel.Win32Exception e) 
			{
				// tried to open win explorer in mono
				// just silently skip error
				e.HelpLink = string.Empty;
			}
		}

		/// <summary>
		/// Opens the folder.
		/// </summary>
		/// <param name="path_">Path_ : 폴더(or File) 경로</param>
		public static void OpenFolderMac(string path_)
		{
			string folderPath = path_.Replace("\\", "/");
			bool isDirectory = false;

			if(Directory.Exists(folderPath)) 
			{
				isDirectory = true;
			}
			if(!folderPath.StartsWith("\"")) 
			{
				folderPath = "\"" + folderPath;
			}
			if(!folderPath.EndsWith("\"")) 
			{
				folderPath = folderPath + "\"";
			}

			string arguments = (isDirectory? string.Empty : "-R ") + folderPath;
			try 
			{
				Process.Start("open", arguments);
			}
			catch(System.ComponentModel.Win32Exception e) 
			{
				// tried to open mac finder in windows
				// just silently skip error
				e.HelpLink = string.Empty;
			}
		}
		
		/// <summary>
		/// XmlDocument를 Bytes로부터 생성
		/// </summary>
		/// <returns>The XML from bytes.</returns>
		/// <param name="bytes_">Bytes_.</param>
		public static XmlDocument LoadXmlFromBytes(byte[] bytes_)
		{
			MemoryStream memStream = new MemoryStream(bytes_);
			XmlTextReader xmlReader = new XmlTextReader(memStream);
			xmlReader.XmlResolver = null;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			
			xmlDoc.Load(xmlReader);
			
			xmlReader.Close();
			memStream.Close();
			
			return xmlDoc;
		}
		
		/// <summary>
		/// StringBuilder 비우기
		/// </summary>
		/// <param name="this_">This_.</param>
		public static void Clear(this StringBuilder this_)
		{
			this_.Length = 0;
		}
		
		/// <summary>
		/// 배열로 Append
		/// </summary>
		/// <returns>The array.</returns>
		/// <param name="this_">This_.</param>
		/// <param name="values">Values.</param>
		public static string AppendArray(this StringBuilder this_, params string[] values)
		{
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}
			
			for (int i = 0; i < values.Length; ++i)
			{
				this_.Append(values[i]);
			}
			
			return this_.ToString();
		}
		
		/// <summary>
		/// Insert at front.
		/// </summary>
		/// <returns>The front.</returns>
		/// <param name="this_">This_.</param>
		/// <param name="values">Values.</param>
		public static string InsertFront(this StringBuilder this_, params string[] values)
		{
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}
			
			for (int i = (values.Length - 1); i >= 0; --i)
			{
				this_.Insert(0, values[i]);
			}
			
			return this_.ToString();
		}
			
		/// <summary>
		/// 문자열 연결.
		/// </summary>
		/// <returns>The SB concat.</returns>
		/// <param name="values">Values.</param>
		public static string SbConcat(params string[] values)
		{
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}
			
			_sb.Clear();
			
			// 한번에 String.Concat 을 ( keep order ) 호출하여 추가하는것보다 여러번 Append 하는것이 더빠름.
			_sb.AppendArray(values);
			
			return _sb.ToString();
		}		

		public static T ParseEnum<T>( string value_, bool isIgnoreCase_= false, bool isLogError_ = true )
		{
			if( typeof( T ).IsEnum == false )
			{
				return default(T);
			}

			if( Enum.IsDefined( typeof( T ), value_ ) == false &&
			   ( isIgnoreCase_ == false ||
			     Array.Exists( Enum.GetNames( typeof( T ) ), name => string.Equals( name, value_, StringComparison.OrdinalIgnoreCase ) ) == false ) )
			{
				return default(T);
			}

			object retVal = Enum.Parse( typeof(T), value_, isIgnoreCase_ );
			return (T)retVal;
		}
		
		public static T? ParseEnumSafe<T>( string value_, bool isIgnoreCase_= false) where T : struct, IComparable
		{
			object retVal = null;
			try
			{
				retVal = Enum.Parse( typeof(T), value_, isIgnoreCase_ );
			}
			catch( ArgumentException )
			{
				retVal = null;
			}
			if( retVal == null )
			{
				return (T?)null;
			}
			return (T)retVal;
		}


		public static string GetMoneyText( Object money_ )
		{
			return string.Format("{0:###,##0}", money_);
		}

		/// <summary>
		/// 2 목 딕셔너리 초기화 해준다.
		/// </summary>
		/// <param name="dictData_">Dict data.</param>
		/// <param name="startKey1_">Start key1.</param>
		/// <param name="endKey1_">End key1.</param>
		/// <param name="startKey2_">Start key2.</param>
		/// <param name="endKey2_">End key2.</param>
		/// <param name="isNew_">If set to <c>true</c> is new.</param>
		/// <typeparam name="TKey1">The 1st type parameter.</typeparam>
		/// <typeparam name="TKey2">The 2nd type parameter.</typeparam>
		/// <typeparam name="TValue">The 3rd type parameter.</typeparam>
		public static void InitDictionary<TKey1, TKey2, TValue>(ref Dictionary<TKey1, Dictionary<TKey2, TValue>> dictData_, TKey1 startKey1_, TKey1 endKey1_,
		                                                        TKey2 startKey2_, TKey2 endKey2_,
		                                                        bool isNew_ = true)
			where TValue : new()
		{
			if( false == typeof(TKey1).IsEnum ||
			   false == typeof(TKey2).IsEnum )
			{
				return;
			}
			
			dictData_ = new Dictionary<TKey1, Dictionary<TKey2, TValue>>();
			
			TKey1[] keys1 = (TKey1[])Enum.GetValues(typeof(TKey1));
			int indexStart = Array.FindIndex(keys1, key => key.Equals(startKey1_));
			
			int indexEnd = Array.FindIndex(keys1, key => key.Equals(endKey1_));
			for (int i = indexStart; i < ( indexEnd + 1 ) ; ++i )
			{
				TKey1 key1 = (TKey1)keys1[i];
				
				Dictionary<TKey2, TValue> dictData = null;
				dictData_.Add(key1, new Dictionary<TKey2, TValue>());
				InitDictionary<TKey2, TValue>(ref dictData, startKey2_, endKey2_, isNew_);
				
				dictData_[key1] = dictData;
			}
		}
		
		/// <summary>
		/// 딕셔너리 초기화 해준다.
		/// 256*256의 사이즈의 경우.. 65536개의 오브젝트가 생성된다... 느려질 수 있으니
		/// 하지만 속도차이는 거의 없음...
		/// </summary>
		/// <param name="dictData_">Dict data_.</param>
		/// <param name="startKey_">Start key_.</param>
		/// <param name="endKey_">End key_.</param>
		/// <param name="isNew_">If set to <c>true</c> is new_.</param>
		/// <typeparam name="TKey">The 1st type parameter.</typeparam>
		/// <typeparam name="TValue">The 2nd type parameter.</typeparam>
		public static void InitDictionary<TKey, TValue>(ref Dictionary<TKey, TValue> dictData_, TKey startKey_, TKey endKey_, bool isNew_ = true)
			where TValue : new()
		{
			if( false == typeof(TKey).IsEnum )
			{
				return;
			}
			
			dictData_ = new Dictionary<TKey, TValue>();
		
			TKey[] keys = (TKey[])Enum.GetValues(typeof(TKey));
			int indexStart = Array.FindIndex(keys, key => key.Equals(startKey_));

			int indexEnd = Array.FindIndex(keys, key => key.Equals(endKey_));
			for (int i = indexStart; i < ( indexEnd + 1 ) ; ++i )
			{
				TKey key = (TKey)keys[i];
				dictData_.Add(key, (isNew_ ? new TValue() : default(TValue)));
			}
		}
		
		/// <summary>
		///  몇시에 virtual 현상으로 천천히 진행되는 현상을 검사하고자..
		/// </summary>
		/// <param name="srcTime_">Src time_.</param>
		/// <param name="tarTime_">Tar time_.</param>
		public static bool IsSameTime(DateTime srcTime_, DateTime tarTime_)
		{
			return ( ( srcTime_.Year == tarTime_.Year ) &&
			        ( srcTime_.Month == tarTime_.Month ) && 
			        ( srcTime_.Day == tarTime_.Day ) && 
			        ( srcTime_.Hour == tarTime_.Hour ) &&
			        ( srcTime_.Minute == tarTime_.Minute ) );
		}
		
		public static bool IsBetweenTime(int startHour_, int endHour_)
		{
			DateTime curTime = DateTime.Now;
			if( curTime.Hour == startHour_ ||
			   curTime.Hour < endHour_ )
			{
				return true;
			}
			
			return false;			
		}
	}
}
