using UnityEngine;


namespace DORTATIA
{
	/// <summary>
	/// Static holder of fixed tag, layer and limit names; the layer strings must match the layer
	/// names set in the Unity project, or the index lookups below fail.
	/// </summary>
	public class GameBaseDefine
	{
		/// <summary>
		/// Prefix searched for in text to find embedded links; the link type marker that follows it
		/// selects skill or item.
		/// </summary>
		public static readonly string FIND_LINK_TEXT = "<Link:";
        public static readonly string SKILL_LINK_TYPE = "@";
        public static readonly string ITEM_LINK_TYPE = "#";
		public const int MAX_ATTACK_SKILL = 6;
		public const int MAX_PASSIVE_SKILL = 3;
	
		/// <summary>
		/// Zero marks an empty slot, so real spell and skill indices are expected to start above
		/// zero.
		/// </summary>
		public const int EMPTY_SPELL_INDEX = 0;
		public const int EMPTY_SKILL_INDEX = 0;
        public static readonly int CHECK_SHOP_OPEN_PACKET_COUNT = 2;
		

		/// <summary>
		/// Tag compared against GameObject tags; it must exist in the project's tag list.
		/// </summary>
		private static readonly string playerTag = "Player";
		private static readonly string playerLayer = "PlayerCollision";
        private static readonly string TerrainCollisionLayer = "Collision";
		private static readonly string TriggerLayer = "Trigger";
		private static readonly string UILayer = "UI";
		private static readonly string TerrainLayer = "Terrain";
		private static readonly string UnitLayer = "Units";
		private static readonly string BlockLayer = "Blocks";
        // 캐릭터 레이어.
        private static readonly string Character = "Character";
        private static readonly string Monster = "Monster";
        private static readonly string Wall = "Wall";

        /// <summary>
        /// Filled elsewhere at run time; they start empty, so readers must cope with an empty
        /// value.
        /// </summary>
        public static string accString = string.Empty;
        public static string blkString = string.Empty;
        public static string effaccString = string.Empty;
        public static string ImmuneString = string.Empty;
        /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Method Name	: GetBaseTag
        /// Param1		: void
        /// Return Value: string
        /// Desc		: 플레이어 태그
        /// </summary>
        public static string   GetBaseTag()				{ return playerTag;}
		/// <summary>
		/// Method Name	: GetBasePlayerLayer
		/// Param1		: void
		/// Return Value: string
		/// Desc		: 플레이어 레이어
		/// </summary>
        public static string GetBasePlayerLayer()		{ return playerLayer;}
        /// <summary>
        /// Returns the "Collision" layer name, which differs from the "Terrain" layer returned by
        /// GetTerrainLayer.
        /// </summary>
        public static string GetTerrainCollisionLayer()   { return TerrainCollisionLayer; }
		/// <summary>
		/// Method Name	: GetTriggerLayer
		/// Param1		: void
		/// Return Value: string
		/// Desc		: 트리거 레이어
		/// </summary>
        public static string GetTriggerLayer()        {return (TriggerLayer);}
		/// <summary>
		/// Method Name	: GetUILayer
		/// Param1		: void
		/// Return Value: string
		/// Desc		: UI 레이어
		/// </summary>
        public static string GetUILayer()				{return (UILayer);}
		/// <summary>
		/// Method Name	: GetTerrainLayer
		/// Param1		: void
		/// Return Value: string
		/// Desc		: 지형 레이어
		/// </summary>
        public static string GetTerrainLayer()			{return (TerrainLayer);}
		/// <summary>
		/// Method Name	: GetUnitLayer
		/// Param1		: void
		/// Return Value: string
		/// Desc		: 유닛 레이어
		/// </summary>
		public static string GetUnitLayer()			{ return (UnitLayer); }
		/// <summary>
		/// Method Name	: GetBlockLayer
		/// Param1		: void
		/// Return Value: string
		/// Desc		: 블럭 레이어
		/// </summary>
        public static string GetBlockLayer()			{ return (BlockLayer); }
        /// <summary>
        /// Method Name	: GetCharacterString
        /// Param1		: void
        /// Return Value: string
        /// Desc		: 캐릭터 레이어
        /// </summary>
        public static string GetCharacterString() { return (Character); }
        /// <summary>
        /// Monster has only a name getter here, with no matching index getter.
        /// </summary>
        public static string GetMonsterString() { return (Monster); }
        public static string GetWallString() { return Wall; }

		/// <summary>
		/// Method Name	: GetBasePlayerLayerindex
		/// Param1		: void
		/// Return Value: int
		/// Desc		: 플레이어 레이어 번호
		/// </summary>
        public static int   GetBasePlayerLayerindex()		{ return LayerMask.NameToLayer(playerLayer); }
		/// <summary>
		/// Method Name	: GetBaseTriggerLayerindex
		/// Param1		: void
		/// Return Value: int
		/// Desc		: 트리거 레이어 번호
		/// </summary>
        public static int GetBaseTriggerLayerindex()		{ return LayerMask.NameToLayer(TriggerLayer); }
		/// <summary>
		/// Method Name	: GetBaseTerrainLayerindex
		/// Param1		: void
		/// Return Value: int
		/// Desc		: 지형 레이어 번호
		/// </summary>
        public static int GetBaseTerrainLayerindex()		{ return LayerMask.NameToLayer(TerrainLayer); }
        /// <summary>
        /// Method Name	: GetBaseUnitLayerindex
        /// Param1		: void
        /// Return Value: int
        /// Desc		: 유닛 레이어 번호
        /// </summary>
        public static int GetBaseUnitLayerindex() { return LayerMask.NameToLayer(UnitLayer); }
		/// <summary>
		/// Method Name	: GetBaseBlockLayerindex
		/// Param1		: void
		/// Return Value: int
		/// Desc		: 블럭 레이어 번호
		/// </summary>
        public static int GetBaseBlockLayerindex()			{ return LayerMask.NameToLayer(BlockLayer); }
        /// <summary>
        /// Method Name	: GetCharacterLayerIndex
        /// Param1		: void
        /// Return Value: int
        /// Desc		: 캐릭터 레이어 번호
        /// </summary>
        public static int GetCharacterLayerIndex() { return LayerMask.NameToLayer(Character); }
        /// <summary>
        /// LayerMask.NameToLayer returns -1 when the name is not a defined layer, so callers should
        /// check before shifting it into a mask.
        /// </summary>
        public static int GetWallIndex() { return LayerMask.NameToLayer(Wall); }
	}
}
