/*
 * Runs the lobby panel where one target skill is upgraded by using up other stored skills, in one
 * of five modes: reinforce, synthesis, evolution, transcend or ultimate reinforce. Awake finds the
 * scene widgets once. Init takes the mode and the target skill from its arguments, shows the
 * matching layout and filters the player's skill storage into candidate materials; Show then sorts
 * and category-filters those candidates into a recycled scroll. Reinforce collects up to six
 * materials into slot views and recomputes its gold price on every MainUpdate, while the other
 * four modes share one combine view holding a single material. Start buttons check gold and open a
 * confirmation popup; each SendPkt method sends a request whose RecvPkt callback passes a success
 * result to that popup or shows an error. Hide clears the selection and marks the panel dirty,
 * unless the lobby's current panel is shop, mail, chat or help, so the selection survives a visit
 * there.
 */
namespace DORTATIA
{
    /// <summary>
    /// Selection state lives in _targetSkillData, in _materialSkillData for the combine modes and
    /// in _listMaterialStorageIdx_Reinforce for reinforce. Most handlers read these fields rather
    /// than taking arguments, so Init must have run before any click handler.
    /// </summary>
    public class UIPanel_SkillUpgrade : UIPanel
    {
        /// <summary>
        /// Evolution cost, set when a material is picked and checked by OnClick_BtnStartEvolution.
        /// Removing the material resets only the shown text, not this value.
        /// </summary>
        private int _evolutionNeedGold;
        /// <summary>
        /// Discounted reinforce cost, recomputed by UpdateReinforcePrice after each material change
        /// and on every MainUpdate.
        /// </summary>
        private int _reinforceNeedGold;
        /// <summary>
        /// Synthesis cost, set from the target's grade when a material is picked.
        /// </summary>
        private int _synthesisNeedGold;
        /// <summary>
        /// Transcend cost, set once in InitTranscend from the target's TotalMaxLevel.
        /// </summary>
        private int _transcendNeedGold;
        /// <summary>
        /// Ultimate reinforce cost, set once in InitUltimateReinforce from the next reinforcement
        /// level.
        /// </summary>
        private int _ultimateReinforceNeedGold;
        /// <summary>
        /// Widget references from here to _txtSelectMaterial are filled in Awake by child-name
        /// lookups, or through UIManager's group init helpers for the toggle and sort-button
        /// arrays. Renaming a child in the hierarchy breaks the lookup.
        /// </summary>
        [UnityEngine.SerializeField]
        private UnityEngine.Transform _tmReinforceRoot;
        [UnityEngine.SerializeField]
        private UIEntry_SkillEntity _reinforceTargetView;
        /// <summary>
        /// Six slot views are built in Awake, matching the cap of six in
        /// OnClick_BtnSkillEntity_Reinforce. Slot i shows the i-th id in
        /// _listMaterialStorageIdx_Reinforce.
        /// </summary>
        [UnityEngine.SerializeField]
        private UIEntry_SkillSlot[] _reinforceMaterialsView;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _txtReinforceSuccessBonus;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _txtReinforceGold;
        [UnityEngine.SerializeField]
        private UnityEngine.Transform _tmCombineRoot;
        [UnityEngine.SerializeField]
        private UIEntry_SkillEntity _combineTargetView;
        [UnityEngine.SerializeField]
        private UIEntry_SkillEntity _combineMaterialView;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _txtCombineEmpty;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _txtCombineStartBtn;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _txtCombineGold;
        [UnityEngine.SerializeField]
        private UnityEngine.Transform _tmSynthesisRoot;
        /// <summary>
        /// Six star images. InitSynthesis turns on the stars from index 0 up to the target's Grade.
        /// </summary>
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Image[] _imgSynthesisGetStar;
        [UnityEngine.SerializeField]
        private UnityEngine.Transform _tmEvolutionRoot;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Image[] _imgEvolutionGetStar;
        [UnityEngine.SerializeField]
        private UnityEngine.Transform _tmTranscendRoot;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _txtTranscendCurLevel;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _txtTranscendAfterLevel;
        [UnityEngine.SerializeField]
        private UnityEngine.Transform _tmUltimateReinforceRoot;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _txtUltimateReinforceCurReinforceLevel;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _txtUltimateReinforceAfterReinforceLevel;
        /// <summary>
        /// Toggle index equals the eSkillCategory value, because UpdateCategoryTab and
        /// OnValueChanged_TglCategory cast directly between the two.
        /// </summary>
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Toggle[] _arrTglCategory;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Toggle[] _arrTglSubCategory_All;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Toggle[] _arrTglSubCategory_Active;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Toggle[] _arrTglSubCategory_Passive;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Toggle[] _arrTglSubCategory_Material;
        /// <summary>
        /// Recycled list. Its entries are bound by the callback set up in Load to positions in
        /// _listMaterialStorageData_CurCategory.
        /// </summary>
        [UnityEngine.SerializeField]
        private ReuseScroll _reuseScroll;
        /// <summary>
        /// Sort buttons indexed by eSortOrderType. UpdateSubCategoryTab shows only the one at the
        /// current order's index.
        /// </summary>
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button[] _arrBtnSort;
        /// <summary>
        /// Label above the material list, given new text by each mode's Init method.
        /// </summary>
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _txtSelectMaterial;
        /// <summary>
        /// Storage slot ids (not list positions) of the chosen reinforce materials, in pick order,
        /// at most six. The order decides which slot view shows each material and which price step
        /// UpdateReinforcePrice uses for it.
        /// </summary>
        [UnityEngine.SerializeField]
        private System.Collections.Generic.List<int> _listMaterialStorageIdx_Reinforce;
        /// <summary>
        /// The skill being upgraded, taken from Init's second argument. Every filter, price lookup
        /// and packet builder reads it.
        /// </summary>
        [UnityEngine.SerializeField]
        private cSkillData _targetSkillData;
        /// <summary>
        /// The single chosen material in the four combine modes. Null means nothing is chosen, and
        /// the start buttons then return early.
        /// </summary>
        [UnityEngine.SerializeField]
        private cSkillData _materialSkillData;
        [UnityEngine.SerializeField]
        private eSkillCategory _category;
        [UnityEngine.SerializeField]
        private eSkillSubCategory_All _subCategoryAll;
        [UnityEngine.SerializeField]
        private eSkillSubCategory_Active _subCategoryActive;
        [UnityEngine.SerializeField]
        private eSkillSubCategory_Passive _subCategoryPassive;
        [UnityEngine.SerializeField]
        private eSkillSubCategory_Material _subCategoryMaterial;
        /// <summary>
        /// Order passed to DataManager.SortSkillStorageData; Init resets it to Asc.
        /// </summary>
        [UnityEngine.SerializeField]
        private eSortOrderType _sortOrderType;
        /// <summary>
        /// Candidates for the current mode, replaced by the InitMaterialList_ method and re-sorted
        /// by UpdateSkillEntityView. Lookups of a material by storage slot id search only this
        /// list.
        /// </summary>
        [UnityEngine.SerializeField]
        private System.Collections.Generic.List<cSkillData> _listMaterialStorageData;
        /// <summary>
        /// Subset of the candidates that passes the category filter; the scroll's entry index is a
        /// position in this list.
        /// </summary>
        [UnityEngine.SerializeField]
        private System.Collections.Generic.List<cSkillData> _listMaterialStorageData_CurCategory;
        /// <summary>
        /// Static, so the lock in OnClick_BtnSkillEntity_Reinforce is shared by every instance of
        /// this panel.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// Switches to the combine layout with the evolution info block, shows the target with its
        /// button disabled, hides any shown material and rewires the shared confirm button to
        /// evolution.
        /// </summary>
        private void InitEvolution(cSkillData targetSkillData_)
        {
            _tmReinforceRoot.gameObject.SetActive(false);
            _tmCombineRoot.gameObject.SetActive(true);
            _tmSynthesisRoot.gameObject.SetActive(false);
            _tmEvolutionRoot.gameObject.SetActive(true);
            _tmTranscendRoot.gameObject.SetActive(false);
            _tmUltimateReinforceRoot.gameObject.SetActive(false);
            _combineTargetView.Setup(targetSkillData_, null);
            _combineTargetView.DisableButton();
            _combineMaterialView.Hide();
            // Star i is lit when i <= Grade, so a target of Grade 2 lights stars 0, 1 and 2 and
            // turns 3 to 5 off.
            for (int i = 0; i < _imgEvolutionGetStar.Length; i++)
            {
                if (i <= targetSkillData_.Grade)
                {
                    _imgEvolutionGetStar[i].gameObject.SetActive(true);
                }
                else
                {
                    _imgEvolutionGetStar[i].gameObject.SetActive(false);
                }
            }
            // No material is chosen yet, so the cost shows 0 until
            // OnClick_BtnSkillEntity_Evolution fills it in.
            _txtCombineGold.text = "0";
            _txtCombineEmpty.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20593);
            _txtCombineStartBtn.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20076);
            _txtSelectMaterial.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20077);
            // Button_Confirm is shared by the four combine modes. The other modes' handlers are
            // removed first so that a handler wired by an earlier Init does not also start its
            // mode on this click.
            UnityEngine.UI.Button button = _tmCombineRoot.Find("Button_Confirm").GetComponent<UnityEngine.UI.Button>();
            button.RemoveEvent(OnClick_BtnStartSynthesis);
            button.RemoveEvent(OnClick_BtnStartTranscend);
            button.RemoveEvent(OnClick_BtnStartUltimateReinforce);
            button.SetEvent(OnClick_BtnStartEvolution);
        }
        /// <summary>
        /// Replaces the candidates with evolution materials: unequipped, unlocked skills other than
        /// the target that are either a dedicated evolution material of the target's grade and
        /// weapon group, or a copy of the target's skill at the same grade that is at max level and
        /// max reinforcement.
        /// </summary>
        private void InitMaterialList_Evolution()
        {
            _listMaterialStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.FindAll(delegate (cSkillData data_)
            {
                if (data_.IsSlotState_Equip || data_.IsLock)
                {
                    return false;
                }
                // The target is skipped only when both its slot id and its skill index match.
                if (_targetSkillData.StorageSlotId == data_.StorageSlotId && _targetSkillData.SkillIndex == data_.SkillIndex)
                {
                    return false;
                }
                // The table row is looked up by this copy's own reinforcement level, so its grade
                // and material type are those of the level the copy has reached.
                SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(data_.SkillIndex, data_.ReinforcementLevel);
                bool isEvolutionMaterial = _targetSkillData.Grade == skillInfoData.Grade && skillInfoData.WeaponGroup == _targetSkillData.SkillInfoData.WeaponGroup && skillInfoData.Material_Type == Packet.DataType.eMaterialType.EvolvementMaterial;
                // A skill whose UltimateReinforce is Max counts as fully reinforced at Reinforce
                // instead of MaxReinforce. For example, with Reinforce 5 and MaxReinforce 10, a
                // max-level copy at +5 qualifies.
                int maxReinforce = skillInfoData.MaxReinforce;
                if (skillInfoData.UltimateReinforce == Packet.DataType.eReinforceType.Max)
                {
                    maxReinforce = skillInfoData.Reinforce;
                }
                if (isEvolutionMaterial || (_targetSkillData.SkillIndex == skillInfoData.Skill_Index && _targetSkillData.Grade == skillInfoData.Grade && data_.Level == skillInfoData.MaxLevel && data_.ReinforcementLevel == maxReinforce))
                {
                    return true;
                }
                return false;
            });
        }
        /// <summary>
        /// Picks a scroll entry as the evolution material. It reads and shows the price for the
        /// target's grade, then ProcessBtnSkillEntity moves the highlight and binds the material
        /// view's button to the deselect handler below.
        /// </summary>
        public void OnClick_BtnSkillEntity_Evolution(UIEntry_SkillEntity skillEntry_)
        {
            // Ignores empty entries, and a second click on the entry already chosen, so the price
            // and highlight are not applied again.
            if (skillEntry_.SkillData == null || (_materialSkillData != null && _materialSkillData.StorageSlotId == skillEntry_.SkillData.StorageSlotId))
            {
                return;
            }
            SkillEvolution_PriceData data = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_EVOLUTION_PRICE.GetData(_targetSkillData.Grade);
            _evolutionNeedGold = data.Evolution_Price;
            _txtCombineGold.text = data.Evolution_Price.ToStringMoney();
            ProcessBtnSkillEntity(skillEntry_, OnClick_BtnMaterialSkillEntity_Evolution);
        }
        /// <summary>
        /// Runs when the shown material is clicked: the cost text goes back to 0 and
        /// ProcessBtnMaterialSkillEntity clears the selection.
        /// </summary>
        public void OnClick_BtnMaterialSkillEntity_Evolution(UIEntry_SkillEntity mtrlSkillSlot_)
        {
            if (mtrlSkillSlot_.SkillData == null)
            {
                return;
            }
            _txtCombineGold.text = "0";
            ProcessBtnMaterialSkillEntity(mtrlSkillSlot_);
        }
        /// <summary>
        /// Confirm handler for evolution. It does nothing while a packet is in flight or when no
        /// material is chosen, and it opens the combine popup only if CheckMoney passes for the
        /// cached cost.
        /// </summary>
        private void OnClick_BtnStartEvolution()
        {
            if (MonoSingleton<DORTATIA.NetworkManager, DontDestroyable>.inst.IsSendingPacket)
            {
                return;
            }
            if (_materialSkillData == null)
            {
                return;
            }
            if (MonoSingleton<UIManager, DontDestroyable>.inst.CheckMoney(eMoneyType.Gold, _evolutionNeedGold, null))
            {
                // The popup receives the mode, the target and the material, in this order.
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.SkillCombine, new object[3] { eSkillConfirmPopup.Evolution, _targetSkillData, _materialSkillData });
            }
        }
        /// <summary>
        /// Wired in Awake to the help button of the evolution info block.
        /// </summary>
        private void OnClick_BtnHelpMain_Evolution()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, new object[2] { 2500, true });
        }
        /// <summary>
        /// Builds the evolution request from the account credentials, the target's slot, the given
        /// entry's material slot and the current deck, and registers RecvPkt_SkillEvolution as the
        /// reply handler.
        /// </summary>
        public void SendPkt_SkillEvolution(UIEntry_SkillEntity materialSkillEntry_)
        {
            Packet.PKTSkillEvolution pkt = new Packet.PKTSkillEvolution();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.SourceSkillStorageSlotId = _targetSkillData.StorageSlotId;
            pkt.MaterialSkillStorageSlotId = materialSkillEntry_.SkillData.StorageSlotId;
            pkt.SelectSkillDeckId = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex;
            MonoSingleton<DORTATIA.NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillEvolution);
        }
        /// <summary>
        /// On success it stores the condition popup id, lets the combine popup show the result,
        /// updates missions, reports the achievement and posts a chat link with the new skill's
        /// index. Any other code shows a one-button popup whose callback is ClosePopup.
        /// </summary>
        private void RecvPkt_SkillEvolution(Packet.Base.IPacket pkt_)
        {
            // A reply of any other packet type throws InvalidCastException at this cast.
            Packet.PKTSkillEvolutionResult result = (Packet.PKTSkillEvolutionResult)pkt_;
            switch (result.ResultCode)
            {
                case Packet.PKTSkillEvolutionResult.eResultCode.SUCCEED:
                    // Stored as received here, whereas the synthesis handlers first check it
                    // against Guid.Empty.
                    MonoSingleton<DataManager, DontDestroyable>.inst.ConditionPopupUniqueId = result.ActiveConditionPopup;
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupSkillCombine.ProcessSkillEvolution(result);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(result.MissionDataList);
                    MonoSingleton<DORTATIA.NativeManager, DontDestroyable>.inst.SuccessAchievement(DORTATIA.NativeManager.AchievementID.Skill_Evolution);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetLinkMsg(eChatSystemMsg.Skill_Evolution, eChatInfo.Skill, result.NewSkillData.SkillIndex, string.Empty);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup);
                    break;
            }
        }
        /// <summary>
        /// Called from MainUpdate, so the reinforce price follows the current selection and any
        /// discount event without needing an explicit trigger.
        /// </summary>
        private void ReinforceUpdate()
        {
            UpdateReinforcePrice();
        }
        /// <summary>
        /// Shows only the reinforce layout, binds the target view with its button disabled, hides
        /// all six material slots and sets the cost to 0.
        /// </summary>
        private void InitReinforce(cSkillData skillData_)
        {
            _tmReinforceRoot.gameObject.SetActive(true);
            _tmCombineRoot.gameObject.SetActive(false);
            _reinforceTargetView.Setup(skillData_, null);
            _reinforceTargetView.DisableButton();
            for (int i = 0; i < _reinforceMaterialsView.Length; i++)
            {
                _reinforceMaterialsView[i].Hide();
            }
            _txtReinforceGold.text = "0";
            // Shows the target's reward rate text with a leading '+ ' and a trailing '%'.
            _txtReinforceSuccessBonus.text = "+ " + skillData_.ReinforcementRewardRateText + "%";
            _txtSelectMaterial.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20050);
        }
        /// <summary>
        /// Replaces the candidates with unequipped, unlocked skills other than the target whose
        /// table row has material type Max, or has material type ReinforceMaterial together with
        /// use type Material.
        /// </summary>
        private void InitMaterialList_Reinforce()
        {
            _listMaterialStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.FindAll(delegate (cSkillData data_)
            {
                if (data_.IsSlotState_Equip || data_.IsLock)
                {
                    return false;
                }
                // As in the evolution filter, the target is excluded only when both slot id and
                // skill index match.
                if (_targetSkillData.StorageSlotId == data_.StorageSlotId && _targetSkillData.SkillIndex == data_.SkillIndex)
                {
                    return false;
                }
                SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(data_.SkillIndex, data_.ReinforcementLevel);
                Packet.DataType.eMaterialType material_Type = skillInfoData.Material_Type;
                Packet.DataType.eSkillUseType useType = skillInfoData.UseType;
                if (material_Type == Packet.DataType.eMaterialType.Max || (material_Type == Packet.DataType.eMaterialType.ReinforceMaterial && useType == Packet.DataType.eSkillUseType.Material))
                {
                    return true;
                }
                return false;
            });
        }
        /// <summary>
        /// Fills slot view i with the i-th chosen id and hides the rest. With three ids, for
        /// example, slots 0 to 2 are shown and slots 3 to 5 are hidden.
        /// </summary>
        private void UpdateReinforceMaterialSkillSlot()
        {
            for (int i = 0; i < _listMaterialStorageIdx_Reinforce.Count; i++)
            {
                int storageId_ = _listMaterialStorageIdx_Reinforce[i];
                // Resolved from _listMaterialStorageData, so an id whose skill is not among the
                // current candidates gives null.
                cSkillData skillData = FindSkillEntityData(storageId_);
                _reinforceMaterialsView[i].SkillData.Assign(skillData);
                _reinforceMaterialsView[i].Apply();
                // Each slot's rate display is computed against the current target.
                _reinforceMaterialsView[i].SetReinforceRate(_targetSkillData);
                _reinforceMaterialsView[i].Show();
            }
            for (int j = _listMaterialStorageIdx_Reinforce.Count; j < _reinforceMaterialsView.Length; j++)
            {
                _reinforceMaterialsView[j].Hide();
            }
        }
        /// <summary>
        /// Reads the rate row for grade_ and then the column for the target view's grade. The
        /// stored value is divided by 100 with integer division, so 1550 shows as 15%.
        /// </summary>
        private void UpdateReinforceBonus(int grade_)
        {
            SkillReinforce_RateData data = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_REINFORCE_RATE.GetData(grade_);
            int bonusRate = data.TargetSkill_Grade[_reinforceTargetView.SkillData.Grade - 1];
            _txtReinforceSuccessBonus.text = bonusRate / 100 + "%";
        }
        /// <summary>
        /// Adds one price per chosen material. Material i is priced at the target's level + i + 1,
        /// stepping down one level at a time, for up to ten tries, until the target grade's column
        /// gives a positive price. For example, a +3 target with two materials prices levels 4 and
        /// 5. If no positive price turns up, the last value looked up is added. The total then goes
        /// through the event discount.
        /// </summary>
        private void UpdateReinforcePrice()
        {
            int totalPrice = 0;
            for (int i = 0; i < _listMaterialStorageIdx_Reinforce.Count; i++)
            {
                int price = 0;
                int reinforceLevel = 0;
                for (int j = 0; j < 10; j++)
                {
                    // j lowers the level looked up: j = 0 gives level + i + 1, j = 1 gives level +
                    // i, and so on.
                    reinforceLevel = _reinforceTargetView.SkillData.ReinforcementLevel - j + i + 1;
                    // While ultimate reinforce is closed, the lookup never goes above level 5. A
                    // +4 target's second material, which would be level 6, is priced at level 5.
                    if (!GameConfig.OpenContents_SkillUltimateReinforce && reinforceLevel > 5)
                    {
                        reinforceLevel = 5;
                    }
                    SkillReinforce_PriceData data = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_REINFORCE_PRICE.GetData(reinforceLevel);
                    // Column Grade - 1 means a grade 1 target reads column 0.
                    price = data.TargetSkill_Grade[_reinforceTargetView.SkillData.Grade - 1];
                    if (price > 0)
                    {
                        break;
                    }
                }
                totalPrice += price;
            }
            // The discount is applied once to the sum, not to each material separately.
            _reinforceNeedGold = MonoSingleton<DataManager, DontDestroyable>.inst.GetEventDiscountCost(Packet.Define.eRealTimeEventType.CostChange_SkillReinforeDiscount, totalPrice);
            _txtReinforceGold.text = _reinforceNeedGold.ToStringMoney();
        }
        /// <summary>
        /// Toggles a scroll entry in or out of the reinforce selection, keeping the data's
        /// IsHighlight flag and the entry's highlight in step, then redraws the slots and the
        /// price.
        /// </summary>
        public void OnClick_BtnSkillEntity_Reinforce(UIEntry_SkillEntity skillEntry_)
        {
            // Locks on the static _lock, so calls from any instance run this toggle one at a time.
            lock (_lock)
            {
                if (skillEntry_.SkillData == null)
                {
                    return;
                }
                // An entry already chosen is removed by a second click.
                if (_listMaterialStorageIdx_Reinforce.IndexOf(skillEntry_.SkillData.StorageSlotId) != -1)
                {
                    _listMaterialStorageIdx_Reinforce.Remove(skillEntry_.SkillData.StorageSlotId);
                    skillEntry_.SkillData.IsHighlight = false;
                    skillEntry_.SetHighlight(false);
                }
                else
                {
                    // Six is the number of slot views built in Awake, so a seventh pick is
                    // ignored.
                    if (_listMaterialStorageIdx_Reinforce.Count >= 6)
                    {
                        return;
                    }
                    _listMaterialStorageIdx_Reinforce.Add(skillEntry_.SkillData.StorageSlotId);
                    skillEntry_.SkillData.IsHighlight = true;
                    skillEntry_.SetHighlight(true);
                }
                UpdateReinforceMaterialSkillSlot();
                UpdateReinforcePrice();
            }
        }
        /// <summary>
        /// Removes a material when its filled slot is clicked. The material must be a highlighted
        /// candidate; its id is dropped, its flag is cleared, and any entry currently laid out in
        /// the scroll with that slot id loses its highlight.
        /// </summary>
        public void OnClick_BtnMaterialSkillSlot_Reinforce(UIEntry_SkillSlot mtrlSkillSlot_)
        {
            if (mtrlSkillSlot_.SkillData == null)
            {
                return;
            }
            // A slot whose skill is not a highlighted candidate is left as it is.
            cSkillData materialData = _listMaterialStorageData.Find((cSkillData mySkill) => mySkill.StorageSlotId == mtrlSkillSlot_.SkillData.StorageSlotId && mySkill.IsHighlight);
            if (materialData == null)
            {
                return;
            }
            _listMaterialStorageIdx_Reinforce.Remove(mtrlSkillSlot_.SkillData.StorageSlotId);
            materialData.IsHighlight = false;
            for (int i = 0; i < _reuseScroll.ListEntryRectTM.Count; i++)
            {
                UIEntry_SkillEntity component = _reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_SkillEntity>();
                if (component.SkillData.StorageSlotId == mtrlSkillSlot_.SkillData.StorageSlotId)
                {
                    component.SetHighlight(false);
                }
            }
            UpdateReinforceMaterialSkillSlot();
            UpdateReinforcePrice();
        }
        /// <summary>
        /// Opens the reinforce popup after the gold check. The selection list object itself goes
        /// into the argument array, so whoever holds it sees later changes to the selection.
        /// </summary>
        private void OnClick_BtnStartReinforce()
        {
            if (_listMaterialStorageIdx_Reinforce.IsNullOrEmpty())
            {
                return;
            }
            if (MonoSingleton<UIManager, DontDestroyable>.inst.CheckMoney(eMoneyType.Gold, _reinforceNeedGold, null))
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.SkillReinforce, new object[3] { eSkillConfirmPopup.Reinforce, _targetSkillData, _listMaterialStorageIdx_Reinforce });
            }
        }
        private void OnClick_BtnHelpMain_Reinforce()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, new object[2] { 2100, true });
        }
        /// <summary>
        /// Collects the slot ids from the given slots, skipping slots with no data, with id -1 or
        /// not shown, so hidden trailing slots are left out. Three materials among six slots send
        /// three ids.
        /// </summary>
        public void SendPkt_SkillReinforce(UIEntry_SkillSlot[] arrSkillSlot_)
        {
            Packet.PKTSkillReinforce pkt = new Packet.PKTSkillReinforce();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.SourceSkillStorageSlotId = _targetSkillData.StorageSlotId;
            System.Collections.Generic.List<int> MaterialSkillStorageSlotIdList = new System.Collections.Generic.List<int>();
            for (int i = 0; i < arrSkillSlot_.Length; i++)
            {
                if (arrSkillSlot_[i].SkillData != null && arrSkillSlot_[i].SkillData.StorageSlotId != -1 && arrSkillSlot_[i].IsShow)
                {
                    MaterialSkillStorageSlotIdList.Add(arrSkillSlot_[i].SkillData.StorageSlotId);
                }
            }
            pkt.MaterialSkillStorageSlotIdList = MaterialSkillStorageSlotIdList;
            MonoSingleton<DORTATIA.NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillReinforce);
        }
        /// <summary>
        /// On success it passes the result to the reinforce popup, updates missions and reports the
        /// achievement; any other code shows the one-button error popup.
        /// </summary>
        private void RecvPkt_SkillReinforce(Packet.Base.IPacket pkt_)
        {
            Packet.PKTSkillReinforceResult result = (Packet.PKTSkillReinforceResult)pkt_;
            switch (result.ResultCode)
            {
                case Packet.PKTSkillReinforceResult.eResultCode.SUCCEED:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupSkillReinforce.ProcessSkillReinforce(result);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(result.MissionDataList);
                    MonoSingleton<DORTATIA.NativeManager, DontDestroyable>.inst.SuccessAchievement(DORTATIA.NativeManager.AchievementID.Skill_Reinforce);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup);
                    break;
            }
        }
        /// <summary>
        /// Same layout switch as InitEvolution, but with the synthesis info block, synthesis texts
        /// and the synthesis confirm handler.
        /// </summary>
        private void InitSynthesis(cSkillData targetSkillData_)
        {
            _tmReinforceRoot.gameObject.SetActive(false);
            _tmCombineRoot.gameObject.SetActive(true);
            _tmSynthesisRoot.gameObject.SetActive(true);
            _tmEvolutionRoot.gameObject.SetActive(false);
            _tmTranscendRoot.gameObject.SetActive(false);
            _tmUltimateReinforceRoot.gameObject.SetActive(false);
            _combineTargetView.Setup(targetSkillData_, null);
            _combineTargetView.DisableButton();
            _combineMaterialView.Hide();
            // Star i is lit when i <= Grade, as in InitEvolution; a Grade 0 target lights only
            // star 0.
            for (int i = 0; i < _imgSynthesisGetStar.Length; i++)
            {
                if (i <= targetSkillData_.Grade)
                {
                    _imgSynthesisGetStar[i].gameObject.SetActive(true);
                }
                else
                {
                    _imgSynthesisGetStar[i].gameObject.SetActive(false);
                }
            }
            _txtCombineGold.text = "0";
            _txtCombineEmpty.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20062);
            _txtCombineStartBtn.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20067);
            _txtSelectMaterial.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20068);
            UnityEngine.UI.Button button = _tmCombineRoot.Find("Button_Confirm").GetComponent<UnityEngine.UI.Button>();
            // Removes the other combine modes' handlers before attaching synthesis, as in
            // InitEvolution.
            button.RemoveEvent(OnClick_BtnStartEvolution);
            button.RemoveEvent(OnClick_BtnStartTranscend);
            button.RemoveEvent(OnClick_BtnStartUltimateReinforce);
            button.SetEvent(OnClick_BtnStartSynthesis);
        }
        /// <summary>
        /// Replaces the candidates with synthesis materials: unequipped, unlocked skills in a
        /// different slot with the target's grade, at the table's max level, with a nonzero
        /// UltimateReinforce, with the same use type as the target and not a Material-use skill.
        /// Unlike the other filters, this one reads data_.SkillInfoData directly instead of looking
        /// up the row by reinforcement level.
        /// </summary>
        private void InitMaterialList_Synthesis()
        {
            _listMaterialStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.FindAll(delegate (cSkillData data_)
            {
                if (!data_.IsSlotState_Equip && !data_.IsLock && _targetSkillData.StorageSlotId != data_.StorageSlotId && _targetSkillData.Grade == data_.Grade && data_.Level == data_.SkillInfoData.MaxLevel && data_.SkillInfoData.UltimateReinforce != 0 && _targetSkillData.UseType == data_.SkillInfoData.UseType && data_.SkillInfoData.UseType != Packet.DataType.eSkillUseType.Material)
                {
                    return true;
                }
                return false;
            });
        }
        /// <summary>
        /// Picks a synthesis material. The price comes from the synthesis price row for the
        /// target's grade and is cached for OnClick_BtnStartSynthesis.
        /// </summary>
        public void OnClick_BtnSkillEntity_Synthesis(UIEntry_SkillEntity skillEntry_)
        {
            // Ignores empty entries and re-clicks on the material already chosen.
            if (skillEntry_.SkillData == null || (_materialSkillData != null && _materialSkillData.StorageSlotId == skillEntry_.SkillData.StorageSlotId))
            {
                return;
            }
            SkillSynthetic_PriceData data = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_SYNTHETIC_PRICE.GetData(_targetSkillData.Grade);
            _synthesisNeedGold = data.Synthetic_Price;
            _txtCombineGold.text = data.Synthetic_Price.ToStringMoney();
            ProcessBtnSkillEntity(skillEntry_, OnClick_BtnMaterialSkillEntity_Synthesis);
        }
        /// <summary>
        /// Clears the synthesis material and shows a cost of 0; _synthesisNeedGold keeps its last
        /// value.
        /// </summary>
        public void OnClick_BtnMaterialSkillEntity_Synthesis(UIEntry_SkillEntity mtrlSkillSlot_)
        {
            if (mtrlSkillSlot_.SkillData == null)
            {
                return;
            }
            _txtCombineGold.text = "0";
            ProcessBtnMaterialSkillEntity(mtrlSkillSlot_);
        }
        /// <summary>
        /// Confirm handler for synthesis, with the same in-flight, no-material and gold checks as
        /// evolution.
        /// </summary>
        private void OnClick_BtnStartSynthesis()
        {
            if (MonoSingleton<DORTATIA.NetworkManager, DontDestroyable>.inst.IsSendingPacket)
            {
                return;
            }
            if (_materialSkillData == null)
            {
                return;
            }
            if (MonoSingleton<UIManager, DontDestroyable>.inst.CheckMoney(eMoneyType.Gold, _synthesisNeedGold, null))
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.SkillCombine, new object[3] { eSkillConfirmPopup.Synthesis, _targetSkillData, _materialSkillData });
            }
        }
        /// <summary>
        /// Wired in Awake to the help button of the synthesis info block.
        /// </summary>
        private void Onclick_BtnHelpMain_Synthesis()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, new object[2] { 2300, true });
        }
        /// <summary>
        /// Like the evolution request, but it also sends CharacterSN.
        /// </summary>
        public void SendPkt_SkillSynthesis(UIEntry_SkillEntity materialSkill_)
        {
            Packet.PKTSkillSynthesis pkt = new Packet.PKTSkillSynthesis();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
            pkt.SourceSkillStorageSlotId = _targetSkillData.StorageSlotId;
            pkt.MaterialSkillStorageSlotId = materialSkill_.SkillData.StorageSlotId;
            pkt.SelectSkillDeckId = MonoSingleton<DataManager, DontDestroyable>.inst.CurDeckIndex;
            MonoSingleton<DORTATIA.NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillSynthesis);
        }
        /// <summary>
        /// Handles the reply like the evolution reply, except that the condition popup id is stored
        /// only when it is not Guid.Empty.
        /// </summary>
        private void RecvPkt_SkillSynthesis(Packet.Base.IPacket pkt_)
        {
            Packet.PKTSkillSynthesisResult result = (Packet.PKTSkillSynthesisResult)pkt_;
            switch (result.ResultCode)
            {
                case Packet.PKTSkillSynthesisResult.eResultCode.SUCCEED:
                    if (result.ActiveConditionPopup != System.Guid.Empty)
                    {
                        MonoSingleton<DataManager, DontDestroyable>.inst.ConditionPopupUniqueId = result.ActiveConditionPopup;
                    }
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupSkillCombine.ProcessSkillSynthesis(result);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(result.MissionDataList);
                    MonoSingleton<DORTATIA.NativeManager, DontDestroyable>.inst.SuccessAchievement(DORTATIA.NativeManager.AchievementID.Skill_Synthesis);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetLinkMsg(eChatSystemMsg.Skill_Synthesis, eChatInfo.Skill, result.NewSkillData.SkillIndex, string.Empty);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup);
                    break;
            }
        }
        /// <summary>
        /// Re-synthesis sends only the source skill's slot id, with no material and no deck.
        /// </summary>
        public void SendPkt_SkillReSynthesis(cSkillData curSkillData_)
        {
            Packet.PKTSkillReSynthesis pkt = new Packet.PKTSkillReSynthesis();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.SourceSkillStorageSlotId = curSkillData_.StorageSlotId;
            MonoSingleton<DORTATIA.NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillReSynthesis);
        }
        /// <summary>
        /// On success it follows the synthesis reply path, including the same achievement and chat
        /// link, but the combine popup handles it through ProcessSkillReSynthesis.
        /// </summary>
        private void RecvPkt_SkillReSynthesis(Packet.Base.IPacket pkt_)
        {
            Packet.PKTSkillReSynthesisResult result = (Packet.PKTSkillReSynthesisResult)pkt_;
            switch (result.ResultCode)
            {
                case Packet.PKTSkillReSynthesisResult.eResultCode.SUCCEED:
                    if (result.ActiveConditionPopup != System.Guid.Empty)
                    {
                        MonoSingleton<DataManager, DontDestroyable>.inst.ConditionPopupUniqueId = result.ActiveConditionPopup;
                    }
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupSkillCombine.ProcessSkillReSynthesis(result);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(result.MissionDataList);
                    MonoSingleton<DORTATIA.NativeManager, DontDestroyable>.inst.SuccessAchievement(DORTATIA.NativeManager.AchievementID.Skill_Synthesis);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetLinkMsg(eChatSystemMsg.Skill_Synthesis, eChatInfo.Skill, result.NewSkillData.SkillIndex, string.Empty);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup);
                    break;
            }
        }
        /// <summary>
        /// Sets up the transcend layout. The cost and the before and after max levels depend only
        /// on the target's TotalMaxLevel, so they are set here rather than when a material is
        /// picked. The price row keyed by the current total max level supplies both Change_MaxLv
        /// and Price.
        /// </summary>
        private void InitTranscend(cSkillData targetSkillData_)
        {
            _tmReinforceRoot.gameObject.SetActive(false);
            _tmCombineRoot.gameObject.SetActive(true);
            _tmSynthesisRoot.gameObject.SetActive(false);
            _tmEvolutionRoot.gameObject.SetActive(false);
            _tmTranscendRoot.gameObject.SetActive(true);
            _tmUltimateReinforceRoot.gameObject.SetActive(false);
            _combineTargetView.Setup(targetSkillData_, null);
            _combineTargetView.DisableButton();
            _combineMaterialView.Hide();
            int totalMaxLevel = targetSkillData_.TotalMaxLevel;
            _txtTranscendCurLevel.text = totalMaxLevel.ToString();
            SkillTranscend_PriceData data = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_TRANSCEND_PRICE.GetData(totalMaxLevel);
            _txtTranscendAfterLevel.text = data.Change_MaxLv.ToString();
            _transcendNeedGold = data.Price;
            _txtCombineGold.text = data.Price.ToStringMoney();
            _txtCombineEmpty.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20596);
            _txtCombineStartBtn.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20083);
            _txtSelectMaterial.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20084);
            // Removes the other combine modes' handlers before attaching transcend.
            UnityEngine.UI.Button button = _tmCombineRoot.Find("Button_Confirm").GetComponent<UnityEngine.UI.Button>();
            button.RemoveEvent(OnClick_BtnStartSynthesis);
            button.RemoveEvent(OnClick_BtnStartEvolution);
            button.RemoveEvent(OnClick_BtnStartUltimateReinforce);
            button.SetEvent(OnClick_BtnStartTranscend);
        }
        /// <summary>
        /// Replaces the candidates with other unequipped, unlocked copies of the target's skill
        /// index whose table row at their own reinforcement level has the target's grade.
        /// </summary>
        private void InitMaterialList_Transcend()
        {
            _listMaterialStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.FindAll(delegate (cSkillData data_)
            {
                if (data_.IsSlotState_Equip || data_.IsLock)
                {
                    return false;
                }
                // Here the target is excluded by slot id alone.
                if (_targetSkillData.StorageSlotId == data_.StorageSlotId)
                {
                    return false;
                }
                SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(data_.SkillIndex, data_.ReinforcementLevel);
                if (_targetSkillData.SkillIndex == data_.SkillIndex && _targetSkillData.Grade == skillInfoData.Grade)
                {
                    return true;
                }
                return false;
            });
        }
        /// <summary>
        /// The price is left untouched here because InitTranscend already set it.
        /// </summary>
        public void OnClick_BtnSkillEntity_Transcend(UIEntry_SkillEntity skillEntry_)
        {
            if (skillEntry_.SkillData == null || (_materialSkillData != null && _materialSkillData.StorageSlotId == skillEntry_.SkillData.StorageSlotId))
            {
                return;
            }
            ProcessBtnSkillEntity(skillEntry_, OnClick_BtnMaterialSkillEntity_Transcend);
        }
        /// <summary>
        /// Clears the transcend material. The cost text stays, because it does not depend on the
        /// material.
        /// </summary>
        public void OnClick_BtnMaterialSkillEntity_Transcend(UIEntry_SkillEntity mtrlSkillSlot_)
        {
            if (mtrlSkillSlot_.SkillData == null)
            {
                return;
            }
            ProcessBtnMaterialSkillEntity(mtrlSkillSlot_);
        }
        /// <summary>
        /// Confirm handler for transcend, with the same guards as the other combine modes.
        /// </summary>
        private void OnClick_BtnStartTranscend()
        {
            if (MonoSingleton<DORTATIA.NetworkManager, DontDestroyable>.inst.IsSendingPacket)
            {
                return;
            }
            if (_materialSkillData == null)
            {
                return;
            }
            if (MonoSingleton<UIManager, DontDestroyable>.inst.CheckMoney(eMoneyType.Gold, _transcendNeedGold, null))
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.SkillCombine, new object[3] { eSkillConfirmPopup.Transcend, _targetSkillData, _materialSkillData });
            }
        }
        /// <summary>
        /// Wired in Awake to the help button of the transcend info block.
        /// </summary>
        private void OnClick_BtnHelpMain_Transcend()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, new object[2] { 2600, true });
        }
        /// <summary>
        /// Sends the character's current grade along with the slots; the reply carries a grade
        /// back.
        /// </summary>
        public void SendPkt_SkillTranscend(UIEntry_SkillEntity materialSkill_)
        {
            Packet.PKTSkillTranscend pkt = new Packet.PKTSkillTranscend();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
            pkt.SourceSkillStorageSlotId = _targetSkillData.StorageSlotId;
            pkt.MaterialSkillStorageSlotId = materialSkill_.SkillData.StorageSlotId;
            pkt.CharacterGrade = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade;
            MonoSingleton<DORTATIA.NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillTranscend);
        }
        /// <summary>
        /// On success it also stores the returned character grade and sends a chat member
        /// information change, after the popup, mission and achievement steps.
        /// </summary>
        private void RecvPkt_SkillTranscend(Packet.Base.IPacket pkt_)
        {
            Packet.PKTSkillTranscendResult result = (Packet.PKTSkillTranscendResult)pkt_;
            switch (result.ResultCode)
            {
                case Packet.PKTSkillTranscendResult.eResultCode.SUCCEED:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupSkillCombine.ProcessSkillTranscend(result);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(result.MissionDataList);
                    MonoSingleton<DORTATIA.NativeManager, DontDestroyable>.inst.SuccessAchievement(DORTATIA.NativeManager.AchievementID.Skill_Transcendence);
                    MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade = result.CharacterGrade;
                    MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup);
                    break;
            }
        }
        /// <summary>
        /// Sets up the ultimate reinforce layout with the current and next levels, for example +5
        /// and +6. The cost comes from the reinforce price row for the next level, at the target
        /// grade's column.
        /// </summary>
        private void InitUltimateReinforce(cSkillData targetSkillData_)
        {
            _tmReinforceRoot.gameObject.SetActive(false);
            _tmCombineRoot.gameObject.SetActive(true);
            _tmSynthesisRoot.gameObject.SetActive(false);
            _tmEvolutionRoot.gameObject.SetActive(false);
            _tmTranscendRoot.gameObject.SetActive(false);
            _tmUltimateReinforceRoot.gameObject.SetActive(true);
            _combineTargetView.Setup(targetSkillData_, null);
            _combineTargetView.DisableButton();
            _combineMaterialView.Hide();
            _txtUltimateReinforceCurReinforceLevel.text = "+" + targetSkillData_.ReinforcementLevel.ToString();
            _txtUltimateReinforceAfterReinforceLevel.text = "+" + (targetSkillData_.ReinforcementLevel + 1).ToString();
            // A +5 target of grade 3 reads row 6, column 2.
            SkillReinforce_PriceData data = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_REINFORCE_PRICE.GetData(targetSkillData_.ReinforcementLevel + 1);
            _ultimateReinforceNeedGold = data.TargetSkill_Grade[targetSkillData_.Grade - 1];
            _txtCombineGold.text = data.TargetSkill_Grade[targetSkillData_.Grade - 1].ToStringMoney();
            _txtCombineEmpty.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20597);
            _txtCombineStartBtn.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20092);
            _txtSelectMaterial.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20089);
            // Removes the other combine modes' handlers before attaching ultimate reinforce.
            UnityEngine.UI.Button button = _tmCombineRoot.Find("Button_Confirm").GetComponent<UnityEngine.UI.Button>();
            button.RemoveEvent(OnClick_BtnStartSynthesis);
            button.RemoveEvent(OnClick_BtnStartEvolution);
            button.RemoveEvent(OnClick_BtnStartTranscend);
            button.SetEvent(OnClick_BtnStartUltimateReinforce);
        }
        /// <summary>
        /// Replaces the candidates with unequipped, unlocked skills whose table row has the
        /// target's skill index and grade.
        /// </summary>
        private void InitMaterialList_UltimateReinforce()
        {
            _listMaterialStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.FindAll(delegate (cSkillData data_)
            {
                if (data_.IsSlotState_Equip || data_.IsLock)
                {
                    return false;
                }
                // The target is excluded only when both slot id and skill index match.
                if (_targetSkillData.StorageSlotId == data_.StorageSlotId && _targetSkillData.SkillIndex == data_.SkillIndex)
                {
                    return false;
                }
                SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(data_.SkillIndex, data_.ReinforcementLevel);
                // Compares the table row's Skill_Index, not data_.SkillIndex.
                if (_targetSkillData.SkillIndex == skillInfoData.Skill_Index && _targetSkillData.Grade == skillInfoData.Grade)
                {
                    return true;
                }
                return false;
            });
        }
        /// <summary>
        /// Picks an ultimate reinforce material; the price was already fixed in
        /// InitUltimateReinforce.
        /// </summary>
        public void OnClick_BtnSkillEntity_UltimateReinforce(UIEntry_SkillEntity skillEntry_)
        {
            if (skillEntry_.SkillData == null || (_materialSkillData != null && _materialSkillData.StorageSlotId == skillEntry_.SkillData.StorageSlotId))
            {
                return;
            }
            ProcessBtnSkillEntity(skillEntry_, OnClick_BtnMaterialSkillEntity_UltimateReinforce);
        }
        /// <summary>
        /// Clears the ultimate reinforce material; the cost text is left as InitUltimateReinforce
        /// set it.
        /// </summary>
        public void OnClick_BtnMaterialSkillEntity_UltimateReinforce(UIEntry_SkillEntity mtrlSkillSlot_)
        {
            if (mtrlSkillSlot_.SkillData == null)
            {
                return;
            }
            ProcessBtnMaterialSkillEntity(mtrlSkillSlot_);
        }
        /// <summary>
        /// Confirm handler for ultimate reinforce, with the same guards as the other combine modes.
        /// </summary>
        private void OnClick_BtnStartUltimateReinforce()
        {
            if (MonoSingleton<DORTATIA.NetworkManager, DontDestroyable>.inst.IsSendingPacket)
            {
                return;
            }
            if (_materialSkillData == null)
            {
                return;
            }
            if (MonoSingleton<UIManager, DontDestroyable>.inst.CheckMoney(eMoneyType.Gold, _ultimateReinforceNeedGold, null))
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.SkillCombine, new object[3] { eSkillConfirmPopup.UltimateReinforce, _targetSkillData, _materialSkillData });
            }
        }
        /// <summary>
        /// Wired in Awake to the help button of the ultimate reinforce info block.
        /// </summary>
        private void OnClick_BtnHelpMain_UltimateReinforce()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, new object[2] { 2700, true });
        }
        /// <summary>
        /// Sends only the credentials, the target slot and the material slot, with no deck or
        /// character fields.
        /// </summary>
        public void SendPkt_SkillUltimateReinforce(UIEntry_SkillEntity materialSkill_)
        {
            Packet.PKTSkillUltimateReinforce pkt = new Packet.PKTSkillUltimateReinforce();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.SourceSkillStorageSlotId = _targetSkillData.StorageSlotId;
            pkt.MaterialSkillStorageSlotId = materialSkill_.SkillData.StorageSlotId;
            MonoSingleton<DORTATIA.NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_SkillUltimateReinforce);
        }
        /// <summary>
        /// On success, mission data is updated before the combine popup processes the result, the
        /// reverse of the order in the other reply handlers.
        /// </summary>
        private void RecvPkt_SkillUltimateReinforce(Packet.Base.IPacket pkt_)
        {
            Packet.PKTSkillUltimateReinforceResult result = (Packet.PKTSkillUltimateReinforceResult)pkt_;
            switch (result.ResultCode)
            {
                case Packet.PKTSkillUltimateReinforceResult.eResultCode.SUCCEED:
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(result.MissionDataList);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupSkillCombine.ProcessSkillUltimateReinforce(result);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode, null, null, MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup);
                    break;
            }
        }
        /// <summary>
        /// Finds every widget by child path, wires the info and sort buttons, hides both upgrade
        /// layouts until Init picks one, and marks the panel dirty so the first Show builds the
        /// list.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // Reused below as the root of the material list subtree.
            UnityEngine.Transform parent = null;
            _tmReinforceRoot = _transform.Find("Panel_SkillReinforce");
            _reinforceTargetView = _tmReinforceRoot.Find("Item_TargetSkill").GetComponent<UIEntry_SkillEntity>();
            _reinforceMaterialsView = new UIEntry_SkillSlot[6];
            for (int i = 0; i < _reinforceMaterialsView.Length; i++)
            {
                // Slot views are found as Item_SourceSkill_01 to Item_SourceSkill_06, with the
                // index formatted as two digits.
                _reinforceMaterialsView[i] = _tmReinforceRoot.Find("Item_SourceSkill_" + (i + 1).ToString("00")).GetComponent<UIEntry_SkillSlot>();
            }
            _tmReinforceRoot.Find("Panel_ReinforceInformation/Text_SuccessRate").GetComponent<UnityEngine.UI.Text>().text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20049);
            _txtReinforceSuccessBonus = _tmReinforceRoot.Find("Panel_ReinforceInformation/Text_SuccessRateValue").GetComponent<UnityEngine.UI.Text>();
            _txtReinforceSuccessBonus.text = "+ 0%";
            // The reinforce start button is wired once here, whereas the shared combine confirm
            // button is rewired by each combine Init method.
            _tmReinforceRoot.Find("Button_StartReinforce").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClick_BtnStartReinforce);
            _txtReinforceGold = _tmReinforceRoot.Find("Button_StartReinforce/Text_GoldValue").GetComponent<UnityEngine.UI.Text>();
            _txtReinforceGold.text = "0";
            _tmReinforceRoot.Find<UnityEngine.UI.Button>("Panel_ReinforceInformation/Button_PopupInfo").AddEvent(OnClick_BtnHelpMain_Reinforce);
            _tmReinforceRoot.gameObject.SetActive(false);
            _tmCombineRoot = _transform.Find("Panel_SkillCombine");
            _combineTargetView = _tmCombineRoot.Find("Item_SkillTarget").GetComponent<UIEntry_SkillEntity>();
            _combineMaterialView = _tmCombineRoot.Find("Item_SkillMaterial").GetComponent<UIEntry_SkillEntity>();
            _txtCombineEmpty = _tmCombineRoot.Find("Item_SkillMaterialEmpty/Text_Empty").GetComponent<UnityEngine.UI.Text>();
            _txtCombineStartBtn = _tmCombineRoot.Find("Button_Confirm/Text_Gold").GetComponent<UnityEngine.UI.Text>();
            _txtCombineGold = _tmCombineRoot.Find("Button_Confirm/Text_GoldValue").GetComponent<UnityEngine.UI.Text>();
            _tmSynthesisRoot = _tmCombineRoot.Find("Panel_SynthesisInformation");
            _imgSynthesisGetStar = new UnityEngine.UI.Image[6];
            for (int j = 0; j < _imgSynthesisGetStar.Length; j++)
            {
                _imgSynthesisGetStar[j] = _tmSynthesisRoot.Find("Image_Star_" + (j + 1).ToString("00")).GetComponent<UnityEngine.UI.Image>();
            }
            _tmSynthesisRoot.Find<UnityEngine.UI.Button>("Button_PopupInfo").AddEvent(Onclick_BtnHelpMain_Synthesis);
            _tmEvolutionRoot = _tmCombineRoot.Find("Panel_EvolutionInformation");
            _imgEvolutionGetStar = new UnityEngine.UI.Image[6];
            for (int k = 0; k < _imgEvolutionGetStar.Length; k++)
            {
                _imgEvolutionGetStar[k] = _tmEvolutionRoot.Find("Image_Star_" + (k + 1).ToString("00")).GetComponent<UnityEngine.UI.Image>();
            }
            _tmEvolutionRoot.Find<UnityEngine.UI.Button>("Button_PopupInfo").AddEvent(OnClick_BtnHelpMain_Evolution);
            _tmTranscendRoot = _tmCombineRoot.Find("Panel_TranscendInformation");
            _txtTranscendCurLevel = _tmTranscendRoot.Find("Text_Before").GetComponent<UnityEngine.UI.Text>();
            _txtTranscendAfterLevel = _tmTranscendRoot.Find("Text_After").GetComponent<UnityEngine.UI.Text>();
            _tmTranscendRoot.Find<UnityEngine.UI.Button>("Button_PopupInfo").AddEvent(OnClick_BtnHelpMain_Transcend);
            _tmUltimateReinforceRoot = _tmCombineRoot.Find("Panel_UltimateReinforceInformation");
            _txtUltimateReinforceCurReinforceLevel = _tmUltimateReinforceRoot.Find("Text_Before").GetComponent<UnityEngine.UI.Text>();
            _txtUltimateReinforceAfterReinforceLevel = _tmUltimateReinforceRoot.Find("Text_After").GetComponent<UnityEngine.UI.Text>();
            _tmUltimateReinforceRoot.Find<UnityEngine.UI.Button>("Button_PopupInfo").AddEvent(OnClick_BtnHelpMain_UltimateReinforce);
            // Both the reinforce and combine layouts start hidden; InitReinforce or a combine Init
            // turns on the one in use.
            _tmCombineRoot.gameObject.SetActive(false);
            parent = _transform.Find("Panel_SkillMaterialList");
            UnityEngine.Transform tmCategory = parent.Find("ToggleGroup_Category");
            MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglCategory, tmCategory, OnValueChanged_TglCategory, false);
            UnityEngine.Transform tmSubCategoryAll = parent.Find("ToggleGroup_SubCategory_All");
            MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_All, tmSubCategoryAll, OnValueChanged_TglSubCategory_All, true);
            UnityEngine.Transform tmSubCategoryActive = parent.Find("ToggleGroup_SubCategory_Active");
            MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Active, tmSubCategoryActive, OnValueChanged_TglSubCategory_Active, true);
            UnityEngine.Transform tmSubCategoryPassive = parent.Find("ToggleGroup_SubCategory_Passive");
            MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Passive, tmSubCategoryPassive, OnValueChanged_TglSubCategory_Passive, true);
            UnityEngine.Transform tmSubCategoryMaterial = parent.Find("ToggleGroup_SubCategory_Material");
            MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglSubCategory_Material, tmSubCategoryMaterial, OnValueChanged_TglSubCategory_Material, true);
            _reuseScroll = parent.Find<ReuseScroll>("Mask_MySkillList");
            _txtSelectMaterial = parent.Find("Text_Label").GetComponent<UnityEngine.UI.Text>();
            UnityEngine.Transform tmSortButton = parent.Find("Group_SortButton");
            MonoSingleton<UIManager, DontDestroyable>.inst.InitButtonGroup(ref _arrBtnSort, tmSortButton, null, true);
            // Each pass captures its own saveEnum, so each sort button's closure keeps the order
            // chosen for it: index 0 gets Asc and any other index gets Desc.
            for (eSortOrderType i = eSortOrderType.Desc; (int)i < 2; i++)
            {
                eSortOrderType saveEnum = ((i != 0) ? eSortOrderType.Desc : eSortOrderType.Asc);
                _arrBtnSort[(int)i].AddEvent(delegate
                {
                    OnClick_BtnSortOrderType(saveEnum);
                });
            }
            parent.gameObject.SetActive(true);
            // Capacity 6 matches the slot limit.
            _listMaterialStorageIdx_Reinforce = new System.Collections.Generic.List<int>(6);
            _targetSkillData = null;
            _materialSkillData = null;
            // Capacity is the storage size at Awake time; each Init later clears this list and
            // then replaces it with a filtered one.
            _listMaterialStorageData = new System.Collections.Generic.List<cSkillData>(MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.Count);
            // Marked dirty so the first Show sorts, filters and fills the scroll.
            base.SetDirty();
        }
        /// <summary>
        /// Waits one frame, loads the entry prefab asynchronously, then sets up the scroll so the
        /// recycled entry at index n shows _listMaterialStorageData_CurCategory[n]. That list must
        /// be built by UpdateSkillEntityView before Apply asks for entries.
        /// </summary>
        public override System.Collections.IEnumerator Load(params object[] args_)
        {
            yield return null;
            UIEntry_SkillEntity prfb = null;
            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync((UIEntry_SkillEntity asset_) => prfb = asset_));
            _reuseScroll.Setup(prfb.gameObject, 0, null, delegate (UnityEngine.RectTransform rtmEntry_, int entryIndex_)
            {
                UIEntry_SkillEntity component = rtmEntry_.GetComponent<UIEntry_SkillEntity>();
                cSkillData data_ = _listMaterialStorageData_CurCategory[entryIndex_];
                component.Setup(data_);
                return true;
            });
            // The scroll content gets a canvas of its own, which Show and Hide then show and hide.
            _reuseScroll.Content.gameObject.AttachCanvas(false);
        }
        /// <summary>
        /// Expects args_[0] to be an eSkillTaskState and args_[1] the target cSkillData. It resets
        /// every filter to All and the order to Asc, then lets the chosen mode set its layout and
        /// candidate list. A state outside the five cases leaves the list empty and the layout as
        /// it was.
        /// </summary>
        public override void Init(params object[] args_)
        {
            base.Init(args_);
            _gameObject.Show();
            eSkillTaskState taskState = (eSkillTaskState)args_[0];
            _targetSkillData = (cSkillData)args_[1];
            _category = eSkillCategory.All;
            _subCategoryAll = eSkillSubCategory_All.All;
            _subCategoryActive = eSkillSubCategory_Active.All;
            _subCategoryPassive = eSkillSubCategory_Passive.All;
            _subCategoryMaterial = eSkillSubCategory_Material.All;
            _sortOrderType = eSortOrderType.Asc;
            _listMaterialStorageData.Clear();
            switch (taskState)
            {
                case eSkillTaskState.Reinforce:
                    InitReinforce(_targetSkillData);
                    InitMaterialList_Reinforce();
                    break;
                case eSkillTaskState.Synthesis:
                    InitSynthesis(_targetSkillData);
                    InitMaterialList_Synthesis();
                    break;
                case eSkillTaskState.Evolution:
                    InitEvolution(_targetSkillData);
                    InitMaterialList_Evolution();
                    break;
                case eSkillTaskState.Transcend:
                    InitTranscend(_targetSkillData);
                    InitMaterialList_Transcend();
                    break;
                case eSkillTaskState.UltimateReinforce:
                    InitUltimateReinforce(_targetSkillData);
                    InitMaterialList_UltimateReinforce();
                    break;
            }
        }
        /// <summary>
        /// Rebuilds only when dirty: it hides the skill main panel, sorts and filters the
        /// candidates into the scroll, and syncs the tabs before clearing the flag. The content
        /// canvas is shown in either case.
        /// </summary>
        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
            if (IsDirty)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.Hide();
                UpdateSkillEntityView();
                UpdateCategoryTab();
                UpdateSubCategoryTab();
                IsDirty = false;
            }
            _reuseScroll.Content.gameObject.ShowCanvas();
        }
        /// <summary>
        /// When the lobby's current panel is shop, mail, chat or help, the selection and candidates
        /// are kept and IsDirty is cleared, so the next Show skips the rebuild. Otherwise the
        /// selection is undone according to PanelSkillMain's task state, the panel is marked dirty,
        /// and that task state is set to None.
        /// </summary>
        public override void Hide()
        {
            if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == DORTATIA.eUIPanelType.ShopMain || MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == DORTATIA.eUIPanelType.MailMain || MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == DORTATIA.eUIPanelType.ChatMain || MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == DORTATIA.eUIPanelType.HelpMain)
            {
                IsDirty = false;
            }
            else
            {
                switch (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState)
                {
                    case eSkillTaskState.Reinforce:
                        // Clears the highlight flag of every chosen material still found among the
                        // candidates, then drops all the ids.
                        for (int i = 0; i < _listMaterialStorageIdx_Reinforce.Count; i++)
                        {
                            cSkillData materialData = FindSkillEntityData(_listMaterialStorageIdx_Reinforce[i]);
                            if (materialData != null)
                            {
                                materialData.IsHighlight = false;
                            }
                        }
                        _listMaterialStorageIdx_Reinforce.Clear();
                        break;
                    default:
                        // Every non-reinforce state takes this branch and clears the single
                        // combine material.
                        _combineMaterialView.Hide();
                        _combineMaterialView.SetHighlight(false);
                        if (_materialSkillData != null)
                        {
                            _materialSkillData.IsHighlight = false;
                        }
                        _materialSkillData = null;
                        break;
                }
                SetDirty();
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState = eSkillTaskState.None;
            }
            _reuseScroll.Content.gameObject.HideCanvas();
            base.Hide();
        }
        /// <summary>
        /// Title text chosen by PanelSkillMain's task state; None or any other state gives an empty
        /// string.
        /// </summary>
        public override string GetPanelName()
        {
            string result = string.Empty;
            switch (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState)
            {
                case eSkillTaskState.Reinforce:
                    result = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20048);
                    break;
                case eSkillTaskState.Synthesis:
                    result = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20063);
                    break;
                case eSkillTaskState.Evolution:
                    result = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20073);
                    break;
                case eSkillTaskState.Transcend:
                    result = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20079);
                    break;
                case eSkillTaskState.UltimateReinforce:
                    result = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20088);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Returns the first candidate with the given storage slot id, or null. Only the current
        /// mode's candidates are searched.
        /// </summary>
        public cSkillData FindSkillEntityData(int storageId_)
        {
            return _listMaterialStorageData.Find((cSkillData mySkill) => mySkill.StorageSlotId == storageId_);
        }
        /// <summary>
        /// Sorts the candidates, keeps those passing the active category and sub-category, and
        /// gives the scroll the new count so it rebinds its entries.
        /// </summary>
        private void UpdateSkillEntityView()
        {
            _listMaterialStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.SortSkillStorageData(_sortOrderType, _listMaterialStorageData);
            _listMaterialStorageData_CurCategory = _listMaterialStorageData.FindAll((cSkillData data_) => CheckSkillCategory(data_));
            _reuseScroll.Apply(_listMaterialStorageData_CurCategory.Count);
        }
        /// <summary>
        /// Runs the reinforce price update on every MainUpdate, whatever the mode.
        /// </summary>
        public override void MainUpdate()
        {
            base.MainUpdate();
            ReinforceUpdate();
        }
        /// <summary>
        /// The category decides which sub-category value is tested; a category outside the four
        /// cases rejects every skill.
        /// </summary>
        private bool CheckSkillCategory(cSkillData data_)
        {
            switch (_category)
            {
                case eSkillCategory.Active:
                    return data_.CheckSubCategory(_subCategoryActive);
                case eSkillCategory.Passive:
                    return data_.CheckSubCategory(_subCategoryPassive);
                case eSkillCategory.Material:
                    return data_.CheckSubCategory(_subCategoryMaterial);
                case eSkillCategory.All:
                    return data_.CheckSubCategory(_subCategoryAll);
                default:
                    return false;
            }
        }
        /// <summary>
        /// Relies on toggle order matching eSkillCategory values.
        /// </summary>
        private void UpdateCategoryTab()
        {
            _arrTglCategory[(int)_category].TurnOn();
        }
        /// <summary>
        /// Turns on the toggle for the current sub-category in the active category's group, then
        /// hides all sort buttons and shows only the one at the current order's index.
        /// </summary>
        private void UpdateSubCategoryTab()
        {
            switch (_category)
            {
                case eSkillCategory.Active:
                    _arrTglSubCategory_Active[(int)_subCategoryActive].TurnOn();
                    break;
                case eSkillCategory.Passive:
                    _arrTglSubCategory_Passive[(int)_subCategoryPassive].TurnOn();
                    break;
                case eSkillCategory.Material:
                    _arrTglSubCategory_Material[(int)_subCategoryMaterial].TurnOn();
                    break;
                case eSkillCategory.All:
                    _arrTglSubCategory_All[(int)_subCategoryAll].TurnOn();
                    break;
            }
            UnityEngine.UI.Button[] arrBtnSort = _arrBtnSort;
            foreach (UnityEngine.UI.Button button in arrBtnSort)
            {
                button.gameObject.Hide();
            }
            _arrBtnSort[(int)_sortOrderType].gameObject.Show();
        }
        /// <summary>
        /// Makes the given entry the single combine material. It highlights the entry, shows it in
        /// the material view, and binds the view's button to play the entry's click sound and run
        /// action_, the mode's deselect handler. It then clears the previous material's flag and
        /// the highlight of any laid-out entry showing it, and finally records the new material.
        /// The previous material must be read before the last line replaces it.
        /// </summary>
        private void ProcessBtnSkillEntity(UIEntry_SkillEntity skillEntry_, System.Action<UIEntry_SkillEntity> action_)
        {
            skillEntry_.SetHighlight(true);
            skillEntry_.SkillData.IsHighlight = true;
            _combineMaterialView.Show();
            _combineMaterialView.Setup(skillEntry_.SkillData);
            _combineMaterialView.SetButtonEvent(delegate
            {
                skillEntry_.BtnSkill.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
                action_(skillEntry_);
            });
            // The copy shown in the material view itself is unhighlighted.
            _combineMaterialView.SetHighlight(false);
            if (_materialSkillData != null)
            {
                _materialSkillData.IsHighlight = false;
                // Only entries currently in ListEntryRectTM are checked; the data flag was cleared
                // just above.
                for (int i = 0; i < _reuseScroll.ListEntryRectTM.Count; i++)
                {
                    UIEntry_SkillEntity component = _reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_SkillEntity>();
                    if (component.SkillData.StorageSlotId == _materialSkillData.StorageSlotId)
                    {
                        component.SetHighlight(false);
                    }
                }
            }
            _materialSkillData = skillEntry_.SkillData;
        }
        /// <summary>
        /// Undoes a combine selection. It hides the material view, clears the clicked entry's
        /// highlight and flag, then those of _materialSkillData and any laid-out entry showing it,
        /// and leaves no material chosen.
        /// </summary>
        private void ProcessBtnMaterialSkillEntity(UIEntry_SkillEntity mtrlSkillSlot_)
        {
            _combineMaterialView.Hide();
            mtrlSkillSlot_.SetHighlight(false);
            mtrlSkillSlot_.SkillData.IsHighlight = false;
            if (_materialSkillData != null)
            {
                _materialSkillData.IsHighlight = false;
                for (int i = 0; i < _reuseScroll.ListEntryRectTM.Count; i++)
                {
                    UIEntry_SkillEntity component = _reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_SkillEntity>();
                    if (component.SkillData.StorageSlotId == _materialSkillData.StorageSlotId)
                    {
                        component.SetHighlight(false);
                    }
                }
            }
            _materialSkillData = null;
        }
        /// <summary>
        /// The index is cast to eSkillCategory, and a repeat of the current value is ignored. A
        /// category change also reapplies the sub-category tab and the sort button visibility.
        /// </summary>
        public void OnValueChanged_TglCategory(int idx_)
        {
            eSkillCategory category = (eSkillCategory)idx_;
            if (_category != category)
            {
                _category = category;
                UpdateSkillEntityView();
                UpdateSubCategoryTab();
            }
        }
        /// <summary>
        /// Refilters only when the sub-category of the All group actually changes.
        /// </summary>
        public void OnValueChanged_TglSubCategory_All(int idx_)
        {
            eSkillSubCategory_All subCategory = (eSkillSubCategory_All)idx_;
            if (_subCategoryAll != subCategory)
            {
                _subCategoryAll = subCategory;
                UpdateSkillEntityView();
            }
        }
        /// <summary>
        /// Refilters only when the Active sub-category changes.
        /// </summary>
        public void OnValueChanged_TglSubCategory_Active(int idx_)
        {
            eSkillSubCategory_Active subCategory = (eSkillSubCategory_Active)idx_;
            if (_subCategoryActive != subCategory)
            {
                _subCategoryActive = subCategory;
                UpdateSkillEntityView();
            }
        }
        /// <summary>
        /// Refilters only when the Passive sub-category changes.
        /// </summary>
        public void OnValueChanged_TglSubCategory_Passive(int idx_)
        {
            eSkillSubCategory_Passive subCategory = (eSkillSubCategory_Passive)idx_;
            if (_subCategoryPassive != subCategory)
            {
                _subCategoryPassive = subCategory;
                UpdateSkillEntityView();
            }
        }
        /// <summary>
        /// Refilters only when the Material sub-category changes.
        /// </summary>
        public void OnValueChanged_TglSubCategory_Material(int idx_)
        {
            eSkillSubCategory_Material subCategory = (eSkillSubCategory_Material)idx_;
            if (_subCategoryMaterial != subCategory)
            {
                _subCategoryMaterial = subCategory;
                UpdateSkillEntityView();
            }
        }
        /// <summary>
        /// Plays the button's sound even when the order is unchanged. On a change, the candidates
        /// are sorted here and again inside UpdateSkillEntityView with the same order.
        /// </summary>
        public void OnClick_BtnSortOrderType(eSortOrderType sortOrderType_)
        {
            _arrBtnSort[(int)sortOrderType_].GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
            if (_sortOrderType != sortOrderType_)
            {
                _sortOrderType = sortOrderType_;
                _listMaterialStorageData = MonoSingleton<DataManager, DontDestroyable>.inst.SortSkillStorageData(sortOrderType_, _listMaterialStorageData);
                UpdateSkillEntityView();
            }
        }
    }
}
