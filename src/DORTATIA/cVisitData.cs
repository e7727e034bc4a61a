/*
 * Holds a snapshot of another player's character for viewing: server packet data for skills,
 * items, costumes and talents, plus derived lists and stat totals. One of the two visit Setup
 * overloads runs first. It copies the deck and storage packets, resolves the current costume and
 * runs CalcStat. The single-argument Setup overloads then replace a storage, rebuild the matching
 * display list with equip states taken from the decks, and recompute stats, so they rely on the
 * decks from that earlier call. CalcStat sums level base values, equipped skills, items, a set
 * bonus, talent values and the costume into the total fields that the read-only and UI properties
 * expose.
 */
using System.Collections.Generic;

namespace DORTATIA
{
	/// <summary>
	/// 방문하기 데이터
	/// </summary>
	[System.Serializable]
	public class cVisitData
	{
		/// <summary>
		/// Raw packet objects set by the visit Setup overloads; the storages are later replaced by
		/// the single-argument Setup overloads, and Init nulls all of them except _costumeDataList.
		/// </summary>
		Packet.Data.SkillDeckData _skillDeckData = null;			//방문유저 스킬 덱 데이터
		Packet.Data.SkillStorageData _skillStorageData = null;		//방문유저 스킬 저장소 데이터
		Packet.Data.ItemDeckData _itemDeckData = null;				//방문유저 아이템 덱 데이터
		Packet.Data.ItemStorageData _itemStorageData = null;		//방문유저 아이템 저장소 데이터
		Packet.Data.CostumeDataList _costumeDataList = null;		// 방분 유저의 의상함 데이터
		Packet.Data.CharacterTalentDataMap _characterTalentDataMap = null;// 방문 유저의 특성 데이터

		/// <summary>
		/// Display lists rebuilt by the single-argument Setup overloads; Init replaces them with
		/// new empty lists, so a list reference taken before Init is no longer the one being
		/// filled.
		/// </summary>
		List<cSkillData> _listVisitSkillStorageData = null;			//방문유저의 스킬 저장소 리스트
		List<cItemData> _listVisitItemStorageData = null;			//방문유저의 아이템 저장소 리스트
		List<cCostumeData> _listVisitCostumeStorageData = null; // 방문 유저의 의상함 리스트

		/// <summary>
		/// Stat totals written by CalcStat and exposed read-only through the Total properties; Init
		/// zeroes only these first three.
		/// </summary>
		int _totalHealth;			//총 체력 -레벨로 얻어지는 값제외
		int _totalAttack;			//총 공격력 -레벨로 얻어지는 값제외
		int _totalDefence;			//총 방어력 -레벨로 얻어지는 값제외

		int _totalAccuracy;			   //총 명중 -레벨로 얻어지는 값제외
		int _totalCritical;			   //총 치명력 -레벨로 얻어지는 값제외
		int _totalCriticalDamage;	   //치명타 대미지 -레벨로 얻어지는 값제외
		int _totalEffectAccuracy;	   //총 효과적중 -레벨로 얻어지는 값제외
		int _totalEvasion;			   //총 회피 -레벨로 얻어지는 값제외
		int _totalBlock;			   //총 차단 -레벨로 얻어지는 값제외
		int _totalEffectResist;		   //총 효과저항 -레벨로 얻어지는 값제외

		int _totalJusticeResist;	   //총 정의 내성 -레벨로 얻어지는 값제외
		int _totalProprietiesResist;   //총 예의 내성 -레벨로 얻어지는 값제외
		int _totalBenevolenceResist;   //총 박애 내성 -레벨로 얻어지는 값제외
		int _totalWisdomResist;		   //총 지혜 내성 -레벨로 얻어지는 값제외

		/// <summary>
		/// Only this private field is marked for Unity serialization; the other private fields are
		/// not serialized by Unity.
		/// </summary>
		[UnityEngine.SerializeField]
		eVisitType _visitType = eVisitType.None;

		public cVisitData()
		{
			// Init gives the lists non-null empty values so the single-argument Setup overloads
			// can Clear them without a null check.
			Init();
		}

		// 스킬덱
		public Packet.Data.SkillDeckData SkillDeckData
		{
			get{ return _skillDeckData; }
			// The setter body is empty, so assigning through it has no effect; the backing field
			// changes only inside Setup.
			private set{ }
		}

		// 스킬 저장소
		public Packet.Data.SkillStorageData SkillStorageData
		{
			get{ return _skillStorageData; }
			private set{ }
		}

		// 아이템 덱
		public Packet.Data.ItemDeckData ItemDeckData
		{
			get{ return _itemDeckData; }
			private set{ }
		}

		// 아이템 저장소
		public Packet.Data.ItemStorageData ItemStorageData
		{
			get{ return _itemStorageData; }
			private set{ }
		}

