/*
 * Tracks which entries of one record category, skills or items, the player has opened. Each Setup
 * call appends one detail entry and a matching unopened flag, so _listData and _listOpened stay
 * index-aligned and _maxCount always equals their length. SetOpened flips one flag once, raises
 * this record's count and, unless told otherwise, a shared counter on DataManager.inst.
 * SetSkillMaxLevel updates the max-level flag of one stored skill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	#region Class

	[Serializable]
	public class cRecordData : cBaseData
	{
		[SerializeField]
		private eRecordType _type;				//! 종류
		[SerializeField]
		private int _curCount = 0;				//! 열람한 갯수
		[SerializeField]
		private int _maxCount = 0;				//! 전체 갯수
		[SerializeField]
		private List<bool> _listOpened = null;	//! 열람했는지?
		[SerializeField]
		private List<cBaseData> _listData = null;	//! 상세정보

		public cRecordData()
		{
			_listOpened = new List<bool>();
			_listData = new List<cBaseData>();
		}

		#region Properties
		public int CurCount
		{
			get { return _curCount; }
			set { _curCount = value; }
		}
		public int MaxCount
		{
			get { return _maxCount; }
			set { _maxCount = value; }
		}
		public List<bool> ListOpened
		{
			get { return _listOpened; }
			set { _listOpened = value; }
		}
		public List<cBaseData> ListData
		{
			get { return _listData; }
			set { _listData = value; }
		}
		#endregion

		/// <summary>
		/// Wraps one skill table row as a cSkillData and marks it max-level when
		/// ListTutorialSkillMaxLevelIndexData contains its index. List&lt;int&gt;.Find returns 0
		/// when nothing matches, so any non-zero result means the index was found.
		/// </summary>
		public void Setup(SkillInfoData infoData_)
		{
			cSkillData buf = new cSkillData();
			buf.Setup(infoData_);
			buf.IsAchieveMaxLevel = !( 0 == DataManager.inst.ListTutorialSkillMaxLevelIndexData.Find(
				( index ) =>
				{
					return ( index == buf.SkillIndex );				
				}
				)
			);

			_listData.Add(buf);
			_listOpened.Add(false);

			// Recomputed after every append, so after three Setup calls MaxCount is 3. The last
			// call also decides _type, so mixing skill and item calls leaves the type of the last
			// one.
			_maxCount = _listData.Count;
			_type = eRecordType.Skill;
		}

		public void Setup(ItemInfoData infoData_)
		{
			cItemData buf = new cItemData();
			buf.Apply(infoData_);

			_listData.Add(buf);
			_listOpened.Add(false);

			_maxCount = _listData.Count;
			_type = eRecordType.Item;
		}

		//! 열람한 상태로 갱신해준다
		//! isAllCategory_ : getter에서 CurCount를 개산하므로 인해 체크용
		public bool SetOpened(int index_, bool isAllCategory_, bool isNew_)
		{
			// Linear search by table index. The first matching entry ends the loop either way, so
			// the method returns true only on the first opening of an index, and false when it was
			// already opened or no entry matches.
			for(int i = 0; i < _listData.Count; ++i)
			{
				if( _type == eRecordType.Skill)
				{
                    cSkillData skillData = _listData[i] as cSkillData;
					if (skillData.SkillIndex == index_)
					{
						if ( _listOpened[i] == false )
						{
							_listOpened[i] = true;
							_curCount += 1;
							// With isAllCategory_ true only this record's count moves and the
							// DataManager total is left as it is.
							if (isAllCategory_ == false)
								DataManager.inst.RecordSkill_CurAchieveCount += 1;

							if (isNew_)
								skillData.IsNew = true;

							return true;
						}
						break;
					}

				}
				else if(_type == eRecordType.Item)
				{
                    cItemData itemData = _listData[i] as cItemData;
					if (itemData.ItemIndex == index_)
					{
						if (_listOpened[i] == false)
						{
							_listOpened[i] = true;
							_curCount += 1;
							if (isAllCategory_ == false)
								DataManager.inst.RecordItem_CurAchieveCount += 1;

							if (isNew_)
                                itemData.IsNew = true;

							return true;
						}
						break;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 스킬 레코드 이미지의 스킬 최대 레벨 달성 여부 갱신
		/// </summary>
		public void SetSkillMaxLevel(int skillIndex_, bool isAchieveMaxLevel_)
		{
			// Every element is cast to cSkillData, so this only applies to skill records. When
			// nothing matches, nothing changes.
			cSkillData skillData = _listData.Find(
				(data) => {
					return (data as cSkillData).SkillIndex == skillIndex_;
				}
			) as cSkillData;

			if(skillData != null)
			{
				skillData.IsAchieveMaxLevel = isAchieveMaxLevel_;
			}
		}
	}
	#endregion Class
}
