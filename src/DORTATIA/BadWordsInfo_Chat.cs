/*
 * Feeds each row's first column, with spaces stripped, into a private bad-word filter, then
 * answers chat text queries through that same filter instance. Until rows are loaded, the queries
 * see no words from this table.
 */
using UnityEngine;

namespace DORTATIA
{
	public class BadWordsInfo_Chat : CSVLoader<string>
	{
		private VELDANIA.BadWordFilter _filter = new VELDANIA.BadWordFilter();

		public BadWordsInfo_Chat()
			: base("BadWordsInfo_Chat", "Data/BaseLoadInfo")
		{
		}

		public override void SetData (ref string[] columns_)
		{
			string text = "";
			text = columns_[0].Replace(" ", string.Empty);	// 스페이스 제거
			_filter.AddBadWord( text );
		}

		public string GetFilteredText( string text_ )
		{
			return _filter.Filter(text_);
		}

		public bool GetFilterCheck( string text_ )
		{
			if( _filter.IsContainingBadWord( text_ ) )
			{
				return true;
			}

			return false;
		}
	}
}