		// 특성 데이터
		public Packet.Data.CharacterTalentDataMap CharacterTalentDataMap
		{
			get{ return _characterTalentDataMap; }
			private set{ }
		}

		/// <summary>
		/// 방문중인 유저 스킬 저장소 리스트
		/// </summary>
		public List<cSkillData> ListVisitSkillStorageData 
		{
			get{ return _listVisitSkillStorageData; }
			set{ _listVisitSkillStorageData = value; }
		}

		/// <summary>
		/// 방문중인 유저 아이템 저장소 리스트
		/// </summary>
		public List<cItemData> ListVisitItemStorageData 
		{
			get{ return _listVisitItemStorageData; }
			set{ _listVisitItemStorageData = value; }
		}

		/// <summary>
		/// 방문 유저의 의상 리스트
		/// </summary>
		public List<cCostumeData> ListVisitCostumeStorageData
		{
			get{ return _listVisitCostumeStorageData; }
			set{ _listVisitCostumeStorageData = value; }
		}

		/// <summary>
		/// 방문 유저의 캐릭터 사용 타겟 - 방주, 경준이, 학생
		/// </summary>
		public Packet.DataType.eCharacterTarget CharacterTarget { get; set; }

		/// <summary>
		/// 방문 유저의 캐릭터 등급
		/// </summary>
		public Packet.DataType.eCharacterGrade CharacterGrade { get; set; }

		/// <summary>
		/// 방문 유저의 캐릭터 레벨
		/// </summary>
		public int CharacterLevel {get; set;}

		/// <summary>
		/// 방문 유저가 장착한 의상 인덱스
		/// </summary>
		public int CostumeIndex {get; set;}

		public long AccountSN { get; set;}			// 이 데이터의 소유 플레이어의 AccountSN

		/// <summary>
		/// 닉네임
		/// </summary>
		public string NickName{get;set;}

		/// <summary>
		/// 인덱스
		/// </summary>
		public int FriendIndex{get;set;}

		/// <summary>
		/// 서버에서 받은 유저의 현재 의상 데이터
		/// </summary>
		public cCostumeData CurCostumeData { get; set; }

		/// <summary>
		/// Set to true by both visit Setup overloads; this class never sets them back to false.
		/// </summary>
		public bool IsDirty_VisitSkill{ get; set; }

		public bool IsDirty_VisitItem{ get; set; }

		public bool IsDirty_VisitTalent{ get; set; }

		/// <summary>
		/// 방문 타입
		/// </summary>
		public eVisitType VisitType
		{
			get{ return _visitType; }
			set{ _visitType = value; }
		}

		public int TotalHealth { get{ return _totalHealth; } }
		public int TotalAttack { get{ return _totalAttack; } }
		public int TotalDefence { get{ return _totalDefence; } }
		public int TotalAccuracy { get{ return _totalAccuracy; } }
		public int TotalCritical { get{ return _totalCritical; } }
		public int TotalCriticalDamage { get{ return _totalCriticalDamage; } }
		public int TotalEffectAccuracy { get{ return _totalEffectAccuracy; } }
		public int TotalEvasion { get{ return _totalEvasion; } }
		public int TotalBlock { get{ return _totalBlock; } }
		public int TotalEffectResist { get{ return _totalEffectResist; } }
		public int TotalJusticeResist { get{ return _totalJusticeResist; } }
		public int TotalProprietiesResist { get{ return _totalProprietiesResist; } }
		public int TotalBenevolenceResist { get{ return _totalBenevolenceResist; } }
		public int TotalWisdomResist { get{ return _totalWisdomResist; } }

		// UI 표시용 수치
		public float TotalCritical_UI { get{ return DataManager.inst.CalcCritical_UI(TotalCritical); } }
		/// <summary>
		/// Critical damage conversion is done by DataManager, block is shown as the raw total, and
		/// the four resist values go through CalcTotalStat_Resist_UI, which adds passive skill
		/// resist bonuses that CalcStat does not include.
		/// </summary>
		public int TotalCriticalDamage_UI { get{ return DataManager.inst.CalcCriticalDamage_UI(TotalCriticalDamage); } }
		public int TotalBlock_UI { get{ return _totalBlock; } }
		public int TotalJusticeResist_UI { get{ return CalcTotalStat_Resist_UI(TotalJusticeResist); } }
		public int TotalProprietiesResist_UI { get{ return CalcTotalStat_Resist_UI(TotalProprietiesResist); } }
		public int TotalBenevolenceResist_UI { get{ return CalcTotalStat_Resist_UI(TotalBenevolenceResist); } }
		public int TotalWisdomResist_UI { get{ return CalcTotalStat_Resist_UI(TotalWisdomResist); } }

