/*
 * Shows, for each deck slot, whether a given skill or item is equipped there, by switching a pair
 * of mark objects for that slot. Awake builds a jagged table indexed by deck type, slot and state,
 * filling it from each slot's "Normal" and "Check" children. Both Setup overloads then walk
 * DataManager's deck data and show exactly one mark of each pair. Awake must run before Setup,
 * because Setup indexes the table that Awake fills.
 */
using Packet.DataType;
using UnityEngine;


namespace DORTATIA
{
	public class UIEntry_DeckSetMark : UIControl {

		private enum eDeckSetState {
			Off,
			On,

			Max,
		}

		/// <summary>
		/// Indexed as [deck type][slot][eDeckSetState]; the innermost pair holds the unchecked mark
		/// at Off and the checked mark at On.
		/// </summary>
		private GameObject[][][] _arrDeckSetMark;

		protected override void Awake() {
			base.Awake();

			// (int)t indexes this outer array, so the deck types from NormalDeck up to Max must
			// map onto indices 0 and 1, with 3 and 1 slots respectively.
			_arrDeckSetMark = new GameObject[2][][];
			_arrDeckSetMark[0] = new GameObject[3][];
			_arrDeckSetMark[1] = new GameObject[1][];

			for (eDeckType t = eDeckType.NormalDeck; t < eDeckType.Max; t++) {
				for (int i = 0; i < _arrDeckSetMark[(int)t].Length; i++) {
					_arrDeckSetMark[(int)t][i] = new GameObject[2];
					// The child path is built from the enum name and a two-digit slot number; for
					// example, slot 2 of NormalDeck looks up "Slot_NormalDeck_02/Normal".
					_arrDeckSetMark[(int)t][i][(int)eDeckSetState.Off] = Find("Slot_" + t + "_" + i.ToString("00") + "/Normal").gameObject;
					_arrDeckSetMark[(int)t][i][(int)eDeckSetState.On] = Find("Slot_" + t + "_" + i.ToString("00") + "/Check").gameObject;
				}
			}
		}

		public void Setup(cSkillData skillData_) {
			for (eDeckType t = eDeckType.NormalDeck; t < eDeckType.Max; t++) {
				// The bound comes from the deck data rather than the mark table, so each deck
				// type's slot count in the data must not exceed the marks found in Awake.
				for (int i = 0; i < MonoSingleton<DataManager>.inst.DictSkillDeckData[t].Length; i++) {
					// A skill that is neither active nor passive keeps -1 and shows as unchecked
					// in every slot.
					int findIdx = -1;
					if (skillData_.IsUseType_Active) {
						findIdx = MonoSingleton<DataManager>.inst.DictSkillDeckData[t][i][eSkillSlotType.Active].FindIndex(data => {
							return data.StorageSlotId == skillData_.StorageSlotId;
						});
					}
					else if (skillData_.IsUseType_Passive) {
						findIdx = MonoSingleton<DataManager>.inst.DictSkillDeckData[t][i][eSkillSlotType.Passive].FindIndex(data => {
							return data.StorageSlotId == skillData_.StorageSlotId;
						});
					}

					if (findIdx != -1) {
						_arrDeckSetMark[(int)t][i][(int)eDeckSetState.Off].Hide();
						_arrDeckSetMark[(int)t][i][(int)eDeckSetState.On].Show();
					}
					else {
						_arrDeckSetMark[(int)t][i][(int)eDeckSetState.Off].Show();
						_arrDeckSetMark[(int)t][i][(int)eDeckSetState.On].Hide();
					}
				}
			}
		}

		public void Setup(cItemData itemData_) {
			for (eDeckType t = eDeckType.NormalDeck; t < eDeckType.Max; t++) {
				for (int i = 0; i < MonoSingleton<DataManager>.inst.DictItemDeckData[t].Length; i++) {
					// An item whose slot type is Max shows as unchecked everywhere, without
					// looking up the deck data.
					if (itemData_.ItemSlotType == eItemSlotType.Max) {
						_arrDeckSetMark[(int)t][i][(int)eDeckSetState.Off].Show();
						_arrDeckSetMark[(int)t][i][(int)eDeckSetState.On].Hide();
					}
					else {
						cItemData itemData = MonoSingleton<DataManager>.inst.DictItemDeckData[t][i][itemData_.ItemSlotType];

						// Only the deck item in the same slot type is compared, matched by storage
						// slot id.
						if (itemData.StorageSlotId == itemData_.StorageSlotId) {
							_arrDeckSetMark[(int)t][i][(int)eDeckSetState.Off].Hide();
							_arrDeckSetMark[(int)t][i][(int)eDeckSetState.On].Show();
						}
						else {
							_arrDeckSetMark[(int)t][i][(int)eDeckSetState.Off].Show();
							_arrDeckSetMark[(int)t][i][(int)eDeckSetState.On].Hide();
						}
					}
				}
			}
		}
	}
}
