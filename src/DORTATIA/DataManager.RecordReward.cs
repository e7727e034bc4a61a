/*
 * Builds and keeps the record-reward state held by DataManager from server packets and the reward
 * tables. MakeRecordRewardData does the full load: it stores the skill and item record lists and
 * the reward point, creates one entry per table row group, overlays server progress, sorts the
 * entries in descending order and raises the red-dot marks. UpdateRecordRewardData applies a
 * single receive result and recomputes the red dot. IsOpenedRecordData reads the category
 * dictionaries that InitRecordData builds. The shop properties at the end are read-only views of
 * fields set elsewhere in the class.
 */
using System;
using System.Collections.Generic;
using Packet;
using Packet.Define;
using Packet.DataType;
using Packet.Data;

namespace DORTATIA
{
    public partial class DataManager : MonoManager<DataManager, DontDestroyable>
    {
        /// <summary>
        /// Rebuilds both reward lists from scratch on every call, so calling it again discards any
        /// progress applied before.
        /// </summary>
        public void MakeRecordRewardData(PKTRecordAllDataLoadResult pkt_)
        {
            this.AddRecordSkillData(pkt_.SkillRecordDataList, true);
            this.AddRecordItemData(pkt_.ItemRecordDataList, true);
            this._recordRewardPoint = pkt_.RecordRewardPoint;

            // 도전기록 보상 데이터 생성
            this._listRecordRewardData = new List<cRecordRewardData>();
            List<Record_RewardInfoData> listTmpRecordRewardInfoData = TableManager.inst.RECORD_REWARD_INFO.GetDataAll();
            for (int i = 0; i < listTmpRecordRewardInfoData.Count; i++)
            {
                var infoData = listTmpRecordRewardInfoData[i];
                // A new entry is added only when no existing entry already has this row's index;
                // otherwise no entry is added and the row goes to Setup on the last entry in the
                // list.
                if (this._listRecordRewardData.Exists(x => x.RecordRewardInfoIndex == infoData.Index) == false)
                {
                    _listRecordRewardData.Add(new cRecordRewardData());
                }

                // Setup always targets the last entry, either the one just added or the one a
                // repeated row is folded into.
                this._listRecordRewardData[this._listRecordRewardData.Count - 1].Setup(infoData);
            }

            // 도전기록 그룹 보상 데이터 생성
            this._listRecordGroupRewardData = new List<cRecordGroupRewardData>();
            var dataAll = TableManager.inst.RECORD_REWARD_GROUP_INFO.GetDataAll();
            // Group entries are keyed by TradeCost instead of by index; a row whose TradeCost
            // already exists adds nothing and is passed to Setup on the last group entry.
            foreach(var elem in dataAll)
			{
                int tradeCost = elem.Value.TradeCost;
                if (this._listRecordGroupRewardData.Find( x => x.TradeCost == tradeCost) == null)
				{
                    this._listRecordGroupRewardData.Add(new cRecordGroupRewardData());
                }
                this._listRecordGroupRewardData[this._listRecordGroupRewardData.Count - 1].Setup(elem.Value);
            }

            // 데이터 덮어쓰기.
            List<RecordRewardData> listRecordRewardData = pkt_.RecordRewardDataList;
            // Server rows overwrite table defaults by matching the row's Index against
            // RecordRewardInfoIndex; rows with no matching entry are ignored.
            for (int i = 0; i < listRecordRewardData.Count; i++)
            {
                var recordRewardDataTmp = this._listRecordRewardData.Find(x => x.RecordRewardInfoIndex == listRecordRewardData[i].Index);
                
                if (recordRewardDataTmp != null)
                {
                    recordRewardDataTmp.Setup(listRecordRewardData[i]);
                }
            }
            // Passing no list sorts the stored list in place.
            this.SortRecordRewardData(eSortOrderType.Desc);

            // 도전기록 보상 레드닷 체크
            if (this._listRecordRewardData.Exists(x => x.IsRecievable == true && x.IsComplete == false) == true)
            {
                // Here the red dot is only ever set, never cleared, so a mark left from an earlier
                // state stays on.
                this.SetNewMark_Lobby(eNewMark_Lobby.Record, true);
                this.SetNewMark_RecordReward(true);
            }
        }

        /// <summary>
        /// Handles one reward receive: it refreshes the point, updates only the matching entry,
        /// then sets the red dot on or off.
        /// </summary>
        public void UpdateRecordRewardData(PKTRecordRewardReceiveResult pkt_)
        {
            this._recordRewardPoint = pkt_.RecordRewardPoint;

            RecordRewardData recordRewardData = pkt_.RecordRewardData;

            var recordRewardDataTmp = this._listRecordRewardData.Find(x => x.RecordRewardInfoIndex == recordRewardData.Index);

            // If the packet's Index matches no entry, nothing but the point and the red dot
            // changes.
            if (recordRewardDataTmp != null)
            {
                recordRewardDataTmp.Setup(recordRewardData);
            }

            // 도전기록 보상 레드닷 체크
            if (this._listRecordRewardData.Exists(x => x.IsRecievable == true && x.IsComplete == false) == true)
            {
                // The mark stays on while at least one entry is receivable and not yet complete.
                this.SetNewMark_RecordReward(true);
            }
            else
            {
                this.SetNewMark_RecordReward(false);
            }
        }