		/// <summary>
		/// Resets to an empty state: packet references nulled, lists replaced, level 1, costume 0,
		/// target and grade set to their Max members, visit type None. Only health, attack and
		/// defence totals are zeroed here; the other totals, AccountSN, NickName and FriendIndex
		/// keep their values until something else writes them.
		/// </summary>
		public void Init()
		{
			_skillDeckData = null;
			_skillStorageData = null;
			_itemDeckData = null;
			_itemStorageData = null;
			_characterTalentDataMap = null;

			_listVisitSkillStorageData = new List<cSkillData> ();
			_listVisitItemStorageData = new List<cItemData> ();
			_listVisitCostumeStorageData = new List<cCostumeData> ();

			_totalHealth = 0;
			_totalAttack = 0;
			_totalDefence = 0;

			CharacterTarget = Packet.DataType.eCharacterTarget.Max;
			CharacterGrade = Packet.DataType.eCharacterGrade.Max;
			CharacterLevel = 1;
			CostumeIndex = 0;
            VisitType = eVisitType.None;

		}


		/// <summary>
		/// Visit from a friend-visit result. args_[0] must be a PKTFriendVisitResult and args_[1]
		/// the id handled below. If args_[0] is another type, the method returns after setting the
		/// type, nickname and dirty flags, leaving the previous packet data and stats unchanged. An
		/// empty args_ throws IndexOutOfRangeException on the first access.
		/// </summary>
		public void Setup(eVisitType visitType_, string nickName_, params object[] args_)
		{
			VisitType = visitType_;
			NickName = nickName_;
			IsDirty_VisitSkill = true;
			IsDirty_VisitItem = true;
			IsDirty_VisitTalent=true;

			Packet.PKTFriendVisitResult pkt = args_[0] as Packet.PKTFriendVisitResult;

			if (pkt == null) {return;}

			_skillDeckData = pkt.SkillDeckData;
			_skillStorageData = pkt.SkillStorageData;
			_itemDeckData = pkt.ItemDeckData;
			_itemStorageData = pkt.ItemStorageData;
			_characterTalentDataMap = pkt.CharacterTalentDataMap;

			CharacterTarget = pkt.CharacterTarget;
			CharacterGrade = pkt.CharacterGrade;
			CharacterLevel = pkt.CharacterLevel;
			CostumeIndex = pkt.CostumeIndex;

			// Both ids start at -1 so the one this visit type does not use reads as unset.
			AccountSN = -1;
			FriendIndex = -1;

			// args_[1] is unboxed according to the visit type: a friend index (int or long) for
			// Friend, a long AccountSN for every other type. A wrong boxed type throws
			// InvalidCastException.
			if(VisitType == eVisitType.Friend){
				FriendIndex = System.Convert.ToInt32(args_[1]);
			}else{
				AccountSN = (long)args_[1];
			}

			// 의상 설정
			cCostumeData costumeData = new cCostumeData();
			// The current costume is built from the costume table row for the packet's costume
			// index, not from the costume storage list.
			CostumeInfoData costumeInfoData = TableManager.inst.GetCostumeInfoData(pkt.CostumeIndex);
			costumeData.Setup(costumeInfoData);

			CurCostumeData = costumeData;


			// 스탯 정보 갱신
			CalcStat ();
		}

		/// <summary>
		/// 방문.
		/// </summary>
		/// <param name="visitType_">Visit type.</param>
		/// <param name="userData_">User data.</param>
		/// <param name="pkt_">Packet.</param>
		public void Setup(eVisitType visitType_, sUserData userData_, Packet.PKTGuildMatchUpHistoryBattleDataResult pkt_)
		{
			// Same flow as the friend overload, but deck and storage data come from the battle
			// record's CommonBattleRedisData, while level, grade, costume and account come from
			// userData_. CharacterTarget is not assigned here, so it keeps its previous value.
			VisitType = visitType_;
			NickName = userData_.NickName;
			IsDirty_VisitSkill = true;
			IsDirty_VisitItem = true;
			IsDirty_VisitTalent = true;

			_skillDeckData = pkt_.CommonBattleRedisData.SkillDeckData;
			_skillStorageData = pkt_.CommonBattleRedisData.SkillStorageData;
			_itemDeckData = pkt_.CommonBattleRedisData.ItemDeckData;
			_itemStorageData = pkt_.CommonBattleRedisData.ItemStorageData;
			_characterTalentDataMap = pkt_.CommonBattleRedisData.CharacterTalentDataMap;

			CharacterGrade = userData_.CharGradeType;
			CharacterLevel = userData_.CharLevel;
			CostumeIndex = userData_.CostumeIdx;

			// AccountSN is reset and then immediately replaced by the user's value; FriendIndex
			// stays -1 for this kind of visit.
			AccountSN = -1;
			FriendIndex = -1;
			AccountSN = userData_.AccountSN;


			// 의상 설정
			cCostumeData costumeData = new cCostumeData();
			CostumeInfoData costumeInfoData = TableManager.inst.GetCostumeInfoData(userData_.CostumeIdx);
			costumeData.Setup(costumeInfoData);

			CurCostumeData = costumeData;


			// 스탯 정보 갱신
			CalcStat ();
		}

