/*
 * Loads message rows from the plain "Data" location into records keyed by Msg_Index, then returns
 * their text by that index.
 */
namespace DORTATIA
{
	public class Txt_ClientMessageInfoData
	{
		public int Msg_Index;
		public string Message;
	}

	public class Txt_ClientMessageInfo : CSVLoader<Txt_ClientMessageInfoData>
	{

		public Txt_ClientMessageInfo() : base("Txt_ClientMessageInfo", "Data") { }

		public override void SetData( ref string[] column_)
		{
			int index = 0;
			Txt_ClientMessageInfoData		txt_ClientMessageInfoData = new Txt_ClientMessageInfoData();
			
			txt_ClientMessageInfoData.Msg_Index = ParseInt(column_[index++]);
			
			txt_ClientMessageInfoData.Message = ParseString(column_[index++],true);
			
			index++;			
			
			_dictionary.Add(txt_ClientMessageInfoData.Msg_Index, txt_ClientMessageInfoData);
		}

		/// <summary>
		/// Returns null when the index has no row, so callers must handle a missing message.
		/// </summary>
		public string GetMessage( int index_)
		{
			Txt_ClientMessageInfoData	data = GetData(index_);
			
			if(data == null )
				return null;
			
			return	data.Message;
		}
	}
}
