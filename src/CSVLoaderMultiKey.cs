/*
 * Variant of the CSV loader where each int key maps to a list of rows. ParseTable splits the text
 * into CRLF rows, skips the header and passes each row to SetData, which fills the
 * MultiSortedDictionary; GetData returns the list stored under a key. LoadTable here returns false
 * without loading, so tables reach this loader only through ParseTable.
 */
using System.Collections.Generic;
using UnityEngine;
using DORTATIA;

public abstract class CSVLoaderMultiKey<T> : CSVLoaderBase where T : class
{
	#region Member Variables
	protected MultiSortedDictionary<int, T> _dictionary = new MultiSortedDictionary<int, T>();
	#endregion

	public CSVLoaderMultiKey()
	{
	}

	public CSVLoaderMultiKey( string fileName_, string pathName_ = "Data/BaseLoadInfo" )
	{
		FileName = fileName_;
		PathName = pathName_;
	}

	public override bool LoadTable()
	{
		string loadPath = PathName + "/" + FileName;
		Object loadTable = null;

		return false;
	}
	
	public override bool ParseTable( TextAsset ta_ )
	{
		string tempText = ta_.text;

		if( tempText.IsNullOrEmptyString() )
			return false;

		_dictionary.Clear();


		string[] datas = tempText.Split( new string[] { "\r\n" }, System.StringSplitOptions.None );
		int cntData = 0;
		int columnCount = (datas[0].Split(new char[] { ',' })).Length;

		try
		{
			cntData = 1;
			for( ; cntData < datas.Length; cntData++ )
			{
				string[] comuns = datas[ cntData ].Split( new char[] { ',' } );

				if( comuns.Length == 1 && ( comuns[ 0 ] == string.Empty || ( comuns[ 0 ] == "\n" ) ) )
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

	public List<T> GetData( int index_ )
	{
		if( !_dictionary.ContainsKey( index_ ) )
			return null;

		return _dictionary[ index_ ];

	}

	/// <summary>
	/// Builds a new list by appending every key's list in the dictionary's enumeration order.
	/// </summary>
	public List<T> GetDataAll()
	{
		List<T> datas = new List<T>();
		
		var enumerator = _dictionary.GetEnumerator();
		while( enumerator.MoveNext() )
		{
			datas.AddRange(enumerator.Current.Value);
		}
		return datas;
	}

	public abstract void SetData( ref string[] columns_ );
}