		/// <summary>
		/// 방문중인 캐릭터 스킬 저장소 정보 셋업.
		/// </summary>
		/// <param name="rawSkillStorageData_"> Raw skill storage data.</param>
		public void Setup(Packet.Data.SkillStorageData rawSkillStorageData_)
		{
			//SkillStorageData 저장
			ApplySkillStorageData (rawSkillStorageData_);

			// Rebuilds the list from _skillStorageData, which ApplySkillStorageData leaves
			// unchanged when the argument is null; the equip check needs _skillDeckData from an
			// earlier visit Setup.
			_listVisitSkillStorageData.Clear ();
			foreach (var slotData in _skillStorageData.Slot) 
			{
				cSkillData skillData = new cSkillData ();
				// Storage keys are slot ids stored as strings; int.Parse throws FormatException on
				// a non-numeric key.
				skillData.Setup(slotData.Value, int.Parse(slotData.Key));
				
				// A storage slot counts as equipped when any active or passive deck slot points to
				// its id, with -1 marking an empty deck slot. Example: deck slot "2" with
				// StorageSlotId 7 marks storage key "7" as Equip. With no match, SlotState stays
				// as cSkillData.Setup left it.
				foreach(var activeSlotData in _skillDeckData.ActiveSkillSlotData.Slot)
				{
					if(activeSlotData.Value.StorageSlotId != -1)
					{
						if(int.Parse(slotData.Key) == activeSlotData.Value.StorageSlotId)
						{
							skillData.SlotState = eSkillSlotState.Equip;
							break;
						}
					}
				}

				foreach(var passiveSlotData in _skillDeckData.PassiveSkillSlotData.Slot)
				{
					if(passiveSlotData.Value.StorageSlotId != -1)
					{
						if(int.Parse(slotData.Key) == passiveSlotData.Value.StorageSlotId)
						{
							skillData.SlotState = eSkillSlotState.Equip;
							break;
						}
					}
				}

				_listVisitSkillStorageData.Add (skillData);
			}

			//스탯 정보 갱신
			CalcStat ();
		}

		/// <summary>
		/// 방문중인 캐릭터 아이템 저장소 정보 셋업.
		/// </summary>
		/// <param name="rawItemStorageData_"> Raw item storage data.</param>
		public void Setup(Packet.Data.ItemStorageData rawItemStorageData_)
		{
			//ItemStorageData 저장
			ApplyItemStorageData (rawItemStorageData_);

			// Same rebuild as for skills, except that items whose ItemIndex has no item table
			// entry are left out entirely, so the list can be shorter than the storage.
			_listVisitItemStorageData.Clear ();
			foreach (var slotData in _itemStorageData.Slot) 
			{

                ItemInfoData itemInfoData = TableManager.inst.GetItemInfoData(slotData.Value.ItemIndex);
                if (itemInfoData == null)
                {
                    // 아이템이 없다?
                }
                else
                {
                    cItemData itemData = new cItemData();
                    itemData.Setup(slotData.Value, int.Parse(slotData.Key));

                    // Only the item deck's single slot set is checked; a deck slot pointing to
                    // this storage id marks the item Equip.
                    foreach (var activeSlotData in _itemDeckData.SlotData.Slot)
                    {
                        if (activeSlotData.Value.StorageSlotId != -1)
                        {
                            if (int.Parse(slotData.Key) == activeSlotData.Value.StorageSlotId)
                            {
                                itemData.SlotState = eItemSlotState.Equip;
                                break;
                            }
                        }

                    }
                    _listVisitItemStorageData.Add(itemData);
                }

			}

			CalcStat ();
		}

		/// <summary>
		/// 방문중인 캐릭터 의상 저장소 정보 셋업.
		/// </summary>
		/// <param name="rawCostumeDataList_"> Raw costume data list.</param>
		public void Setup(Packet.Data.CostumeDataList rawCostumeDataList_)
		{
			// The list is built from the argument in packet order, not from the stored
			// _costumeDataList.
			ApplyCostumeStorageData (rawCostumeDataList_);
			
			_listVisitCostumeStorageData.Clear ();

			for(var i = 0; i < rawCostumeDataList_.Count; i++)
			{
				Packet.Data.CostumeData costumeData = rawCostumeDataList_[i];
				cCostumeData tmpCostumeData = new cCostumeData ();
				tmpCostumeData.Setup (costumeData);

				_listVisitCostumeStorageData.Add (tmpCostumeData);

			}

			//스탯 정보 갱신
			CalcStat ();
		}