        /// <summary>
        /// Only the point is refreshed; the group entries built in MakeRecordRewardData are left as
        /// they are.
        /// </summary>
        public void UpdateRecordGroupRewardData(PKTRecordRewardReceiveResult pkt_)
        {
            this._recordRewardPoint = pkt_.RecordRewardPoint;
        }

        /// <summary>
        /// Maps a skill or item index to its table category and sub-category, then looks up the
        /// same position in that record's ListOpened. A missing table row or an index absent from
        /// ListData gives false, as does any other type.
        /// </summary>
        public bool IsOpenedRecordData(eRecordDataType type_, int index_)
        {
            switch (type_)
            {
                case eRecordDataType.SkillInfo:
                    RecordInfo_SkillData recordInfoSkillData = TableManager.inst.RECORD_INFO_SKILL.GetDataBySkillIndex(index_, 0);
                    if (recordInfoSkillData == null)
                    {
                        return false;
                    }

                    // The indexers throw if the pair is missing. InitRecordData creates every pair
                    // whose sub-category lies below Max.
                    cRecordData recordSkillData = this._dictRecordSkillData[recordInfoSkillData.Category][recordInfoSkillData.SubCategory];

                    List<cBaseData> listRecordSkillData = recordSkillData.ListData;

                    // Every element of ListData must be a cSkillData, because the as-cast result
                    // is read without a null check.
                    int idx = listRecordSkillData.FindIndex(x => (x as cSkillData).SkillIndex == index_);
                    if (idx == -1)
                    {
                        return false;
                    }
                    else
                    {
                        // ListOpened is read by the position found in ListData, so the two lists
                        // must stay the same length and in the same order.
                        return recordSkillData.ListOpened[idx];
                    }

                case eRecordDataType.ItemInfo:
                    RecordInfo_ItemData recordInfoItemData = TableManager.inst.RECORD_INFO_ITEM.GetDataByItemIndex(index_);
                    if (recordInfoItemData == null)
                    {
                        return false;
                    }

                    // Same lookup as the skill case, using the item dictionaries.
                    cRecordData recordItemData = this._dictRecordItemData[recordInfoItemData.Category][recordInfoItemData.SubCategory];

                    List<cBaseData> listRecordItemData = recordItemData.ListData;

                    // Elements here must be cItemData for the same reason.
                    int idx2 = listRecordItemData.FindIndex(x => (x as cItemData).ItemIndex == index_);
                    if (idx2 == -1)
                    {
                        return false;
                    }
                    else
                    {
                        return recordItemData.ListOpened[idx2];
                    }

                default:
                    return false;
            }
        }

        /// <summary>
        /// Sorts the given list in place and returns it. With no list it sorts the stored list
        /// instead. Any sort type other than Desc or Asc leaves the order unchanged.
        /// </summary>
        public List<cRecordRewardData> SortRecordRewardData(eSortOrderType sortOrderType_, List<cRecordRewardData> listRecordRewardData_ = null)
        {
            bool isDefaultData = (listRecordRewardData_ == null);
            if (isDefaultData == true)
            {
                listRecordRewardData_ = this._listRecordRewardData;
            }

            switch (sortOrderType_)
            {
                case eSortOrderType.Desc:
                    listRecordRewardData_.Sort(cRecordRewardData.SortDesc);
                    break;

                case eSortOrderType.Asc:
                    listRecordRewardData_.Sort(cRecordRewardData.SortAsc);
                    break;
            }

            if (isDefaultData == true)
            {
                // This assigns back the same reference that was sorted in place.
                this._listRecordRewardData = listRecordRewardData_;
            }

            return listRecordRewardData_;
        }

        /// <summary>
        /// The dictionaries built here are the ones IsOpenedRecordData indexes, so this must run
        /// before any lookup.
        /// </summary>
        private void InitRecordData()
        {
            this.InitRecordSkillData(ref this._dictRecordSkillData);
            this.InitRecordItemData(ref this._dictRecordItemData);
        }

