/*
 * Loads rows of image name, BgmName and time into records numbered by row position. Its per-field
 * getters return null or 0f for an unknown number. Unlike most tables here, it is loaded with the
 * plain "Data" location.
 */
namespace DORTATIA
{
	public class Txt_CdnLoadingInfoData
	{
		public string			ImageName;
		public string			BgmName;
		public float 			time;
	}

	public class Txt_CdnLoadingInfo : CSVLoader<Txt_CdnLoadingInfoData>
	{

		public Txt_CdnLoadingInfo() : base("Txt_CdnLoadingInfo", "Data") { }

		public override void SetData( ref string[] columns_)
		{
			int index = 0;
			Txt_CdnLoadingInfoData			txt_CdnLoadingInfoData = new Txt_CdnLoadingInfoData();
			
			txt_CdnLoadingInfoData.ImageName = ParseString(columns_[index++],true);
			
			txt_CdnLoadingInfoData.BgmName = ParseString(columns_[index++],true);
			
			txt_CdnLoadingInfoData.time = ParseFloat(columns_[index++]);
			
			// The key is the record count before this row, so rows get keys 0, 1, 2 in load order.
			// The third row, for example, is key 2, and valid keys run from 0 to Count() − 1.
			_dictionary.Add(_dictionary.Count, txt_CdnLoadingInfoData);
		}

		public string GetImageName( int index_)
		{
			Txt_CdnLoadingInfoData	data = GetData(index_);
			
			if(data == null )
				return null;
			
			return	data.ImageName;
		}

		public string GetBgmName( int index_)
		{
			Txt_CdnLoadingInfoData	data = GetData(index_);
			
			if(data == null )
				return null;
			
			return	data.BgmName;
		}

		public float GetTime( int index_)
		{
			Txt_CdnLoadingInfoData	data = GetData(index_);
			
			if(data == null )
				return 0f;
			
			return	data.time;
		}

		/// <summary>
		/// Returns the number of rows loaded, which is also one past the highest key.
		/// </summary>
		public int Count()
		{
			return _dictionary.Count;
		}

	}
}