		/// <summary>
		/// A null argument keeps the current storage, so a null packet never clears data received
		/// earlier.
		/// </summary>
		private void ApplySkillStorageData(Packet.Data.SkillStorageData rawSkillStorageData_)
		{
			if (rawSkillStorageData_ == null) { return; }

			_skillStorageData = rawSkillStorageData_;
		}

		/// <summary>
		/// Same null rule as for skill storage: null keeps the current item storage.
		/// </summary>
		private void ApplyItemStorageData(Packet.Data.ItemStorageData rawItemStorageData_)
		{
			if (rawItemStorageData_ == null) { return; }

			_itemStorageData = rawItemStorageData_;
		}

		/// <summary>
		/// Same null rule: null keeps the current costume list.
		/// </summary>
		private void ApplyCostumeStorageData(Packet.Data.CostumeDataList rawCostumeDataList_)
		{
			if(rawCostumeDataList_ == null){ return; }

			_costumeDataList = rawCostumeDataList_;
		}

		/// <summary>
		/// 스탯 정보 재계산
		/// </summary>
		private void CalcStat(){

			// 체력, 공격력, 방어력
			CharacterGrowInfoData characterGroInfoDataLv = TableManager.inst.GetCharacterGrowInfoData (CharacterLevel);

			// 베이스 수치
			_totalHealth = characterGroInfoDataLv.HealthPoint;
			// Every total is first overwritten with the level base from the grow table for
			// CharacterLevel, so repeated calls do not accumulate. The steps below then add
			// skills, items, the set bonus, talents and the costume on top.
			_totalAttack = characterGroInfoDataLv.AttackPoint;
			_totalDefence = characterGroInfoDataLv.DefencePoint;

			_totalAccuracy = characterGroInfoDataLv.Accuracy;								//총 명중 -레벨로 얻어지는 값제외
			_totalCritical = characterGroInfoDataLv.Critical;								//총 치명력 -레벨로 얻어지는 값제외
			_totalCriticalDamage = characterGroInfoDataLv.Critical_Damage;					//치명타 대미지 -레벨로 얻어지는 값제외
			_totalEffectAccuracy = characterGroInfoDataLv.Effect_Accuracy;					//총 효과적중 -레벨로 얻어지는 값제외
			_totalEvasion = characterGroInfoDataLv.Evasion;									//총 회피 -레벨로 얻어지는 값제외
			_totalBlock = characterGroInfoDataLv.Block;										//총 차단 -레벨로 얻어지는 값제외
			_totalEffectResist = characterGroInfoDataLv.Effect_Resist;						//총 효과저항 -레벨로 얻어지는 값제외

			_totalJusticeResist = characterGroInfoDataLv.Justice_Resist;					//총 정의 내성 -레벨로 얻어지는 값제외
			_totalProprietiesResist = characterGroInfoDataLv.Proprieties_Resist;			//총 예의 내성 -레벨로 얻어지는 값제외
			_totalBenevolenceResist = characterGroInfoDataLv.Benevolence_Resist;			//총 박애 내성 -레벨로 얻어지는 값제외
			_totalWisdomResist = characterGroInfoDataLv.Wisdom_Resist;						//총 지혜 내성 -레벨로 얻어지는 값제외

			// 스킬 장착된 정보로 계산			
			var skillActiveData = _skillDeckData.ActiveSkillSlotData;
			// Active deck slots are looked up by the string keys "0" to "5"; missing, disabled or
			// empty (-1) slots are skipped. Each skill adds health, attack and defence from
			// DataManager, each truncated to int separately, so a value of 12.7 adds 12.
			if(skillActiveData != null){

				for(int i = 0; i < 6; i++)
				{
					if( skillActiveData.Slot.ContainsKey( i.ToString() ) == false ){ continue; }
					if(skillActiveData.Slot[ i.ToString() ].IsEnabled == false){ continue; }
					if(skillActiveData.Slot[ i.ToString() ].StorageSlotId == -1){ continue; }
					
					if( _skillStorageData.Slot.ContainsKey( skillActiveData.Slot[ i.ToString() ].StorageSlotId.ToString() ) == false){ return; }
					
					Packet.Data.SkillData skillData = _skillStorageData.Slot[ skillActiveData.Slot[ i.ToString() ].StorageSlotId.ToString() ];


					_totalHealth += (int)DataManager.inst.CalcHealthForSkill(
						skillData.SkillIndex,
						skillData.ReinforcementLevel,
						skillData.Level);
					_totalAttack += (int)DataManager.inst.CalcAttackForSkill(
						skillData.SkillIndex,
						skillData.ReinforcementLevel,
						skillData.Level);
					_totalDefence += (int)DataManager.inst.CalcDefenceForSkill(
						skillData.SkillIndex,
						skillData.ReinforcementLevel,
						skillData.Level);

				}
			}


			// Passive slots use keys "0" to "2" with the same filters and the same three stat
			// additions.
			var skillPassiveData = _skillDeckData.PassiveSkillSlotData;
			if(skillPassiveData != null){
				
				for(int i = 0; i < 3; i++)
				{
					if( skillPassiveData.Slot.ContainsKey( i.ToString() ) == false ){ continue; }
					if(skillPassiveData.Slot[ i.ToString() ].IsEnabled == false){ continue; }
					if(skillPassiveData.Slot[ i.ToString() ].StorageSlotId == -1){ continue; }
					
					Packet.Data.SkillData skillData = _skillStorageData.Slot[ skillPassiveData.Slot[ i.ToString() ].StorageSlotId.ToString() ];
					
					_totalHealth += (int)DataManager.inst.CalcHealthForSkill(
						skillData.SkillIndex,
						skillData.ReinforcementLevel,
						skillData.Level);
					_totalAttack += (int)DataManager.inst.CalcAttackForSkill(
						skillData.SkillIndex,
						skillData.ReinforcementLevel,
						skillData.Level);
					_totalDefence += (int)DataManager.inst.CalcDefenceForSkill(
						skillData.SkillIndex,
						skillData.ReinforcementLevel,
						skillData.Level);
					
				}
			}


			// 장착된 아이템 정보로 계산
			bool isSetItemCount = false;
			// Items count only when both deck and storage are present. Deck keys "0" to "12" are
			// checked, and an entry is skipped when its storage id is absent from storage or its
			// item has no table entry.
			if(_itemDeckData != null && _itemStorageData != null)
			{
				// 아이템 슬롯은 총 13개
				for (int i = 0; i < 13; i++)
				{
					if( _itemDeckData.SlotData.Slot.ContainsKey( i.ToString() ) == false) {continue;}
					
					int storageslotId = _itemDeckData.SlotData.Slot[ i.ToString() ].StorageSlotId;

					if( _itemStorageData.Slot.ContainsKey( storageslotId.ToString() ) == false){ continue; }

					Packet.Data.ItemData itemData = _itemStorageData.Slot[ storageslotId.ToString() ];
					
					ItemInfoData itemInfo = TableManager.inst.GetItemInfoData(itemData.ItemIndex);
					if(itemInfo == null){ continue; }
					
					// Each stat adds the item's own value plus an upgrade bonus from its type,
					// reinforcement level and table grade; only health, attack and defence grow
					// this way.
					_totalHealth += itemData.HealthPoint + 
						(int)DataManager.inst.CalcItemStatUpgradeValue_Health(itemInfo.eItem_Type, itemData.ReinforcementLevel, itemInfo.Item_Grade);
					_totalAttack += itemData.WeaponAttackPoint + 
						(int)DataManager.inst.CalcItemStatUpgradeValue_Attack(itemInfo.eItem_Type, itemData.ReinforcementLevel, itemInfo.Item_Grade);
					_totalDefence += itemData.DefencePoint + 
						(int)DataManager.inst.CalcItemStatUpgradeValue_Defence(itemInfo.eItem_Type, itemData.ReinforcementLevel, itemInfo.Item_Grade);
					
					//서브옵션 적용
					List<Packet.Data.ItemSubOptionData> subOptions = itemData.ItemSubOptionList;
					foreach(var subOption in subOptions)
					{
						// Weapon and general variants of a sub-option feed the same total;
						// sub-option types not listed here add nothing.
						switch(subOption.SubOptionType)
						{
						case Packet.DataType.eItemSubOptionType.WeaponAccuracy:
						case Packet.DataType.eItemSubOptionType.Accuracy:
							_totalAccuracy += subOption.SubOptionValue;
							break;
						case Packet.DataType.eItemSubOptionType.WeaponCritical:
						case Packet.DataType.eItemSubOptionType.Critical:
							_totalCritical += subOption.SubOptionValue;
							break;
						case Packet.DataType.eItemSubOptionType.WeaponCriticalDamage:
						case Packet.DataType.eItemSubOptionType.CriticalDamage:
							_totalCriticalDamage += subOption.SubOptionValue;
							break;
						case Packet.DataType.eItemSubOptionType.WeaponEffectAccuracy:
						case Packet.DataType.eItemSubOptionType.EffectAccuracy:
							_totalEffectAccuracy += subOption.SubOptionValue;
							break;
						case Packet.DataType.eItemSubOptionType.Evasion:
							_totalEvasion += subOption.SubOptionValue;
							break;
						case Packet.DataType.eItemSubOptionType.Block:
							_totalBlock += subOption.SubOptionValue;
							break;
						case Packet.DataType.eItemSubOptionType.EffectResist:
							_totalEffectResist += subOption.SubOptionValue;
							break;
						case Packet.DataType.eItemSubOptionType.JusticeResist:
							_totalJusticeResist += subOption.SubOptionValue;
							break;
						case Packet.DataType.eItemSubOptionType.ProprietiesResist:
							_totalProprietiesResist += subOption.SubOptionValue;
							break;
						case Packet.DataType.eItemSubOptionType.BenevolenceResist:
							_totalBenevolenceResist += subOption.SubOptionValue;
							break;
						case Packet.DataType.eItemSubOptionType.WisdomResist:
							_totalWisdomResist += subOption.SubOptionValue;
							break;
						}
						
					}


					// 세트 아이템 정보 구성
					int setItemEffectIndex = GetSetItemEffectIndex();
					// The set index is recomputed for every counted item, but isSetItemCount keeps
					// the set table bonus to at most one addition per CalcStat. It applies only if
					// at least one deck slot got past the checks above; an index of 0 means no
					// complete set.
					if(setItemEffectIndex != 0)
					{
						var infoData = TableManager.inst.GetItemSetOptionInfoData(setItemEffectIndex);
						if(infoData != null && isSetItemCount == false)
						{
							_totalHealth += infoData.HealthPoint;
							_totalAttack += infoData.AttackPoint;
							_totalDefence += infoData.DefencePoint;
							_totalAccuracy += infoData.Accuracy;
							_totalCritical += infoData.Critical;
							_totalCriticalDamage += infoData.Critical_Damage;
							_totalEffectAccuracy += infoData.Effect_Accuracy;
							_totalEvasion += infoData.Evasion;
							_totalBlock += infoData.Block;
							_totalEffectResist += infoData.Effect_Resist;
							_totalJusticeResist += infoData.Justice_Resist;
							_totalProprietiesResist += infoData.Proprieties_Resist;
							_totalBenevolenceResist += infoData.Benevolence_Resist;
							_totalWisdomResist += infoData.Wisdom_Resist;
							isSetItemCount = true;
						}
						
					}
				}
			}


			//특성 효과값을 더함
			_totalHealth += (int)DataManager.inst.GetCurTalentValue(Packet.DataType.eCharacterTalent.INCHP);
			// Talent bonuses come from DataManager.inst.GetCurTalentValue for six talent types,
			// and each value is truncated to int.
			_totalAttack += (int)DataManager.inst.GetCurTalentValue(Packet.DataType.eCharacterTalent.INCATK);
			_totalDefence += (int)DataManager.inst.GetCurTalentValue(Packet.DataType.eCharacterTalent.INCDEF);
			_totalAccuracy += (int)DataManager.inst.GetCurTalentValue(Packet.DataType.eCharacterTalent.INCACC);
			_totalCritical += (int)DataManager.inst.GetCurTalentValue(Packet.DataType.eCharacterTalent.INCCritical);
			_totalEffectAccuracy += (int)DataManager.inst.GetCurTalentValue(Packet.DataType.eCharacterTalent.INCEFFACC);


			//의상 장착된 정보로 계산
			CostumeInfoData infCostume = TableManager.inst.GetCostumeInfoData(CostumeIndex);

			// The costume bonus follows CostumeIndex as set by the visit Setup and adds only
			// health, attack and defence.
			_totalHealth += infCostume.HealthPoint;
			_totalAttack += infCostume.AttackPoint;
			_totalDefence += infCostume.DefencePoint;
		}

