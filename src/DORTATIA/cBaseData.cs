/*
 * Empty serializable base class that has only a parameterless constructor.
 */
namespace DORTATIA
{
#region cBaseData
	[System.Serializable]
	public class cBaseData
	{
		public cBaseData()
		{
		}
    }
#endregion // cBaseData
}
