/*
 * Shared base for the CSV loaders: it holds the file name and folder a loader reads from, and
 * offers converters that SetData implementations apply to split cells.
 */
using UnityEngine;
using System;
using System.Globalization;
using DORTATIA;

public abstract class CSVLoaderBase
{
	public abstract bool LoadTable();
	public abstract bool ParseTable( TextAsset ta_ );

	#region Implementation Properties

	public string FileName
	{
		get; set;
	}

	public string PathName
	{
		get; set;
	}
	#endregion

	#region Implementation methods

	///< 텍스트 필드 내 Enter를 일반키 '\n"로 파싱
	public string ParseString( string src_, bool isTag_ = false )
	{
		if( !isTag_ )
			return src_;

		string convertMessage = src_.Replace( "<BR>", "\n" );
		convertMessage = convertMessage.Replace( "<COMMA>" , "," );
		convertMessage = convertMessage.Replace( "<Comma>", "," );
		return convertMessage;
	}

	public T ParseEnum<T>( string src_, bool isLogError_ = true )
	{
		return Util.ParseEnum<T>( src_, false, isLogError_ );
	}

	public byte ParseByte( string src_ )
	{
		byte value;
		// When parsing fails, TryParse leaves value at 0, so an empty or malformed cell reads as 0
		// (false in ParseBool).
		if( !byte.TryParse( src_ , out value ) )
		{	
		}
		return value;
	}

	public int ParseInt( string src_ )
	{
		int value;
		if( !int.TryParse( src_ , out value ) )
		{
		}
		return value;
	}

	public float ParseFloat( string src_ )
	{
		float value;
		// InvariantCulture keeps '.' as the decimal mark whatever the device locale.
		if( !float.TryParse( src_ , NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value ) )
		{		
		}
		return value;
	}

	public bool ParseBool( string src_ )
	{
		bool value;
		if( !Boolean.TryParse( src_, out value ) )
		{	
		}
		return value;
	}

	protected void TestInfoData( string[] inputDataString )
	{
		for( int i = 0; i < inputDataString.Length; ++i )
		{
			if( inputDataString[i].Length <= 0 )
				inputDataString[i] = "0";
		}
	}

	#endregion
}