		/// <summary>
		/// 스킬 장착 patch UI에 적용
		/// </summary>
		/// <returns>The new resist point state.</returns>
		/// <param name="totalResist_">Resist point.</param>
		public int CalcTotalStat_Resist_UI(int totalResist_)
		{
			// Each bonus variable matches one of a skill's three passive spell fields. Only the
			// spell index 11205 contributes: Integer adds the table value, and Percent adds that
			// percent of totalResist_. Values are assigned rather than summed across passive
			// slots, so when several equipped skills carry the spell in the same field, only the
			// last slot checked counts.
			float first_bonusResist = 0;
			float second_bonusResist = 0;
			float third_bonusResist = 0;
			
			// Uses the same slot filters as CalcStat: keys "0" to "2", enabled, and a storage id
			// other than -1.
			var skillPassiveData = _skillDeckData.PassiveSkillSlotData;
			if(skillPassiveData != null){
				
				for(int i = 0; i < 3; i++)
				{
					if( skillPassiveData.Slot.ContainsKey( i.ToString() ) == false ){ continue; }
					if(skillPassiveData.Slot[ i.ToString() ].IsEnabled == false){ continue; }
					if(skillPassiveData.Slot[ i.ToString() ].StorageSlotId == -1){ continue; }
					
					Packet.Data.SkillData skillData = _skillStorageData.Slot[ skillPassiveData.Slot[ i.ToString() ].StorageSlotId.ToString() ];
					
					SkillInfoData skillInfoData = TableManager.inst.GetSkillInfoData(skillData.SkillIndex, skillData.ReinforcementLevel);
					if(skillInfoData.Passive01_Spell_Index == 11205)
					{
						// Hit특수값
						SpellInfoData spellInfoData = TableManager.inst.SPELL_INFO.GetData(skillInfoData.Passive01_Spell_Index);
						// The spell's Calculate_Type string is parsed to the enum; any type other
						// than Integer or Percent leaves this bonus unchanged.
						var eCalcType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(spellInfoData.Calculate_Type);
						if(eCalcType == SPELL_CALCULATE_TYPE.Integer)
						{
							first_bonusResist = skillInfoData.Passive01_Value;
						}
						else if(eCalcType == SPELL_CALCULATE_TYPE.Percent)
						{							
							// Example: totalResist_ 200 and Passive01_Value 15 give 200 * 0.15 =
							// 30.
							first_bonusResist = totalResist_ * (skillInfoData.Passive01_Value * 0.01f);
						}
					}
					
					if(skillInfoData.Passive02_Spell_Index == 11205)
					{
						// Hit특수값
						SpellInfoData spellInfoData = TableManager.inst.SPELL_INFO.GetData(skillInfoData.Passive02_Spell_Index);
						var eCalcType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(spellInfoData.Calculate_Type);
						if(eCalcType == SPELL_CALCULATE_TYPE.Integer)
						{
							second_bonusResist = skillInfoData.Passive02_Value;
						}
						else if(eCalcType == SPELL_CALCULATE_TYPE.Percent)
						{							
							second_bonusResist = totalResist_ * (skillInfoData.Passive02_Value * 0.01f);
						}
					}
					
					if(skillInfoData.Passive03_Spell_Index == 11205)
					{
						// Hit특수값
						SpellInfoData spellInfoData = TableManager.inst.SPELL_INFO.GetData(skillInfoData.Passive03_Spell_Index);
						var eCalcType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(spellInfoData.Calculate_Type);
						if(eCalcType == SPELL_CALCULATE_TYPE.Integer)
						{
							third_bonusResist = skillInfoData.Passive03_Value;
						}
						else if(eCalcType == SPELL_CALCULATE_TYPE.Percent)
						{							
							third_bonusResist = totalResist_ * (skillInfoData.Passive03_Value * 0.01f);
						}
					}
				}
			}

			// The float sum is truncated to int, so a total of 200 plus a 30.6 bonus returns 230.
			return (int)(totalResist_ + first_bonusResist + second_bonusResist + third_bonusResist);
		}

