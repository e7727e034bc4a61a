/*
 * Sets up one entry in a tower floor list as the bottom cap, the top cap or a middle floor, and
 * handles taps on middle floors. SetUp first stores its inputs through SetData, along with the
 * start floor index and all-clear flag read from the lobby's PanelTabooTower, then branches on the
 * state. A middle floor picks its sprites by floor index, shows its stage name, and shows or hides
 * its lock, gate effect and highlight by comparing its floor index with the start floor. The panel
 * holds one previous-entry reference shared by all entries; an entry registers itself there when
 * it is highlighted at setup or tapped, and a tap hides the highlight on the entry registered
 * before it. Awake must run before SetUp because it resolves every child reference that SetUp
 * uses.
 */
namespace DORTATIA
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIEntry_TabooTowerFloor : UIControl
    {
        #region private variable
        private RectTransform _rtPanel = null;
        private RectTransform _rtTower = null;
        private Transform _tmFloor = null;
        private Transform _tmGate = null;
        private Text _txtFloor = null;
        private Image _imgDoor = null;
        private Image _imgSelect = null;
        private Image _imgTower = null;
        private Button _btnTower = null;

        private ZoneInfoData_TabooTower _zoneInfoTowerTable = null;
        private eTabooTowerState _curTowerState = eTabooTowerState.Buttom;
        private float _towerStartPosY = 0f;
        private int _towerStartFloorIndex = 0;
        /// <summary>
        /// Floors whose index divides evenly by this value get the larger tenth-floor sprites and
        /// door.
        /// </summary>
        private static readonly int CHECK_TOWER_PICTURE = 10;
        /// <summary>
        /// Door placement and size for ordinary floors; the LAST pair below is used for every tenth
        /// floor.
        /// </summary>
        private static readonly Vector2 FIRST_TOWER_DOOR_POS = new Vector2(0f, -144f);
        private static readonly Vector2 FIRST_TOWER_DOOR_SIZE = new Vector2(66f, 128f);
        private static readonly Vector2 LAST_TOWER_DOOR_POS = new Vector2(0f, -150f);
        private static readonly Vector2 LAST_TOWER_DOOR_SIZE = new Vector2(108f, 180f);
        /// <summary>
        /// Copied from the panel in SetData; while true, no middle floor shows its lock or gate.
        /// </summary>
        private bool _isTowerAllClear = false;
        #endregion

        #region MonoBehavior
        protected override void Awake()
        {
            base.Awake();

            _rtPanel = Find<RectTransform>("Panel_LevelInformation");
            _rtTower = Find<RectTransform>("Panel_LevelInformation/Image_Background");

            _tmFloor = Find("Panel_LevelInformation/Panel_TabooTowerLevel");
            _tmGate = Find("Panel_LevelInformation/Image_TowerGateFX");

            _txtFloor = Find<Text>("Panel_LevelInformation/Panel_TabooTowerLevel/Text_TabooTowerLevelValue");
            _imgDoor = Find<Image>("Panel_LevelInformation/Image_Lock");
            _imgSelect = Find<Image>("Panel_LevelInformation/Image_Select");
            _imgTower = Find<Image>("Panel_LevelInformation/Image_Background");

            // The button sits on this entry's own GameObject. The highlight and gate start hidden
            // until SetMid decides whether this floor needs them.
            _btnTower = GetComponent<Button>();
            _btnTower.AddEvent(OnClick_BtnTower);

            _imgSelect.gameObject.Hide();
            _tmGate.gameObject.Hide(); 
        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }
        #endregion

        #region public method
        /// <summary>
        /// Bottom and Top never read the table, but Mid does, so a middle floor must be given a
        /// non-null table.
        /// </summary>
        public void SetUp(eTabooTowerState type_, float towerStartPosY = 0f, ZoneInfoData_TabooTower table_ = null)
        {
            SetData(type_, towerStartPosY, table_);

            switch (type_)
            {
                case eTabooTowerState.Buttom: { SetBottom(); } break;
                case eTabooTowerState.Top: { SetTop(); } break;
                case eTabooTowerState.Mid: { SetMid(); } break;
            }
        }

        public void ShowTowerFocus(bool isActive_)
        {
            _imgSelect.gameObject.SetActive(isActive_);
        }

        /// <summary>
        /// Returns INVALIDE_INDEX when the entry has no table, as with caps set up without one; an
        /// enum value not handled below returns 0.
        /// </summary>
        public int GetTowerIndex(eTowerStartIndex type_)
        {
            if (_zoneInfoTowerTable == null)
            {
                return Const.INVALIDE_INDEX;
            }

            int towerIndex = 0;
            switch (type_)
            {
                case eTowerStartIndex.Zone: { towerIndex = _zoneInfoTowerTable.Zone_Index; } break;
                case eTowerStartIndex.Stage: { towerIndex = _zoneInfoTowerTable.Floor_Stage_Index; } break;
                case eTowerStartIndex.Floor: { towerIndex = _zoneInfoTowerTable.Floor_Index; } break;
            }
            return towerIndex;
        }

        /// <summary>
        /// SetTop and SetMid set this Y to the start position given to SetUp; SetBottom leaves it
        /// unchanged.
        /// </summary>
        public float GetTowerPosY()
        {
            return _rtPanel.anchoredPosition.y;
        }
        #endregion

        #region private method
        private void SetData(eTabooTowerState type_, float towerStartPosY = 0f, ZoneInfoData_TabooTower table_ = null)
        {
            _curTowerState = type_;
            _towerStartPosY = towerStartPosY;
            _zoneInfoTowerTable = table_;
            // Both values are read again on every SetUp, so setting an entry up again picks up the
            // panel's current progress.
            _towerStartFloorIndex = MonoSingleton<UIManager>.inst.CanvasLobby.PanelTabooTower.GetTowerStarIndex(eTowerStartIndex.Floor);
            _isTowerAllClear = MonoSingleton<UIManager>.inst.CanvasLobby.PanelTabooTower.GetTowerAllClear();
        }

        /// <summary>
        /// The bottom cap stretches to exactly one grid cell and cannot be clicked.
        /// OnClick_BtnTower also returns early for caps, so there are two checks.
        /// </summary>
        private void SetBottom()
        {
            _imgTower.sprite = MonoSingleton<AssetManager>.inst.LoadSprite_TowerMainIcon(Const.PATH_IMG_TOWER_BOTTOM);

            _imgTower.preserveAspect = false;
            _imgSelect.preserveAspect = false;
            _btnTower.enabled = false;

            _tmFloor.gameObject.Hide();
            _imgDoor.gameObject.Hide();

            Vector2 cellSize = MonoSingleton<UIManager>.inst.CanvasLobby.PanelTabooTower.GetGridCellSize();
            _rtTower.sizeDelta = _rtPanel.sizeDelta = cellSize;
        }

        private void SetTop()
        {
            _imgTower.sprite = MonoSingleton<AssetManager>.inst.LoadSprite_TowerMainIcon(Const.PATH_IMG_TOWER_TOP);

            _imgTower.preserveAspect = false;
            _imgSelect.preserveAspect = false;
            _btnTower.enabled = false;

            _tmFloor.gameObject.Hide();
            _imgDoor.gameObject.Hide();

            // Z is 0, and X is reset to 0, so only the vertical position comes from the caller.
            _rtPanel.anchoredPosition3D = new Vector3(0f, _towerStartPosY);
        }

        /// <summary>
        /// SetTowerFocus may register this entry with the panel as the previous entry, so the later
        /// tap handling can find it.
        /// </summary>
        private void SetMid()
        {
            SetTowerPicture();
            SetTowerFloor();
            SetTowerLocked();
            SetTowerGate();
            SetTowerFocus();

            _imgTower.preserveAspect = true;
            _imgSelect.preserveAspect = true;
            _btnTower.enabled = true;

            _rtPanel.anchoredPosition3D = new Vector3(0f, _towerStartPosY);
        }

        private void SetTowerPicture()
        {
            Sprite towerSprite = null;
            // For example, floor 20 gives 20 % 10 == 0 and takes the tenth-floor sprites with a
            // 108x180 door at y -150. Floor 13 leaves 3 and takes the ordinary sprites with a
            // 66x128 door at y -144. Floor 0 also takes the tenth-floor branch.
            if ((_zoneInfoTowerTable.Floor_Index % CHECK_TOWER_PICTURE) == 0) //10의 배수 일때
            {
                towerSprite = MonoSingleton<AssetManager>.inst.LoadSprite_TowerMainIcon(Const.PATH_IMG_TOWER_MID_10);
                // The highlight image gets the same sprite as the tower, so the selection outline
                // matches the floor's shape.
                _imgTower.sprite = _imgSelect.sprite = towerSprite;
                _imgDoor.sprite = MonoSingleton<AssetManager>.inst.LoadSprite_TowerDoorIcon(Const.PATH_IMG_TOWER_LOCKED_10);
                _imgDoor.rectTransform.anchoredPosition = LAST_TOWER_DOOR_POS;
                _imgDoor.rectTransform.sizeDelta = LAST_TOWER_DOOR_SIZE;
            }
            else
            {
                towerSprite = MonoSingleton<AssetManager>.inst.LoadSprite_TowerMainIcon(Const.PATH_IMG_TOWER_MID_01);
                _imgTower.sprite = _imgSelect.sprite = towerSprite;
                _imgDoor.sprite = MonoSingleton<AssetManager>.inst.LoadSprite_TowerDoorIcon(Const.PATH_IMG_TOWER_LOCKED_01);
                _imgDoor.rectTransform.anchoredPosition = FIRST_TOWER_DOOR_POS;
                _imgDoor.rectTransform.sizeDelta = FIRST_TOWER_DOOR_SIZE;
            }
        }

        private void SetTowerFloor()
        {
            Txt_StageInfoData stageTxt = MonoSingleton<TableManager>.inst.GetTxt_StageInfoData(_zoneInfoTowerTable.Floor_Stage_Index);
            // When no stage text exists, the label is left as it was, and an entry that was set up
            // before as a cap keeps it hidden.
            if (stageTxt != null)
            {
                _txtFloor.text = stageTxt.Stage_Name;
                _tmFloor.gameObject.Show();
            }
        }

        /// <summary>
        /// Floors above the start floor are locked. For example, with start floor 5, floor 7 shows
        /// the lock, while floors 5 and 3 hide it.
        /// </summary>
        private void SetTowerLocked()
        {
            if (_isTowerAllClear)
            {
                _imgDoor.gameObject.Hide();
            }
            else if (_towerStartFloorIndex < _zoneInfoTowerTable.Floor_Index)
            {
                _imgDoor.gameObject.Show();
            }
            else
            {
                _imgDoor.gameObject.Hide();
            }
        }

        /// <summary>
        /// Only the floor equal to the start floor shows the gate effect, unless the tower is fully
        /// cleared.
        /// </summary>
        private void SetTowerGate()
        {
            if (_isTowerAllClear)
            {
                _tmGate.gameObject.Hide();
            }
            else if (_towerStartFloorIndex == _zoneInfoTowerTable.Floor_Index)
            {
                _tmGate.gameObject.Show();
            }
            else
            {
                _tmGate.gameObject.Hide();
            }
        }

        /// <summary>
        /// When the tower is fully cleared, the highest floor takes the focus; otherwise the start
        /// floor does. In the cleared case, every other floor leaves its highlight as it is.
        /// </summary>
        private void SetTowerFocus()
        {
            if (_isTowerAllClear)
            {
                if (MonoSingleton<UIManager>.inst.CanvasLobby.PanelTabooTower.GetMaxFloorIndex() == _zoneInfoTowerTable.Floor_Index)
                {
                    _imgSelect.gameObject.Show();
                    MonoSingleton<UIManager>.inst.CanvasLobby.PanelTabooTower.SetPrevEntryTower(this);
                }
            }
            else if (_towerStartFloorIndex == _zoneInfoTowerTable.Floor_Index)
            {
                _imgSelect.gameObject.Show();
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelTabooTower.SetPrevEntryTower(this);
            }
            else
            {
                _imgSelect.gameObject.Hide();
            }
        }

        /// <summary>
        /// Moves the highlight to this floor and tells the panel which stage and floor are
        /// selected.
        /// </summary>
        private void OnClick_BtnTower()
        {
            if (_curTowerState == eTabooTowerState.Top || _curTowerState == eTabooTowerState.Buttom)
            {
                return;
            }

            if (_zoneInfoTowerTable != null)
            {
                UIEntry_TabooTowerFloor entryTower = MonoSingleton<UIManager>.inst.CanvasLobby.PanelTabooTower.GetPrevEntryTower();
                if (null != entryTower)
                {
                    // Tapping the floor that is already selected does nothing, so the panel is not
                    // told to select it again.
                    if (entryTower._zoneInfoTowerTable.Floor_Index == _zoneInfoTowerTable.Floor_Index)
                    {
                        return;
                    }

                    entryTower._imgSelect.gameObject.Hide();
                }

                _imgSelect.gameObject.Show();
                // The selection is passed before this entry registers itself, so the next tap can
                // hide this highlight.
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelTabooTower.SetSelectTower(_zoneInfoTowerTable.Floor_Stage_Index, _zoneInfoTowerTable.Floor_Index);
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelTabooTower.SetPrevEntryTower(this);
            }
        }
        #endregion
    }
}
