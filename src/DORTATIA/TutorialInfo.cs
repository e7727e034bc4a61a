/*
 * Parses tutorial rows into TutorialInfoData records and stores them in a multi-key loader. Its
 * SortedDictionary holds a List of records per tutorial index, in ascending key order. SetData
 * reads fifteen columns, one of which changes meaning with the function-button type. GetEnumerator
 * lets callers walk the groups in key order.
 */
using System.Collections.Generic;

namespace DORTATIA
{
	public class TutorialInfoData
	{
		public int index;
		public int step;
		public eTutorial_Count eCountType;
		public eTutorial_Active eActiveType;
		public int activeValue;
		public eTutorial_ForceComplete eForceCompleteType;
		public int forceCompleteValue;
		public eTutorial_Resource eResourceType;
		public eTutorial_FuncBtn eFuncBtnType;
		public int helpIndex;
		public eTutorial_MovePanel eMovePanelType;
		public int movePanelIndex;
		public eTutorial_OpenFunc eOpenFuncType;
		public int rewardmailIndex;
		public bool isSkip;
		public string webLink;
	}

	public class TutorialInfo : CSVLoaderMultiKey<TutorialInfoData>
	{

		public TutorialInfo() : base("TutorialInfo", "Data/BaseLoadInfo") { }
		
		public override void SetData(ref string[] columns_)
		{
			int index = 0;

			TutorialInfoData tutorialInfoData = new TutorialInfoData();
			
			tutorialInfoData.index		= ParseInt(columns_[index++]);
			tutorialInfoData.step		= ParseInt(columns_[index++]);
			tutorialInfoData.eCountType	= ParseEnum<eTutorial_Count>(columns_[index++]);
			tutorialInfoData.eActiveType = ParseEnum<eTutorial_Active>(columns_[index++]);
			tutorialInfoData.activeValue = ParseInt(columns_[index++]);
			tutorialInfoData.eForceCompleteType = ParseEnum<eTutorial_ForceComplete>(columns_[index++]);
			tutorialInfoData.forceCompleteValue = ParseInt(columns_[index++]);
			tutorialInfoData.eResourceType = ParseEnum<eTutorial_Resource>(columns_[index++]);
			tutorialInfoData.eFuncBtnType = ParseEnum<eTutorial_FuncBtn>(columns_[index++]);
			tutorialInfoData.helpIndex = ParseInt(columns_[index++]);
			// Column 10 is shared. For Web_Move rows it holds the web link and eMovePanelType
			// keeps its default value; otherwise it holds the move-panel type and webLink stays
			// null. Both branches read exactly one column, so movePanelIndex stays at column 11
			// and isSkip at column 14.
			if(tutorialInfoData.eFuncBtnType == eTutorial_FuncBtn.Web_Move)
			{
				tutorialInfoData.webLink = ParseString(columns_[index++]);
			}
			else
			{
				tutorialInfoData.eMovePanelType = ParseEnum<eTutorial_MovePanel>(columns_[index++]);
			}
			
			tutorialInfoData.movePanelIndex = ParseInt(columns_[index++]);
			tutorialInfoData.eOpenFuncType = ParseEnum<eTutorial_OpenFunc>(columns_[index++]);
			tutorialInfoData.rewardmailIndex = ParseInt(columns_[index++]);
			tutorialInfoData.isSkip = ParseBool(columns_[index++]);
			// Records are keyed by index alone; step is only stored on the record.
			_dictionary.Add(tutorialInfoData.index, tutorialInfoData);
		}

		/// <summary>
		/// A public GetEnumerator lets foreach run directly over a TutorialInfo, yielding index and
		/// list pairs in ascending index order.
		/// </summary>
		public SortedDictionary<int, List<TutorialInfoData>>.Enumerator GetEnumerator()
		{
            return _dictionary.GetEnumerator();
		}
	}
}