		// 세트 아이템 인덱스 가지고 오기
		public int GetSetItemEffectIndex()
		{
			// Maps a slot type to the Set_Index of the item equipped there, using the enum's
			// integer value as the deck slot key. It returns 0 when the slot is absent from the
			// deck, its storage id is missing from storage, or the item has no table entry. Both
			// _itemDeckData and _itemStorageData are read without null checks, so callers need
			// them set.
			System.Func<eItemSlotType, int> funcGetItemSetIndex = (eItemSlotType type_) => {

				int hemletItemIdindex = (int)type_;

				//장착된 투구 아이템 정보
				if(_itemDeckData.SlotData.Slot.ContainsKey( hemletItemIdindex.ToString() ) == false)
				{
					return 0;
				}
				int hemletstorageslotId = _itemDeckData.SlotData.Slot[ hemletItemIdindex.ToString() ].StorageSlotId;
				
				if( _itemStorageData.Slot.ContainsKey( hemletstorageslotId.ToString() ) == false)
				{
					return 0;
				}
				Packet.Data.ItemData hemletItemData = _itemStorageData.Slot[ hemletstorageslotId.ToString() ];
				ItemInfoData hemletInfoData = TableManager.inst.GetItemInfoData(hemletItemData.ItemIndex);
				if(hemletInfoData == null)
				{
					return 0;
				}
				return hemletInfoData.Set_Index;
				
			};

			// A set index is returned only when helmet, armor and glove all report the same
			// nonzero Set_Index. Example: 4, 4, 4 gives 4, while 4, 4, 0 or 4, 5, 4 gives 0.
			int hemletItemSetIndex = funcGetItemSetIndex(eItemSlotType.Helmet);
			int armorItemSetIndex = funcGetItemSetIndex(eItemSlotType.Armor);
			int gloveItemSetIndex = funcGetItemSetIndex(eItemSlotType.Glove);
			
			// 세트 아이템 찾기, 선행조건 - 3개가 모두 최고 등급으로 착용해야하며, 같은 색상 부품이여야함
			if(hemletItemSetIndex != 0 && armorItemSetIndex != 0 && gloveItemSetIndex != 0
			   && hemletItemSetIndex == armorItemSetIndex && armorItemSetIndex == gloveItemSetIndex)
			{
				return hemletItemSetIndex;
			}

			return 0;
			
		}
	}
}
