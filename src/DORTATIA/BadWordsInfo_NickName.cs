/*
 * Builds its own bad-word filter from each row's first column, with spaces removed and kept apart
 * from the chat list, then checks or filters nickname text against it.
 */
using UnityEngine;

namespace DORTATIA
{
	public class BadWordsInfo_NickName : CSVLoader<string>
	{
		private VELDANIA.BadWordFilter _filter = new VELDANIA.BadWordFilter();

		public BadWordsInfo_NickName()
			: base("BadWordsInfo_NickName", "Data/BaseLoadInfo")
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
			// Text shorter than two characters is reported clean without consulting the filter,
			// and a null text_ throws at this length check.
			if( text_.Length < 2 )
				return false;

			if( _filter.IsContainingBadWord( text_ ) )
			{
				return true;
			}

			return false;
		}
	}
}
