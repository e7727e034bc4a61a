/*
 * Loads a comma-separated table into an int-keyed dictionary and a list that subclasses fill. It
 * can fetch a text asset through the asset manager (LoadTable) or use an asset that is already
 * loaded (ParseTable). Both paths clear the previous contents, skip the header row and pass each
 * split row to the subclass's SetData, which decides where the row goes and under what key.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using DORTATIA;


public abstract class CSVLoader<T> : CSVLoaderBase where T : class
{
	#region Member Variables

	///< Dictionary 자료형
	protected Dictionary<int, T> _dictionary = new Dictionary<int, T>();

	///< List 자료형
	protected List<T> _list = new List<T>();

	#endregion


	public CSVLoader( string fileName_, string pathName_ = "Data/BaseLoadInfo" )
	{
		FileName = fileName_;
		PathName = pathName_;
	}

	public override bool LoadTable()
	{
		string loadPath = PathName + "/" + FileName;
		Object loadTable = null;

		loadTable = MonoSingleton<AssetManager>.inst.LoadResource<TextAsset>( loadPath , Const.CSV_EXTENSION );

		TextAsset tableFile = loadTable as TextAsset;
		if( null == tableFile )
		{
			return false;
		}

		// Clearing happens only after the asset is found, so a failed load keeps the rows from the
		// previous load.
		_dictionary.Clear();
		_list.Clear();

		using( StringReader reader = new StringReader( tableFile.text ) )
		{
			string line = reader.ReadLine(); // 첫 줄은 구조 설정

			while( ( line = reader.ReadLine() ) != null )
			{
				string[] comuns = line.Split( ','); // "," 기준 분류

				SetData( ref comuns );
			}
		}
		return true;
	}

	public override bool ParseTable( TextAsset ta_ )
	{
		string tempText = ta_.text;

		if( tempText.IsNullOrEmptyString() )
			return false;

		_dictionary.Clear();
		_list.Clear();

		string[] datas = tempText.Split( new string[]{"\r\n"}, System.StringSplitOptions.None );
		int cntData = 0;
		int columnCount = ( datas[ 0 ].Split( new char[] { ',' } )).Length;
		
		try
		{
			cntData = 1;
			for( ; cntData < datas.Length; cntData++ )
			{
				string[] comuns = datas[cntData].Split( new char[]{','});

				// An empty line, such as the one after a trailing CRLF, stops parsing, and any
				// rows after it are ignored.
				if( comuns.Length == 1 && (comuns[0] == string.Empty || ( comuns[0] == "\n" )))
					break;

				SetData( ref comuns );
			}
		}
		catch( System.Exception )
		{
			return false;
		}

		return true;
	}

	public virtual T GetData( int index_ )
	{
		if( !_dictionary.ContainsKey( index_ ) )
			return null;
	
		return _dictionary[ index_ ];
	}

	public Dictionary<int, T> GetDataAll()
	{	
		// Returns the internal dictionary itself, so a caller's changes affect the loader's data.
		return _dictionary;
	}

	public abstract void SetData( ref string[] columns_ );
}