        /// <summary>
        /// This builds every skill category and sub-category pair with a fresh T.
        /// </summary>
        private void InitRecordSkillData<T>(ref Dictionary<eRecordSkillCategory, Dictionary<eRecordSkillSubCategory, T>> dictData_) where T : new()
        {
            // Replaces the caller's field through ref, so any earlier contents are dropped.
            dictData_ = new Dictionary<eRecordSkillCategory, Dictionary<eRecordSkillSubCategory, T>>();
            // Each sub-category is named after its category: Special1_All belongs to Special1.
            for (eRecordSkillSubCategory subCategory = (eRecordSkillSubCategory)0; subCategory < eRecordSkillSubCategory.Max; subCategory++)
            {
                // The text before the first underscore must parse as a category name, or
                // Enum.Parse throws. A name with no underscore uses the whole name. Max is
                // excluded by the loop bound, so it needs no category.
                eRecordSkillCategory category = (eRecordSkillCategory)Enum.Parse(typeof(eRecordSkillCategory), subCategory.ToString().Split('_')[0]);
                if (!dictData_.ContainsKey(category))
                    dictData_.Add(category, new Dictionary<eRecordSkillSubCategory, T>());
                // Each sub-category is visited once, so Add never meets a duplicate key. The loop
                // does assume the enum values run without gaps from 0 to Max.
                dictData_[category].Add(subCategory, new T());
            }
        }

        /// <summary>
        /// This builds every item category and sub-category pair with a fresh T.
        /// </summary>
        private void InitRecordItemData<T>(ref Dictionary<eRecordItemCategory, Dictionary<eRecordItemSubCategory, T>> dictData_) where T : new()
        {
            // Mirrors the skill version, with the same prefix rule and the same enum range
            // assumption.
            dictData_ = new Dictionary<eRecordItemCategory, Dictionary<eRecordItemSubCategory, T>>();
            // Each sub-category is named after its category: Special1_All belongs to Special1.
            for (eRecordItemSubCategory subCategory = (eRecordItemSubCategory)0; subCategory < eRecordItemSubCategory.Max; subCategory++)
            {
                eRecordItemCategory category = (eRecordItemCategory)Enum.Parse(typeof(eRecordItemCategory), subCategory.ToString().Split('_')[0]);
                if (!dictData_.ContainsKey(category))
                    dictData_.Add(category, new Dictionary<eRecordItemSubCategory, T>());
                dictData_[category].Add(subCategory, new T());
            }
        }

        #region  ---  public 속성  ---

        /// <summary>
        /// 카테고리별 상품 리스트
        /// </summary>
        public Dictionary<eShopCategory, List<cShopData>> DicShopList
        {
            // The private setter has an empty body, so assigning through the property does
            // nothing; only the field itself can be changed.
            get { return _dicShopList; }
            private set { }
        }

        /// <summary>
        /// 팝업창 보여주기용 상품 리스트
        /// </summary>
        public Dictionary<int, cShopData> DicPopupShopList
        {
            get { return _dicPopupShopList; }
            private set { }
        }

        /// <summary>
        /// 목표타는 상점 팝업창용
        /// </summary>
        public List<cGroupShopData> ListTargetSalePopupData
        {
            get { return _listTargetSalePopupData; }
            private set { }
        }

        /// <summary>
        /// 목표타는 상점 팝업창
        /// </summary>
        public Dictionary<Guid, cGroupShopData> DicTargetPopupList
        {
            get { return _dicTargetPopupList; }
            private set { }
        }

        /// <summary>
        /// 복합 타입 팝업
        /// </summary>
        public List<cGroupShopData> ListGroupPopupList
        {
            get { return _listGroupPopupList; }
            private set { }
        }

        /// <summary>
        /// 복합 타입 팝업
        /// </summary>
        public Dictionary<ePopupPacakge, cGroupShopData> DicShowGroupPopupList
        {
            get { return _dicShowGroupPopupList; }
            private set { }
        }

        /// <summary>
        /// Read-only view of the buy-limit dictionary, keyed by Guid.
        /// </summary>
        public Dictionary<Guid, cBuyLimitData> DicBuyLimitList
        {
            get { return _dicBuyLimitList; }
            private set { }
        }

        /// <summary>
        /// 누적 소모 화폐 팝업 상품
        /// </summary>
        public Dictionary<Guid, PopupBuyInfo> DicPopupBuyList
        {
            get { return _dicPopupBuyList; }
            private set { }
        }

        /// <summary>
        /// 상점 버프 데이터
        /// </summary>
        public Dictionary<eShopBuff, cShopBuffData> DicShopBuffList
        {
            get { return _dicShopBuffList; }
            private set { }
        }

        /// <summary>
        /// 가챠 상점 버프 리스트
        /// </summary>
        public cShopBuffData GachaShopBuffData
        {
            // Returns a single buff record rather than a collection.
            get { return _gachaShopBuffData; }
            private set { }
        }

        /// <summary>
        /// 누적 소모 상품
        /// </summary>
        public PopupBuyInfo QueuePopupBuyInfoData { get { return _queuePopupBuyInfoData; } private set { } }

        #endregion
    }
}
