/*
 * Holds one character's battle state and its links to the battle UI. Init fills these fields from
 * the character and from Resources prefabs, so they stay unset until it runs. Init reads the
 * collider and every renderer material, then builds a battle info panel under the battle canvas.
 * It maps that panel's sub-panels, prepares up to eight status icon slots, loads damage, heal and
 * spell text prefabs, and creates a hidden HP bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class CharacterStatusInfo
    {
        public const float LimitSpeed = 5.0f;
        BaseObject _baseObject;

        public bool NO_DAMAGE { get; set; }

        public Vector3 vFoward = Vector3.zero;
        public float fCharacterSpeed;
        public CapsuleCollider	cCollider;
        public float fInitColRad;
        public float fRandomDelay;
        public List<Material> lMat = new List<Material>();

        public Transform    tFXSelected;

        [SerializeField]
        public GameObject   gHPBar;
        public Image        imHPBar;
        public GameObject   gBattleInfoRoot;
        public GameObject   gDamageUI;
        public GameObject   gDamageUI_Critical;
        public GameObject   gDamageUI_Heal;

        public GameObject   gDamage;
        public GameObject   gUIRoot;
        public GameObject   gUIRoot_Critical; // Critical Damage 출력용
        public GameObject   gUIRoot_Normal; // Normal Damage 출력용
        public GameObject   gUIRoot_HPBar; // HP & MP Bar 출력용
        public GameObject   gUIRoot_Heal; // Heal Bar 출력용

        public GameObject   gUIRoot_SpellText; // 주문, 스킬 이펙 출력
        public GameObject   gUIRoot_SpellIconList; // 상태효과 이펙트 출력
        public cSimpleSpellInfo[]   gUIRoot_SpellIconList_Icons; // 상태효과 아이콘 리스트
        public Text         txDamage;
        public Transform    tChaDamageUI;
        public Vector3      vDamageUIPos;

        public RectTransform    rtUITransform;

        public GameObject   gSpellTextUI;
        public GameObject   gSpellText;
        public GameObject   gSpellTextUI_Harm;
        public GameObject   gSpellText_Harm;
        public GameObject   gSpellTextUI_ACC;
        public GameObject   gSpellText_ACC;
        public Text         txSpellText;
        public GameObject   gSpellTextUI_Resist;
        public GameObject   gSpellTextUI_Immune;

        public void Init(CharacterObject Obj)
        {
            // Assumes the character carries a CapsuleCollider: if it does not, the radius read
            // below fails on a null reference.
            cCollider           = Obj.gameObject.GetComponent<CapsuleCollider>();
            tFXSelected         = Obj.transform.FindChild("FX_Selected");

            // 선택 오브젝트는 항상 감추어 둔다
            if(tFXSelected)
                tFXSelected.gameObject.SetActive(false);
                
            // Keeps the starting radius so later changes to the collider can be measured against
            // it.
            fInitColRad         = cCollider.radius;

            // Unity's materials property gives per-renderer instances, so lMat holds this
            // character's own copies. Skinned mesh materials come first, then plain mesh ones.
            // Nothing clears the list, so a second Init appends duplicates.
            foreach(SkinnedMeshRenderer Var in Obj.transform.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                foreach(Material Mat in Var.materials)
                {
                    lMat.Add(Mat);
                }
            }

            foreach(MeshRenderer Var in Obj.transform.GetComponentsInChildren<MeshRenderer>())
            {
                foreach(Material Mat in Var.materials)
                {
                    lMat.Add(Mat);
                }
            }
            
            tChaDamageUI        = Obj.transform.FindChild("DamageNumText");
            gUIRoot             = GameObject.Find("UI_Canvas_Battle");
            // Every character gets its own copy of the info panel prefab, placed under the
            // BattleUI child of the battle canvas.
            gBattleInfoRoot     = (GameObject)GameObject.Instantiate(Resources.Load("UI/Panel_BattleInfoRoot", typeof(GameObject)) as GameObject);

            gBattleInfoRoot.transform.SetParent(gUIRoot.transform.Find("BattleUI"));
            gBattleInfoRoot.transform.localScale = Vector3.one;
            // As first sibling, the panel is drawn before the later siblings, so it appears behind
            // them.
            gBattleInfoRoot.transform.SetAsFirstSibling();

            // Critical, normal and heal output all point at the same Panel_DamageNum object.
            gUIRoot_Critical        = gBattleInfoRoot.transform.Find("Panel_DamageNum").gameObject;
            gUIRoot_Normal          = gBattleInfoRoot.transform.Find("Panel_DamageNum").gameObject;
            gUIRoot_HPBar           = gBattleInfoRoot.transform.Find("Panel_HPBar").gameObject;
            gUIRoot_Heal            = gBattleInfoRoot.transform.Find("Panel_DamageNum").gameObject;
            gUIRoot_SpellText       = gBattleInfoRoot.transform.Find("Panel_SpellTextList").gameObject;
            gUIRoot_SpellIconList   = gBattleInfoRoot.transform.Find("Panel_SpellIconList").gameObject;

            // At most eight icon slots exist; when the icon panel has fewer images, the remaining
            // slots get no image.
            gUIRoot_SpellIconList_Icons = new cSimpleSpellInfo[8];
            // GetComponentsInChildren also returns an Image on the panel itself, so that one would
            // take slot zero.
            Image[] IconImageList = gUIRoot_SpellIconList.GetComponentsInChildren<Image>();

            for(int i = 0; i < IconImageList.Length; i++)
            {
                if( i >= 8)
                    break;

                gUIRoot_SpellIconList_Icons[i]._IconImage = IconImageList[i];

                if(gUIRoot_SpellIconList_Icons[i]._IconImage != null)
                    gUIRoot_SpellIconList_Icons[i]._IconImage.gameObject.Hide();
            }

            // These prefabs are only loaded, not instantiated; they serve as templates for each
            // damage or heal popup.
            gDamageUI               = Resources.Load("UI/Panel_DamageNumCharacter", typeof(GameObject)) as GameObject;
            gDamageUI_Critical      = Resources.Load("UI/Panel_CriticalDamageNumCharacter", typeof(GameObject)) as GameObject;
            gDamageUI_Heal          = Resources.Load("UI/Panel_HealNum", typeof(GameObject)) as GameObject;

            // Unlike the popups, the HP bar is a single instance per character, parented to the HP
            // bar panel.
            gHPBar                  = (GameObject)GameObject.Instantiate(Resources.Load("UI/Panel_HPBarCharacter", typeof(GameObject)) as GameObject);

            gHPBar.transform.SetParent(gUIRoot_HPBar.transform);
            gHPBar.transform.SetAsFirstSibling();
            gHPBar.transform.localScale         = Vector3.one;
            // Resetting scale and position after reparenting makes the bar sit exactly at its
            // parent's origin.
            gHPBar.transform.localPosition      = Vector3.zero;
            // Image_HP is the image that shows the current health amount.
            imHPBar                             = gHPBar.transform.FindChild("Image_HP").GetComponent<Image>();
            NO_DAMAGE = false;
            // The bar starts hidden.
            gHPBar.SetActive(false);

            // Spell
            gSpellTextUI            = Resources.Load("UI/Panel_SpellTextBeneficial", typeof(GameObject)) as GameObject;
            // Harm, battle event, resist and immune texts each get their own template. The
            // matching instance fields, such as gSpellText and txSpellText, are not set here.
            gSpellTextUI_Harm       = Resources.Load("UI/Panel_SpellTextHarm", typeof(GameObject)) as GameObject;
            gSpellTextUI_ACC        = Resources.Load("UI/Panel_SpellTextBattleEvent", typeof(GameObject)) as GameObject;
            gSpellTextUI_Resist     = Resources.Load("UI/Panel_SpellTextResist", typeof(GameObject)) as GameObject;
            gSpellTextUI_Immune     = Resources.Load("UI/Panel_SpellTextImmune", typeof(GameObject)) as GameObject;

        }
    }
}
