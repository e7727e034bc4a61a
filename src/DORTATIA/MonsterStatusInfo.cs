/*
 * Holds a monster's collider, materials and battle UI references, which Init fills from the
 * monster's hierarchy and from prefabs under Resources/UI. Init collects every renderer material,
 * builds a battle info panel under the scene's battle canvas, binds the spell icon slots, and
 * places an HP bar instance in that panel. The damage, heal and spell-text prefabs are only loaded
 * as templates. The reference fields stay null until Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class MonsterStatusInfo
    {
        public Vector3 vFoward = new Vector3();

        private BaseObject _baseObject;

        public float fCharacterSpeed = 0f;
        public CapsuleCollider cCollider;
        public float fInitColRad = 0f;
        public float fRandomDelay;
        public Transform tFXSelected;

        public const float LimitSpeed = 5.0f;

        [SerializeField] public GameObject gHPBar;
        public Image imHPBar;
        public List<Material> lMat = new List<Material>();

        public GameObject gBattleInfoRoot;

#region HitInfo
        public GameObject gDamageUI;
        public GameObject gDamageUI_Critical;
        public GameObject gDamageUI_Heal;
        public GameObject gDamage;

        public GameObject gUIRoot;
        public GameObject gUIRoot_Critical;
        public GameObject gUIRoot_Normal;
        public GameObject gUIRoot_HPBar;
        public GameObject gUIRoot_Heal;
        public GameObject gUIRoot_SpellText;
        public GameObject gUIRoot_SpellIconList;
        public cSimpleSpellInfo[] gUIRoot_SpellIconList_Icons;

        public Text txDamage;

        public bool NO_DAMAGE { get; set; }

        public Transform tChaDamageUI;
        public Vector3 vDamageUIPos;

        public RectTransform rtUITransform;
#endregion

#region SpellText
        public GameObject gSpellTextUI;
        public GameObject gSpellTextUI_Harm;
        public GameObject gSpellText;
        public GameObject gSpellText_Harm;

        public GameObject gSpellTextUI_ACC;
        public GameObject gSpellText_ACC;

        public Text txSpellText;

        public GameObject gSpellTextUI_Resist;
        public GameObject gSpellTextUI_Immune;
#endregion

        public MONSTER_MOVE_TYPE monsterMoveType = MONSTER_MOVE_TYPE.Max;

        public void Init( MonsterObject Obj )
        {
            // The monster needs a CapsuleCollider, as its radius is read right after; fInitColRad
            // keeps that starting radius.
            cCollider             = Obj.gameObject.GetComponent<CapsuleCollider>();
            tFXSelected           = Obj.transform.FindChild("FX_Selected");

            // The FX_Selected child is optional and starts hidden.
            if (tFXSelected)
                tFXSelected.gameObject.SetActive(false);

            fInitColRad           = cCollider.radius;

            // Renderer.materials returns per-renderer material instances, so lMat holds materials
            // that can change for this monster alone; calling Init again appends them a second
            // time.
            SkinnedMeshRenderer[] renderrs = Obj.transform.GetComponentsInChildren<SkinnedMeshRenderer>( );
            foreach ( SkinnedMeshRenderer rend in renderrs )
            {
                foreach ( Material mat in rend.materials )
                {
                    lMat.Add( mat );
                }
            }

            MeshRenderer[] Crenderrs = Obj.transform.GetComponentsInChildren<MeshRenderer>( );
            foreach ( MeshRenderer rend in Crenderrs )
            {
                foreach ( Material mat in rend.materials )
                {
                    lMat.Add( mat );
                }
            }

            tChaDamageUI = Obj.transform.FindChild( "DamageNumText" );

            
            // Each monster gets its own battle info panel under the BattleUI child of
            // UI_Canvas_Battle; SetAsFirstSibling draws it behind the panels added earlier.
            gUIRoot = GameObject.Find( "UI_Canvas_Battle" );
            //Battle_InfoRoot (Panel)
            gBattleInfoRoot = UnityEngine.Object.Instantiate( ( Resources.Load( "UI/Panel_BattleInfoRoot", typeof( GameObject ) ) as GameObject ) ) as GameObject;
            gBattleInfoRoot.transform.SetParent( gUIRoot.transform.Find( "BattleUI" ) );
            // SetParent keeps the world transform by default, so the scale is set back to one
            // after parenting.
            gBattleInfoRoot.transform.localScale = Vector3.one;
            gBattleInfoRoot.transform.SetAsFirstSibling();

            // Critical, normal and heal numbers all share the one Panel_DamageNum.
            gUIRoot_Critical = gBattleInfoRoot.transform.Find( "Panel_DamageNum" ).gameObject;
            gUIRoot_Normal = gBattleInfoRoot.transform.Find( "Panel_DamageNum" ).gameObject;
            gUIRoot_HPBar = gBattleInfoRoot.transform.Find( "Panel_HPBar" ).gameObject;
            gUIRoot_Heal = gBattleInfoRoot.transform.Find( "Panel_DamageNum" ).gameObject;
            gUIRoot_SpellText = gBattleInfoRoot.transform.Find( "Panel_SpellTextList" ).gameObject;
            gUIRoot_SpellIconList = gBattleInfoRoot.transform.Find( "Panel_SpellIconList" ).gameObject;

            // Up to eight icon images are bound. GetComponentsInChildren also counts an Image on
            // the panel object itself, if it has one. Images past the eighth are ignored, and with
            // fewer images the later slots get none.
            gUIRoot_SpellIconList_Icons = new cSimpleSpellInfo[8];
            Image[] icons = gUIRoot_SpellIconList.GetComponentsInChildren< Image >();
            for ( int i = 0; i < icons.Length; i++ )
            {
                if ( i >= 8 )
                    break;

                gUIRoot_SpellIconList_Icons[i]._IconImage = icons[i];

                if ( gUIRoot_SpellIconList_Icons[i]._IconImage != null )
                    gUIRoot_SpellIconList_Icons[i]._IconImage.gameObject.SetActive( false );
            }

            // These prefabs are only loaded as templates here and are not instantiated.
            gDamageUI           = Resources.Load( "UI/Panel_DamageNumMonster", typeof( GameObject ) ) as GameObject;
            gDamageUI_Critical  = Resources.Load( "UI/Panel_CriticalDamageNumMonster", typeof( GameObject ) ) as GameObject;
            gDamageUI_Heal      = Resources.Load( "UI/Panel_HealNum", typeof( GameObject ) ) as GameObject;

            //Panel_HPBar_
            gHPBar = UnityEngine.Object.Instantiate( (Resources.Load( "UI/Panel_HPBarMon", typeof( GameObject ) ) as GameObject) ) as GameObject;
            // Unlike the number prefabs, the HP bar is one instance kept per monster, centred at
            // zero in the HP panel with unit scale; imHPBar points at its Image_HP child.
            gHPBar.transform.SetParent( gUIRoot_HPBar.transform );
            gHPBar.transform.SetAsFirstSibling();
            gHPBar.transform.localScale = Vector3.one;
            gHPBar.transform.localPosition = Vector3.zero;
            imHPBar = gHPBar.transform.FindChild( "Image_HP" ).GetComponent<Image>();
            NO_DAMAGE = false;
            
            //Spell_Text (BeneFicial)
            gSpellTextUI        = Resources.Load( "UI/Panel_SpellTextBeneficial", typeof( GameObject ) ) as GameObject;
            // The spell-text prefabs cover beneficial, harmful, battle-event, resist and immune
            // texts, and are only loaded, like the damage prefabs.
            gSpellTextUI_Harm   = Resources.Load( "UI/Panel_SpellTextHarm", typeof( GameObject ) ) as GameObject;
            gSpellTextUI_ACC    = Resources.Load( "UI/Panel_SpellTextBattleEvent", typeof( GameObject ) ) as GameObject;

            gSpellTextUI_Resist = Resources.Load( "UI/Panel_SpellTextResist", typeof( GameObject ) ) as GameObject;
            gSpellTextUI_Immune = Resources.Load( "UI/Panel_SpellTextImmune", typeof( GameObject ) ) as GameObject;
            
        }
    }
}
