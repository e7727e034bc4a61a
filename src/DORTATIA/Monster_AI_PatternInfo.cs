///////////////////////////////////////////////////////////////////////////////
// Monster AI Pattern CSV Loader
// 레벨, 보스, 미니보스에 속한 AI 패턴을 세팅 한다. 
///////////////////////////////////////////////////////////////////////////////
using System;
using UnityEngine;

namespace DORTATIA
{
	/// <summary>
	/// One step row of an AI pattern table: the step index and three action cells kept as raw text.
	/// </summary>
	public class AIStepInfo
	{
		public int		StepIndex;
		public string	Action_01;
		public string	Action_02;
		public string	Action_03;
	};

	/// <summary>
	/// Unlike the fixed-table loaders, the caller supplies the table name and base path, so one
	/// instance is made per AI file. MonsterInfo creates these with the Data/Monster_AI path.
	/// </summary>
	public class Mon_AI_PatternInfo : CSVLoader<AIStepInfo>
	{
		public Mon_AI_PatternInfo(string name, string basePath)
			: base(name, basePath)
		{
		}

		public override void SetData(ref string[] _stat)
		{
			int idx = 0;

			// 해당 자료형 객체 생성.
			AIStepInfo TempData = new AIStepInfo();

			TempData.StepIndex	= int.Parse(_stat[idx++]);
			TempData.Action_01	= (string)_stat[idx++];
			TempData.Action_02	= (string)_stat[idx++];
			TempData.Action_03	= (string)_stat[idx++];

			// csv 파일 읽은대로 객체를 리스트에 추가.
			_dictionary.Add(TempData.StepIndex, TempData);
		}

		/// <summary>
		/// Returns null when the step index is absent.
		/// </summary>
		public AIStepInfo Get_AIStepInfo(int Index)
		{
			AIStepInfo Stat;

			if (_dictionary.ContainsKey(Index) && _dictionary.TryGetValue(Index, out Stat))
				return Stat;

			return null;
		}

        /// <summary>
        /// Returns 0 instead of failing when the table is null.
        /// </summary>
        public int Get_AIStepInfo_Count()
        {
            if (null != _dictionary)
                return _dictionary.Count;
            
            return 0;
        }
	};
};
