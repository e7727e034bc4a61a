/*
 * Holds the game client's fixed settings as static read-only fields of one static class. These
 * cover resource folder roots, sprite and sound asset names, XML table file names and tags, the
 * parts of the bundle server address, file extensions, prefab path maps keyed by UI kind, and
 * numeric limits, sentinels and timings. Nothing here runs logic except field initialization,
 * which happens once when Const is first touched. The only value read at run time is
 * Application.streamingAssetsPath. Most fields are static readonly rather than const, so other
 * code reads them at run time instead of compiling their values in; INVALIDE_INDEX is the one
 * compile-time constant. The four dictionaries map a UI entry class, atlas kind, panel kind or
 * popup kind to a prefab path, and a kind without a key there has no path to look up.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


namespace DORTATIA
{
    #region Const
    //--------------------------------------------------------------------------
    // 屏篮 惑荐甸
    //--------------------------------------------------------------------------
    public static class Const
    {
        //----------------------------------------------------------------------
        // file path
        //----------------------------------------------------------------------
        public static readonly string PATH_STREAMING_ASSETS = Application.streamingAssetsPath + "/";
        /// <summary>
        /// Relative folder roots. Each ends in '/', so an asset name is appended with no separator:
        /// PATH_ROOT_SOUND + PATH_SND_BGM_LOBBY gives "Sound/BGM_Lobby". PATH_STREAMING_ASSETS
        /// above is different: it is computed once from Unity's streaming-assets folder during type
        /// initialization and then given a trailing '/'. These roots are plain literals with no
        /// leading '/'.
        /// </summary>
        public static readonly string PATH_ROOT_CHARACTER = "Character/";
        public static readonly string PATH_ROOT_CUTSCENE = "CutScene/";
        public static readonly string PATH_ROOT_ENVIRONMENT = "Environment/";
        public static readonly string PATH_ROOT_FX = "FX/";
        public static readonly string PATH_ROOT_MONSTER = "Monster/";        
        public static readonly string PATH_ROOT_SCENE = "Scene/";
        public static readonly string PATH_ROOT_SOUND = "Sound/";
        /// <summary>
        /// This is the same text that starts every value in URL_ATLAS_PREFAB, so those values are
        /// already rooted. Prepending this root to them as well would give "UI/Atlas/UI/Atlas/...".
        /// </summary>
        public static readonly string PATH_ROOT_UI_ATLAS = "UI/Atlas/";
        /// <summary>
        /// The panel, popup and entry prefab paths in the maps below begin at a folder such as
        /// "Lobby/", "Battle/" or "Start/" and carry no "UI/" part of their own.
        /// </summary>
        public static readonly string PATH_ROOT_UI_PREFAB = "UI/Prefab/";
        public static readonly string PATH_ROOT_UI_SKILLILLUST = "UI/SkillIllust/";
        public static readonly string PATH_ROOT_UI_IMAGE = "UI/Image/";
        
        /// <summary>
        /// Prefixes end in '_' and are completed by appending a suffix:
        /// PATH_PREFIX_IMG_CHARACTER_GRADE + "3" gives "Frame_Icon_CharacterGrade_3". A
        /// concatenated name has no fallback, so the suffix must match an existing sprite name
        /// exactly.
        /// </summary>
        public static readonly string PATH_PREFIX_IMG_FRAME = "Frame_";
        public static readonly string PATH_PREFIX_IMG_STORY_DUNGEON_BOSS = "Icon_StoryDungeonBoss_";
        public static readonly string PATH_PREFIX_IMG_CHARACTER_GRADE = "Frame_Icon_CharacterGrade_";
        public static readonly string PATH_PREFIX_IMG_SKILL_CARD_FRAME = "Frame_Panel_SkillCard_";

        /// <summary>
        /// A bare prefab name with no folder and no extension.
        /// </summary>
        public static readonly string PATH_PRFB_FX_PREFAB = "FX_Prefab";

        /// <summary>
        /// Both tower backgrounds start with "Frame_" as literals and are not built from
        /// PATH_PREFIX_IMG_FRAME, so changing that prefix leaves them unchanged.
        /// </summary>
        public static readonly string PATH_BG_DUNGEON_EXAM_TOWER = "Frame_BG_Dungeon_ExamTower";
        public static readonly string PATH_BG_DUNGEON_ORDEAL_TOWER = "Frame_BG_Dungeon_OrdealTower";

        /// <summary>
        /// A win/lose pair of history icons whose names differ only in the last word, Win or Lose.
        /// </summary>
        public static readonly string PATH_IMG_GUILDMATCH_HISTORY_WIN = "Frame_Icon_Win";
        public static readonly string PATH_IMG_GUILDMATCH_HISTORY_LOSE = "Frame_Icon_Lose";

        /// <summary>
        /// Lock and empty slot sprites. Each star size has a filled name and an "_Empty" form, and
        /// the empty form is the filled name plus "_Empty".
        /// </summary>
        public static readonly string PATH_IMG_LOCKSLOT = "Frame_Icon_Lock_BGLock";
        public static readonly string PATH_IMG_EMPTYSLOT = "Frame_Panel_Empty";
        public static readonly string PATH_IMG_STAR = "Frame_Icon_Star";
        public static readonly string PATH_IMG_STAR_EMPTY = "Frame_Icon_Star_Empty";
        public static readonly string PATH_IMG_STARBIG = "Frame_Icon_StarBig";
        public static readonly string PATH_IMG_STARBIG_EMPTY = "Frame_Icon_StarBig_Empty";
        /// <summary>
        /// The closed and open book sprites use different words (OffBook, OpenBook), so neither
        /// name can be made from the other by swapping a suffix.
        /// </summary>
        public static readonly string PATH_IMG_STORY_BOOK_OFF = "Frame_Book_Icon_OffBook";
        public static readonly string PATH_IMG_STORY_BOOK_OPEN = "Frame_Book_Icon_OpenBook";
        /// <summary>
        /// The money sprite names do not use the field words: CASH points at "Gem" and GOLD at
        /// "Vita". A search of the sprite assets for Cash or Gold finds neither.
        /// </summary>
        public static readonly string PATH_IMG_MONEY_CASH = "Frame_Icon_Gem";
        public static readonly string PATH_IMG_MONEY_GOLD = "Frame_Icon_Vita";
        /// <summary>
        /// The Korean currency has its own sprite, while the USD field points at the generic
        /// "Frame_Icon_Currency".
        /// </summary>
        public static readonly string PATH_IMG_KOREA_CURRENCY = "Frame_Icon_KoreaCurrency";
        public static readonly string PATH_IMG_USD_CURRENCY = "Frame_Icon_Currency";
        public static readonly string PATH_IMG_ADVENTURE_POWER = "Frame_Icon_AdventurePower";
        public static readonly string PATH_IMG_DUNGEON_POWER = "Frame_Icon_DungeonPower";
        public static readonly string PATH_IMG_ARENA_POINT = "Frame_Icon_ArenaPoint";
        public static readonly string PATH_IMG_FRIENDSHIP_POINT = "Frame_Icon_FriendshipPoint";
        public static readonly string PATH_IMG_GUILDRACE_POINT = "Frame_Icon_GuildRacePower";
        /// <summary>
        /// The guild match-up point icon is the arena name with a "2" added. It is therefore a
        /// separate sprite from "Frame_Icon_ArenaPoint" used by PATH_IMG_ARENA_POINT.
        /// </summary>
        public static readonly string PATH_IMG_GUILDMATCHUP_POINT = "Frame_Icon_ArenaPoint2";
        public static readonly string PATH_IMG_CONTRIBUTE_POINT = "Frame_Icon_ContributePoint";
        
        /// <summary>
        /// Three stage-clear sprites per currency, numbered 01 to 03. Gold maps to "Vita" and cash
        /// to "Diamond", so these names follow neither the field words nor the "Gem" name that
        /// PATH_IMG_MONEY_CASH uses for cash.
        /// </summary>
        public static readonly string PATH_IMG_STAGECLEAR_GOLD_01 = "Icon_StageClear_Vita_01";
        public static readonly string PATH_IMG_STAGECLEAR_GOLD_02 = "Icon_StageClear_Vita_02";
        public static readonly string PATH_IMG_STAGECLEAR_GOLD_03 = "Icon_StageClear_Vita_03";
        public static readonly string PATH_IMG_STAGECLEAR_CASH_01 = "Icon_StageClear_Diamond_01";
        public static readonly string PATH_IMG_STAGECLEAR_CASH_02 = "Icon_StageClear_Diamond_02";
        public static readonly string PATH_IMG_STAGECLEAR_CASH_03 = "Icon_StageClear_Diamond_03";
        
        /// <summary>
        /// Card backs for skill and item draws, each with a Normal and a Special face. The four
        /// names differ only in Skill/Item and Normal/Special.
        /// </summary>
        public static readonly string PATH_IMG_GAMBLE_SKILL_COVER_NORMAL = "Frame_CardBack_Skill_Normal";
        public static readonly string PATH_IMG_GAMBLE_SKILL_COVER_SPECIAL = "Frame_CardBack_Skill_Special";
        public static readonly string PATH_IMG_GAMBLE_ITEM_COVER_NORMAL = "Frame_CardBack_Item_Normal";
        public static readonly string PATH_IMG_GAMBLE_ITEM_COVER_SPECIAL = "Frame_CardBack_Item_Special";

        /// <summary>
        /// The realtime event, custom and push mail icon fields all hold the same text
        /// "Icon_Mail_Event", while shop package mail uses "Icon_Mail_Shop". They are separate
        /// fields, so editing one changes only that one.
        /// </summary>
        public static readonly string PATH_IMG_REALTIME_EVENT_MAIL_CION = "Icon_Mail_Event";
        public static readonly string PATH_IMG_CUSTOM_MAIL_ICON = "Icon_Mail_Event";     	//// 滚撇/String 厘厚 林家
        public static readonly string PATH_IMG_SHOP_PACKAGE_MAIL_ICON = "Icon_Mail_Shop";   //// 滚撇/惑痍
        
        public static readonly string PATH_IMG_PUSH_MAIL_ICON = "Icon_Mail_Event";

        /// <summary>
        /// Push-mail reward icons, one field per reward kind, with the size digit (_02 or _03) part
        /// of each sprite name. Several kinds share a sprite: both skill boxes use
        /// "Icon_Reward_RandomSkill_03". The fixed item, guild race and guild match-up rewards all
        /// use "Icon_Reward_RandomBox_03".
        /// </summary>
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_GOLD = "Icon_Reward_Vita_03"; 		//// Gold
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_CASH = "Icon_Reward_Diamond_02"; 	//// Cash
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_FRIENDSHIPPOINT = "Icon_Reward_FriendshipPoint_02";   //// 模备器牢飘
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_SKILLSELECTBOX = "Icon_Reward_RandomSkill_03";  //// 胶懦父 急琶 惑磊
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_SKILLRANDOMBOX = "Icon_Reward_RandomSkill_03";  //// 胶懦 抛静 惑磊
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_SKILLFIXED = "Icon_Reward_SelectSkill_02";     //// 胶懦 登洒 瘤鞭
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_ITEMRANDOMBOX = "Icon_Reward_RandomItem_03";    //// 酒捞袍 扁瓷 惑磊
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_ITEMFIXED = "Icon_Reward_RandomBox_03";         //// 酒捞袍 帮府 惑磊
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_ADVENTUREPOWER = "Icon_Reward_AdventurePower_02";  //// 葛樊磐 乞档
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_ARENAPOWER = "Icon_Reward_AreanaPoint_02";         //// 酒饭唱 器牢飘
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_GUILDRACEPOWER = "Icon_Reward_RandomBox_03";        //// 辨靛 饭捞胶 器牢飘
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_GUILDMATCHUPPOWER = "Icon_Reward_RandomBox_03";     //// 辨靛 措傈 器牢飘
        public static readonly string PATH_IMG_PUSH_MAIL_REWRAD_ICON_DUNGEONPOWER = "Icon_Reward_DungeonPower_02";	    //// 带傈 乞档
        public static readonly string PATH_IMG_PUSH_MAIL_REWARD_ICON_CONTRIBUTEPOINT = "Icon_Reward_ContributePoint_02";	//// 辨靛 傍牢飘

        /// <summary>
        /// Menu tile backgrounds share the "BG_Dungeon_" start, but their last words (Story,
        /// TatoomTower, Day) differ from the field words. Search the assets by these strings, not
        /// by the field names.
        /// </summary>
        public static readonly string PATH_IMG_DUNGEONMAIN_STORYDUNGEON_ICON = "BG_Dungeon_Story";
        public static readonly string PATH_IMG_DUNGEONMAIN_TABOOTOWER_ICON = "BG_Dungeon_TatoomTower";
        public static readonly string PATH_IMG_DUNGEONMAIN_COLLECTINGDUNGEON_ICON = "BG_Dungeon_Day";

        /// <summary>
        /// PvP menu tiles share the "BG_Battle_" start. The arena field uses "Pvp" and the guild
        /// match field uses "GuildArena".
        /// </summary>
        public static readonly string PATH_IMG_PVPMAIN_ARENA = "BG_Battle_Pvp";
        public static readonly string PATH_IMG_PVPMAIN_GUILDRACE = "BG_Battle_GuildRace";
        public static readonly string PATH_IMG_PVPMAIN_GUILDMATCH = "BG_Battle_GuildArena";

        /// <summary>
        /// Tower pieces run from Part00 (bottom) to Part03 (top). Only the two middle pieces,
        /// Part01 and Part02, have "_Lock" variants, so the base and top have no locked sprite.
        /// </summary>
        public static readonly string PATH_IMG_TOWER_BOTTOM = "Tower_Part00";
        public static readonly string PATH_IMG_TOWER_TOP = "Tower_Part03";
        public static readonly string PATH_IMG_TOWER_MID_01 = "Tower_Part01";
        public static readonly string PATH_IMG_TOWER_MID_10 = "Tower_Part02";
        public static readonly string PATH_IMG_TOWER_LOCKED_01 = "Tower_Part01_Lock";
        public static readonly string PATH_IMG_TOWER_LOCKED_10 = "Tower_Part02_Lock";

        /// <summary>
        /// Sound names have no folder or extension. The title music is "BGM_Ed", not a name
        /// containing Title.
        /// </summary>
        public static readonly string PATH_SND_BGM = "BGM_Sound";
        public static readonly string PATH_SND_BGM_TITLE = "BGM_Ed";
        public static readonly string PATH_SND_BGM_LOBBY = "BGM_Lobby";
        /// <summary>
        /// The stage clear sound starts with "Amb_", not the "BGM_" start of the music names above.
        /// </summary>
        public static readonly string PATH_SND_AMB_STAGE_CLEAR = "Amb_StageClear";
        
        /// <summary>
        /// The mail-buff field points at "Icon_GemUp". The three shop tags all start with
        /// "Tag_Equip": HOT is the bare name, and NEW and EVENT add "_Sub" and "_Sub2".
        /// </summary>
        public static readonly string PATH_IMG_SHOP_BUFF_GOLD_ICON = "Icon_GoldUp";
        public static readonly string PATH_IMG_SHOP_BUFF_EXP_ICON = "Icon_ExpUp";
        public static readonly string PATH_IMG_SHOP_BUFF_MAIL_ICON ="Icon_GemUp";
        public static readonly string PATH_IMG_SHOP_TAG_HOT = "Tag_Equip";
        public static readonly string PATH_IMG_SHOP_TAG_NEW = "Tag_Equip_Sub";
        public static readonly string PATH_IMG_SHOP_TAG_EVENT = "Tag_Equip_Sub2";

        /// <summary>
        /// Twenty loading image names, "Image_Loading_001" to "Image_Loading_020". Any index from 0
        /// to PATH_IMG_LOADING.Length - 1 (19) selects one. readonly fixes only the array
        /// reference, so any code can still overwrite its elements.
        /// </summary>
        public static readonly string[] PATH_IMG_LOADING = {
                                                              "Image_Loading_001",
                                                              "Image_Loading_002",
                                                              "Image_Loading_003",
                                                              "Image_Loading_004",
                                                              "Image_Loading_005",
                                                              "Image_Loading_006",
                                                              "Image_Loading_007",
                                                              "Image_Loading_008",
                                                              "Image_Loading_009",
                                                              "Image_Loading_010",
                                                              "Image_Loading_011",
                                                              "Image_Loading_012",
                                                              "Image_Loading_013",
                                                              "Image_Loading_014",
                                                              "Image_Loading_015",
                                                              "Image_Loading_016",
                                                              "Image_Loading_017",
                                                              "Image_Loading_018",
                                                              "Image_Loading_019",
                                                              "Image_Loading_020"
                                                          };

        //----------------------------------------------------------------------
        // patch table version
        //----------------------------------------------------------------------
        public static readonly string PATCH_VERSION_TABLE_FILE_NAME = "PatchVersionTable";                      // 付系 滚傈
        /// <summary>
        /// The root tag has the same text as the table file name but is a separate field, so
        /// renaming one does not rename the other.
        /// </summary>
        public static readonly string PATCH_VERSION_TABLE_TAG_XML_ROOT = "PatchVersionTable";
        /// <summary>
        /// Element name for a patch version, distinct from the PatchVersionTable root name.
        /// </summary>
        public static readonly string PATCH_VERSION_TABLE_TAG_XML_PATCH_VERSION = "PatchVersion";

        //----------------------------------------------------------------------
        // client config
        //----------------------------------------------------------------------
        public static readonly string CLIENT_CONFIG_TABLE_FILE_NAME = "ClientConfigTable";                      // 努扼捞攫飘 汲沥 滚傈
        /// <summary>
        /// Same pattern as the patch table: the root tag text equals the file name. The singular
        /// "ClientConfig" is the element tag under the "ClientConfigTable" root name.
        /// </summary>
        public static readonly string CLIENT_CONFIG_TABLE_TAG_XML_ROOT = "ClientConfigTable";
        public static readonly string CLIENT_CONFIG_TABLE_TAG_XML_CLIENT_CONFIG = "ClientConfig";

        //----------------------------------------------------------------------
        // bundle url
        //----------------------------------------------------------------------
        public static readonly string BUNDLE_URL_TABLE_FILE_NAME = "BundleUrlTable";
        /// <summary>
        /// Same pattern again: the root tag is "BundleUrlTable", equal to the file name, and
        /// "BundleFile" is the tag for a bundle entry.
        /// </summary>
        public static readonly string BUNDLE_URL_TABLE_TAG_XML_ROOT = "BundleUrlTable";
        public static readonly string BUNDLE_URL_TABLE_TAG_XML_BUNDLE_FILE = "BundleFile";

        /// <summary>
        /// The CDN address is built from three parts joined in order: root, then service, then
        /// platform. The later two start with '/', so the root must not end with one or the joined
        /// address gets "//".
        /// </summary>
        public static readonly string CDN_URL_ROOT = "http://cdn.example/bundles";
        /// <summary>
        /// The service part is a fixed "/Live" literal, and nothing here chooses another service
        /// value.
        /// </summary>
        public static readonly string CDN_URL_SERVICE = "/Live";
        /// <summary>
        /// The platform part is a literal, so changing platform means editing this line; it is not
        /// taken from the device at run time.
        /// </summary>
        public static readonly string CDN_URL_FLATFORM = "/Android";         // iOS : /iOS, Android : /Android, WiLink : /WiLink, WiLink_iOS : /WiLink_iOS

        //----------------------------------------------------------------------
        // extension
        //----------------------------------------------------------------------
        public static readonly string BUNDLE_EXTENSION = ".pjs";
        /// <summary>
        /// Extensions keep their leading dot, so a base name and an extension join directly:
        /// "Scene" + SCENE_EXTENSION gives "Scene.unity". BUNDLE_EXTENSION ".pjs" is this game's
        /// own bundle suffix. ".prefab", ".anim" and ".unity" are Unity asset suffixes.
        /// </summary>
        public static readonly string PREFAB_EXTENSION = ".prefab";
        public static readonly string CSV_EXTENSION = ".csv";
        public static readonly string XML_EXTENSION = ".xml";
        public static readonly string ANIM_EXTENSION = ".anim";
        /// <summary>
        /// ".png" is the only image extension defined here.
        /// </summary>
        public static readonly string PNG_EXTENSION = ".png";
        public static readonly string SCENE_EXTENSION = ".unity";

        //----------------------------------------------------------------------
        // Warning
        //----------------------------------------------------------------------
        public static readonly string ERROR_BUNDLE_DUPLICATE_LOAD = "Cannot load cached AssetBundle. A file of the same name is already loaded from another AssetBundle.";

        //----------------------------------------------------------------------
        // prefab list
        //----------------------------------------------------------------------
        public static readonly Dictionary<Type, string> URL_ENTRY_PREFAB = new Dictionary<Type, string>()
        {
            //----------------------------------------------------------------------
            // Etc
            //----------------------------------------------------------------------
            { typeof(UIEntry_DeckSetMark), "Lobby/Etc/UI_Entry_DeckSetMark" },

            //----------------------------------------------------------------------
            // Mail
            //----------------------------------------------------------------------
            { typeof(UIEntry_MailOne), "Lobby/Mail/UI_Entry_MailOne" },
            { typeof(UIEntry_ChatLine), "Lobby/Chat/UI_Entry_ChatLine" },

            //----------------------------------------------------------------------
            // Help
            //----------------------------------------------------------------------
            { typeof(UIEntry_HelpSubHero), "Lobby/Help/UI_Entry_HelpSubHero" },
            { typeof(UIEntry_HelpSubSkill), "Lobby/Help/UI_Entry_HelpSubSkill" },
            { typeof(UIEntry_HelpSubItem), "Lobby/Help/UI_Entry_HelpSubItem" },
            { typeof(UIEntry_HelpSubStage), "Lobby/Help/UI_Entry_HelpSubStage" },
            { typeof(UIEntry_HelpSubCommunity), "Lobby/Help/UI_Entry_HelpSubCommunity" },

            //----------------------------------------------------------------------
            // Skill, Item
            //----------------------------------------------------------------------
            { typeof(UIEntry_SkillEntity), "Lobby/Skill/UI_Entry_SkillEntity" },
            { typeof(UIEntry_SkillSlot), "Lobby/Skill/UI_Entry_SkillSlot" },
            { typeof(UIEntry_SkillCard), "Lobby/Skill/UI_Entry_SkillCard" },
            { typeof(UIEntry_ItemEntity), "Lobby/Item/UI_Entry_ItemEntity" },
            { typeof(UIEntry_ItemSlot), "Lobby/Item/UI_Entry_ItemSlot" },
            { typeof(UIEntry_ItemNew), "Lobby/Item/UI_Entry_ItemNew" },
            { typeof(UIEntry_CharacterCostume), "Lobby/Costume/UI_Entry_CharacterCostume" },

            //----------------------------------------------------------------------
            // Record
            //----------------------------------------------------------------------
            { typeof(UIEntry_ItemSubOptionText), "Lobby/Record/UI_Entry_ItemSubOptionText" },
            { typeof(UIEntry_RecordReward), "Lobby/Record/UI_Entry_RecordReward" },
            { typeof(UIEntry_RecordRewardSlot), "Lobby/Record/UI_Entry_RecordRewardSlot" },
            { typeof(UIEntry_RecordGroupReward), "Lobby/Record/UI_Entry_RecordGroupReward" },
            { typeof(UIEntry_RecordGroupRewardSlot), "Lobby/Record/UI_Entry_RecordGroupRewardSlot" },

            //----------------------------------------------------------------------
            // Mission
            //----------------------------------------------------------------------
            { typeof(UIEntry_MissionTask), "Lobby/Mission/UI_Entry_MissionTask" },

            //----------------------------------------------------------------------
            // Friend
            //----------------------------------------------------------------------
            { typeof(UIEntry_FriendOne), "Lobby/Friend/UI_Entry_FriendOne" },
            { typeof(UIEntry_FriendInvite), "Lobby/Friend/UI_Entry_FriendInvite" },

            //----------------------------------------------------------------------
            // Guild
            //----------------------------------------------------------------------
            { typeof(UIEntry_GuildAdmin), "Lobby/Guild/UI_Entry_GuildAdmin" },
            { typeof(UIEntry_GuildAttendance), "Lobby/Guild/UI_Entry_GuildAttendance" },
            { typeof(UIEntry_GuildEmblem), "Lobby/Guild/UI_Entry_GuildEmblem" },
            { typeof(UIEntry_GuildHistory), "Lobby/Guild/UI_Entry_GuildHistory" },
            { typeof(UIEntry_GuildMember), "Lobby/Guild/UI_Entry_GuildMember" },
            { typeof(UIEntry_GuildRequest), "Lobby/Guild/UI_Entry_GuildRequest" },
            { typeof(UIEntry_GuildSearch), "Lobby/Guild/UI_Entry_GuildSearch" },

            //----------------------------------------------------------------------
            // Shop
            //----------------------------------------------------------------------
            { typeof(UIEntry_ShopGoods), "Lobby/Shop/UI_Entry_ShopGoods" },
            { typeof(UIEntry_ShopGoodsPackage), "Lobby/Shop/UI_Entry_ShopGoodsPackage" },

            //----------------------------------------------------------------------
            // Stage
            //----------------------------------------------------------------------
            { typeof(UIEntry_StageStartFriend), "Lobby/Stage/UI_Entry_StageStartFriend" },
            { typeof(UIEntry_StageStartReward), "Lobby/Stage/UI_Entry_StageStartReward" },
            { typeof(UIEntry_StageSkillRank), "Lobby/Stage/UI_Entry_StageSkillRank" },

            //----------------------------------------------------------------------
            // Adventure
            //----------------------------------------------------------------------
            { typeof(UIEntry_AdventureStage), "Lobby/Adventure/UI_Entry_AdventureStage" },
            { typeof(UIEntry_AdventureStory), "Lobby/Adventure/UI_Entry_AdventureStory" },

            //----------------------------------------------------------------------
            // Dungeon
            //----------------------------------------------------------------------
            { typeof(UIEntry_StoryDungeonStage), "Lobby/Dungeon/StoryDungeon/UI_Entry_StoryDungeonStage" },
            { typeof(UIEntry_TabooTowerFloor), "Lobby/Dungeon/TabooTower/UI_Entry_TabooTowerFloor" },
            { typeof(UIEntry_CollectingDungeonStage), "Lobby/Dungeon/CollectingDungeon/UI_Entry_CollectingDungeonStage" },

            //----------------------------------------------------------------------
            // Pvp
            //----------------------------------------------------------------------
            { typeof(UIEntry_ArenaRank), "Lobby/Pvp/Arena/UI_Entry_ArenaRank" },
            { typeof(UIEntry_ArenaRewardRank), "Lobby/Pvp/Arena/UI_Entry_ArenaRewardRank" },

            { typeof(UIEntry_GuildRaceRank), "Lobby/Pvp/GuildRace/UI_Entry_GuildRaceRank" },
            { typeof(UIEntry_GuildRaceRewardInfo), "Lobby/Pvp/GuildRace/UI_Entry_GuildRaceRewardInfo" },
            { typeof(UIEntry_GuildRaceRewardList), "Lobby/Pvp/GuildRace/UI_Entry_GuildRaceRewardList" },

            { typeof(UIEntry_GuildMatchUpGuild), "Lobby/Pvp/GuildMatchUp/UI_Entry_GuildMatchUpGuild" },
            { typeof(UIEntry_GuildMatchUpMember), "Lobby/Pvp/GuildMatchUp/UI_Entry_GuildMatchUpMember" },
            { typeof(UIEntry_GuildMatchUpOpponent), "Lobby/Pvp/GuildMatchUp/UI_Entry_GuildMatchUpOpponent" },
            { typeof(UIEntry_GuildMatchUpRewardSeasonRank), "Lobby/Pvp/GuildMatchUp/UI_Entry_GuildMatchUpRewardSeasonRank" },
            { typeof(UIEntry_GuildMatchUpRewardSeasonHonor), "Lobby/Pvp/GuildMatchUp/UI_Entry_GuildMatchUpRewardSeasonHonor" },
            { typeof(UIEntry_GuildMatchUpHistory), "Lobby/Pvp/GuildMatchUp/UI_Entry_GuildMatchUpHistory" },
        };

        /// <summary>
        /// Atlas paths follow the pattern "UI/Atlas/&lt;kind&gt;/ATL_&lt;kind&gt;", so Icon_Shop
        /// maps to "UI/Atlas/Icon_Shop/ATL_Icon_Shop". The UI entry map above is keyed by exact
        /// System.Type, so a subclass finds no entry for its base class. All these maps are
        /// collection initializers: a repeated key makes Add throw while Const is initialized, and
        /// every later access to any Const field then fails with TypeInitializationException.
        /// </summary>
        public static readonly Dictionary<eUIAtlasType, string> URL_ATLAS_PREFAB = new Dictionary<eUIAtlasType, string>()
        {
            { eUIAtlasType.Button_Common, "UI/Atlas/Button_Common/ATL_Button_Common" },
            { eUIAtlasType.Button_Lobby, "UI/Atlas/Button_Lobby/ATL_Button_Lobby" },
            { eUIAtlasType.Frame_Common, "UI/Atlas/Frame_Common/ATL_Frame_Common" },
            { eUIAtlasType.Frame_Cover, "UI/Atlas/Frame_Cover/ATL_Frame_Cover" },
            { eUIAtlasType.Frame_Lobby, "UI/Atlas/Frame_Lobby/ATL_Frame_Lobby" },
            { eUIAtlasType.Frame_Lobby_02, "UI/Atlas/Frame_Lobby_02/ATL_Frame_Lobby_02" },
            { eUIAtlasType.Frame_Battle, "UI/Atlas/Frame_Battle/ATL_Frame_Battle" },
            { eUIAtlasType.Frame_NPC_01, "UI/Atlas/Frame_NPC_01/ATL_Frame_NPC_01" },
            { eUIAtlasType.Frame_Tutorial_01, "UI/Atlas/Frame_Tutorial_01/ATL_Frame_Tutorial_01" },
            { eUIAtlasType.Frame_SkillCard_01, "UI/Atlas/Frame_SkillCard_01/ATL_Frame_SkillCard_01" },
            { eUIAtlasType.Icon_SkillSword, "UI/Atlas/Icon_SkillSword/ATL_Icon_SkillSword" },
            { eUIAtlasType.Icon_SkillBow, "UI/Atlas/Icon_SkillBow/ATL_Icon_SkillBow" },
            { eUIAtlasType.Icon_SkillPistol, "UI/Atlas/Icon_SkillPistol/ATL_Icon_SkillPistol" },
            { eUIAtlasType.Icon_SkillStaff, "UI/Atlas/Icon_SkillStaff/ATL_Icon_SkillStaff" },
            { eUIAtlasType.Icon_SkillBlade, "UI/Atlas/Icon_SkillBlade/ATL_Icon_SkillBlade" },
            { eUIAtlasType.Icon_SkillGauntlet, "UI/Atlas/Icon_SkillGauntlet/ATL_Icon_SkillGauntlet" },
            { eUIAtlasType.Icon_SkillMaterial, "UI/Atlas/Icon_SkillMaterial/ATL_Icon_SkillMaterial" },
            { eUIAtlasType.Icon_ItemWeapon, "UI/Atlas/Icon_ItemWeapon/ATL_Icon_ItemWeapon" },
            { eUIAtlasType.Icon_ItemMaterial, "UI/Atlas/Icon_ItemMaterial/ATL_Icon_ItemMaterial" },
            { eUIAtlasType.Icon_ItemArmorAcc, "UI/Atlas/Icon_ItemArmorAcc/ATL_Icon_ItemArmorAcc" },
            { eUIAtlasType.Icon_Costume, "UI/Atlas/Icon_Costume/ATL_Icon_Costume" },
            { eUIAtlasType.Icon_Guild, "UI/Atlas/Icon_Guild/ATL_Icon_Guild" },
            { eUIAtlasType.Icon_Rank, "UI/Atlas/Icon_Rank/ATL_Icon_Rank" },
            { eUIAtlasType.Icon_StoryDungeonBoss, "UI/Atlas/Icon_StoryDungeonBoss/ATL_Icon_StoryDungeonBoss" },
            { eUIAtlasType.Icon_Reward, "UI/Atlas/Icon_Reward/ATL_Icon_Reward" },
            { eUIAtlasType.Icon_Shop, "UI/Atlas/Icon_Shop/ATL_Icon_Shop" },
        };

        /// <summary>
        /// Panel paths are keyed by panel kind. Character creation sits in its own folder, lobby
        /// screens under "Lobby/" and in-battle screens under "Battle/". Indexing with a kind that
        /// has no entry throws KeyNotFoundException, while TryGetValue returns false. readonly only
        /// stops reassignment of the field; Add and Remove still change the map's contents.
        /// </summary>
        public static readonly Dictionary<eUIPanelType, string> URL_PANEL_PREFAB = new Dictionary<eUIPanelType, string>()
        {
            //----------------------------------------------------------------------
            // CharacterCreate
            //----------------------------------------------------------------------
            { eUIPanelType.CharacterCreate, "CharacterCreate/UI_Panel_CharacterCreate" },

            //----------------------------------------------------------------------
            // Lobby
            //---------------------------------------------------------------------- 
            { eUIPanelType.LobbyMain, "Lobby/Main/UI_Panel_LobbyMain" },
            { eUIPanelType.TopMenu, "Lobby/Main/UI_Panel_TopMenu" },
            { eUIPanelType.VisitMain, "Lobby/Main/UI_Panel_VisitMain" },

            { eUIPanelType.MailMain, "Lobby/Mail/UI_Panel_MailMain" },
            { eUIPanelType.ChatMain, "Lobby/Chat/UI_Panel_ChatMain" },
            { eUIPanelType.HelpMain, "Lobby/Help/UI_Panel_HelpMain" },

            { eUIPanelType.SkillMain, "Lobby/Skill/UI_Panel_SkillMain" },
            { eUIPanelType.SkillDetail, "Lobby/Skill/UI_Panel_SkillDetail" },
            { eUIPanelType.SkillUpgrade, "Lobby/Skill/UI_Panel_SkillUpgrade" },
            
            { eUIPanelType.ItemMain, "Lobby/Item/UI_Panel_ItemMain" },
            { eUIPanelType.ItemDetail, "Lobby/Item/UI_Panel_ItemDetail" },
            { eUIPanelType.ItemUpgrade, "Lobby/Item/UI_Panel_ItemUpgrade" },
            
            { eUIPanelType.CharacterTalent, "Lobby/Talent/UI_Panel_CharacterTalent" },
            { eUIPanelType.CharacterCostume, "Lobby/Costume/UI_Panel_CharacterCostume" },
            
            { eUIPanelType.RecordSkill, "Lobby/Record/UI_Panel_RecordSkill" },
            { eUIPanelType.RecordItem, "Lobby/Record/UI_Panel_RecordItem" },
            { eUIPanelType.SkillSpec, "Lobby/Record/UI_Panel_SkillSpec" },
            { eUIPanelType.RecordReward, "Lobby/Record/UI_Panel_RecordReward" },
            
            { eUIPanelType.MissionMain, "Lobby/Mission/UI_Panel_MissionMain" },
            { eUIPanelType.FriendMain, "Lobby/Friend/UI_Panel_FriendMain" },
            { eUIPanelType.GuildMain, "Lobby/Guild/UI_Panel_GuildMain" },
            { eUIPanelType.GuildVisit, "Lobby/Guild/UI_Panel_GuildVisit" },
            
            { eUIPanelType.ShopMain, "Lobby/Shop/UI_Panel_ShopMain" },

            { eUIPanelType.StageStart, "Lobby/Stage/UI_Panel_StageStart" },
            { eUIPanelType.StageSkillRank, "Lobby/Stage/UI_Panel_StageSkillRank" },

            { eUIPanelType.AdventureMain, "Lobby/Adventure/UI_Panel_AdventureMain" },
            
            { eUIPanelType.DungeonMain, "Lobby/Stage/UI_Panel_DungeonMain" },
            { eUIPanelType.StoryDungeon, "Lobby/Dungeon/StoryDungeon/UI_Panel_StoryDungeon" },
            { eUIPanelType.TabooTower, "Lobby/Dungeon/TabooTower/UI_Panel_TabooTower" },
            { eUIPanelType.CollectingDungeon, "Lobby/Dungeon/CollectingDungeon/UI_Panel_CollectingDungeon" },
            { eUIPanelType.ExamTower, "Lobby/Dungeon/ExamTower/UI_Panel_ExamTower" },

            { eUIPanelType.PvpMain, "Lobby/Stage/UI_Panel_PvpMain" },
            { eUIPanelType.Arena, "Lobby/Pvp/Arena/UI_Panel_Arena" },
            { eUIPanelType.GuildRace, "Lobby/Pvp/GuildRace/UI_Panel_GuildRace" },
            { eUIPanelType.GuildRaceDetail, "Lobby/Pvp/GuildRace/UI_Panel_GuildRaceDetail" },
            { eUIPanelType.GuildMatchUp, "Lobby/Pvp/GuildMatchUp/UI_Panel_GuildMatchUp" },
            { eUIPanelType.GuildMatchUpSelect, "Lobby/Pvp/GuildMatchUp/UI_Panel_GuildMatchUpSelect" },
            { eUIPanelType.GuildMatchUpStart, "Lobby/Pvp/GuildMatchUp/UI_Panel_GuildMatchUpStart" },

            //----------------------------------------------------------------------
            // Ingame
            //----------------------------------------------------------------------
            { eUIPanelType.StageHUD, "Battle/Stage/UI_Panel_StageHUD" },
            { eUIPanelType.StageBegin, "Battle/Stage/UI_Panel_StageBegin" },
            { eUIPanelType.StageBoss, "Battle/Stage/UI_Panel_StageBoss" },
            { eUIPanelType.StageResultDefeat, "Battle/Stage/UI_Panel_StageResultDefeat" },
            { eUIPanelType.StageResultClear, "Battle/Stage/UI_Panel_StageResultClear" },            
            { eUIPanelType.StageGuildBuff, "Battle/Stage/UI_Panel_StageGuildBuff" },

            { eUIPanelType.ArenaHUD, "Battle/Arena/UI_Panel_ArenaHUD" },
            { eUIPanelType.ArenaBegin, "Battle/Arena/UI_Panel_ArenaBegin" },
            { eUIPanelType.ArenaResultLose, "Battle/Arena/UI_Panel_ArenaResultLose" },
            { eUIPanelType.ArenaResultWin, "Battle/Arena/UI_Panel_ArenaResultWin" },
            
            { eUIPanelType.GuildRaceResult, "Battle/GuildRace/UI_Panel_GuildRaceResult" },
        };

        /// <summary>
        /// Popup paths are grouped by folder: "Start/" for first-run popups,
        /// "Lobby/&lt;feature&gt;/" for lobby popups, "Battle/Stage/" for popups during a stage,
        /// and "Common/" for the tutorial, global notice and review popups. File names need not
        /// equal key names: AttendanceConsecutive maps to "UI_Popup_Attendance_Consecutive".
        /// </summary>
        public static readonly Dictionary<eUIPopupType, string> URL_POPUP_PREFAB = new Dictionary<eUIPopupType, string>()
        {
            //----------------------------------------------------------------------
            // Start
            //----------------------------------------------------------------------
            { eUIPopupType.NickNameCreate, "Start/UI_Popup_NickNameCreate" },
            { eUIPopupType.UserPolicy, "Start/UI_Popup_UserPolicy" },
            { eUIPopupType.NoticeEvent, "Start/UI_Popup_NoticeEvent" },
            { eUIPopupType.NoticeGame, "Start/UI_Popup_NoticeGame" },
            
            //----------------------------------------------------------------------
            // Lobby
            //---------------------------------------------------------------------- 
            { eUIPopupType.CharacterStatus, "Lobby/Etc/UI_Popup_CharacterStatus" },
            { eUIPopupType.NoticeBoard, "Lobby/Etc/UI_Popup_NoticeBoard" },
            { eUIPopupType.QuitGame, "Lobby/Etc/UI_Popup_QuitGame" },
            { eUIPopupType.LobbyOption, "Lobby/Etc/UI_Popup_LobbyOption" },
            { eUIPopupType.Coupon, "Lobby/Etc/UI_Popup_Coupon" },

            { eUIPopupType.Attendance, "Lobby/Attendance/UI_Popup_Attendance" },
            { eUIPopupType.AttendanceConsecutive, "Lobby/Attendance/UI_Popup_Attendance_Consecutive" },
            { eUIPopupType.AttendanceAccrue, "Lobby/Attendance/UI_Popup_Attendance_Accrue" },

            { eUIPopupType.HotTimeEvent, "Lobby/Event/UI_Popup_HotTimeEvent" },

            { eUIPopupType.ChatChannel, "Lobby/Chat/UI_Popup_ChatChannel" },   
            { eUIPopupType.ChatCharacterInfo, "Lobby/Chat/UI_Popup_ChatCharacterInfo" },   
            
            { eUIPopupType.SkillSelect, "Lobby/Mail/UI_Popup_SkillSelect" },
            { eUIPopupType.RewardConfirm, "Lobby/Mail/UI_Popup_RewardConfirm" },
            
            { eUIPopupType.SkillStorageExtend, "Lobby/Skill/UI_Popup_SkillStorageExtend" },   
            { eUIPopupType.SkillSell, "Lobby/Skill/UI_Popup_SkillSell" },
            { eUIPopupType.SkillCombine, "Lobby/Skill/UI_Popup_SkillCombine" },   
            { eUIPopupType.SkillReinforce, "Lobby/Skill/UI_Popup_SkillReinforce" },   
            { eUIPopupType.SkillCraft, "Lobby/Skill/UI_Popup_SkillCraft" },   
            { eUIPopupType.SkillForum, "Lobby/Skill/UI_Popup_SkillForum" },   

            { eUIPopupType.ItemStorageExtend, "Lobby/Item/UI_Popup_ItemStorageExtend" },
            { eUIPopupType.ItemSell, "Lobby/Item/UI_Popup_ItemSell" },
            { eUIPopupType.ItemEvolution, "Lobby/Item/UI_Popup_ItemEvolution" },
            { eUIPopupType.ItemReinforce, "Lobby/Item/UI_Popup_ItemReinforce" },
            { eUIPopupType.ItemPromotion, "Lobby/Item/UI_Popup_ItemPromotion" },
           
            { eUIPopupType.CharacterTalentConfirm, "Lobby/Talent/UI_Popup_CharacterTalentConfirm" },
            { eUIPopupType.CharacterTalentResult, "Lobby/Talent/UI_Popup_CharacterTalentResult" },
            { eUIPopupType.CharacterTalentReset, "Lobby/Talent/UI_Popup_CharacterTalentReset" },
            
            { eUIPopupType.CharacterCostumeBuy, "Lobby/Costume/UI_Popup_CharacterCostumeBuy" },
            
            { eUIPopupType.ItemSpec, "Lobby/Record/UI_Popup_ItemSpec" },
            { eUIPopupType.RecordGroupReward, "Lobby/Record/UI_Popup_RecordGroupReward" },

            { eUIPopupType.GuildCreate, "Lobby/Guild/UI_Popup_GuildCreate" },
            { eUIPopupType.GuildLevelUp, "Lobby/Guild/UI_Popup_GuildLevelUp" },   
            { eUIPopupType.GuildAttendance, "Lobby/Guild/UI_Popup_GuildAttendance" },   
            { eUIPopupType.GuildSkillLevelUp, "Lobby/Guild/UI_Popup_GuildSkillLevelUp" },   
            { eUIPopupType.GuildSkillSuccess, "Lobby/Guild/UI_Popup_GuildSkillSuccess" },   
            { eUIPopupType.GuildBuffLevelUp, "Lobby/Guild/UI_Popup_GuildBuffLevelUp" },  
            
            { eUIPopupType.ShopBuy, "Lobby/Shop/UI_Popup_ShopBuy" },
            { eUIPopupType.PopupPackageGroup, "Lobby/Shop/UI_Popup_PopupPackageGroup" },
            { eUIPopupType.PopupPackage, "Lobby/Shop/UI_Popup_PopupPackage" },

            { eUIPopupType.GambleSkillOne, "Lobby/Gamble/UI_Popup_GambleSkillOne" },
            { eUIPopupType.GambleSkillEleven, "Lobby/Gamble/UI_Popup_GambleSkillEleven" },
            { eUIPopupType.GambleItemOne, "Lobby/Gamble/UI_Popup_GambleItemOne" },
            { eUIPopupType.GambleItemEleven, "Lobby/Gamble/UI_Popup_GambleItemEleven" },

            { eUIPopupType.StageStartFriendList, "Lobby/Stage/UI_Popup_StageStartFriendList" },   
            { eUIPopupType.StageStartCheck, "Lobby/Stage/UI_Popup_StageStartCheck" },   
            { eUIPopupType.StageStartDetail, "Lobby/Stage/UI_Popup_StageStartDetail" },   
            { eUIPopupType.AutoStart, "Lobby/Stage/UI_Popup_AutoStart" },   

            { eUIPopupType.PvpRewardResult, "Lobby/Pvp/Common/UI_Popup_PvpRewardResult" },

            { eUIPopupType.ArenaReward, "Lobby/Pvp/Arena/UI_Popup_ArenaReward" },

            { eUIPopupType.GuildRaceReward, "Lobby/Pvp/GuildRace/UI_Popup_GuildRaceReward" },
            
            { eUIPopupType.GuildMatchUpReward, "Lobby/Pvp/GuildMatchUp/UI_Popup_GuildMatchUpReward" },
            { eUIPopupType.GuildMatchUpHistory, "Lobby/Pvp/GuildMatchUp/UI_Popup_GuildMatchHistory" },
            
            //----------------------------------------------------------------------
            // ingame
            //----------------------------------------------------------------------
            { eUIPopupType.StagePause, "Battle/Stage/UI_Popup_StagePause" },

            { eUIPopupType.StageOption, "Battle/Stage/UI_Popup_StageOption" },
            
            { eUIPopupType.StageResultFail, "Battle/Stage/UI_Popup_StageResultFail" },

            { eUIPopupType.TutorialMain, "Common/UI_Popup_TutorialMain" },
            { eUIPopupType.GlobalNotice, "Common/UI_Popup_GlobalNotice" },
            { eUIPopupType.Review, "Common/UI_Popup_Review" },
        };

        /// <summary>
        /// Declared long so it compares with byte counts above int range without overflow.
        /// 2097152000 = 2000 × 1048576, which is 2000 MiB, 48 MiB short of 2 GiB (2147483648).
        /// </summary>
        public static readonly long MAX_AVAILABLE_DISK_SPACE = 2097152000;  // 2GB : 何练 恐 啊瓷茄 酿肩 矾蜡肺 菲贰 叼胶农22 力茄爱

        public static readonly float NET_SEND_PACKET_DELAY_TIME = 0.2f;                                 // 惯青 贸府 林扁 矫埃(窜困绰 弧).
        public static readonly float NET_PACKET_SENDING_TIME_OUT_SEC = 15.0f;                           // how many seconds til timeout
        
        /// <summary>
        /// Chat reconnection timings: a reset value of 1.0, a retry value of 2.0 and a limit of
        /// 30.0. The limit is fifteen times the retry value.
        /// </summary>
        public static readonly float NET_CHAT_RETRY_CONNECT_TIME_RESET = 1.0f;
        public static readonly float NET_CHAT_RETRY_CONNECT_TIME = 2.0f;
        public static readonly float NET_CHAT_RETRY_CONNECT_TIME_OUT_SEC = 30.0f;               // 盲泼 力茄 矫埃
        
        /// <summary>
        /// 0 marks an empty skill, so a real skill index of 0 could not be told apart from an empty
        /// slot. ITEM_EMPTY_INDEX below uses 0 the same way for items.
        /// </summary>
        public static readonly int SKILL_EMPTY_INDEX = 0;
        /// <summary>
        /// This level cap is a number, while MAX_SKILL_LEVEL below is the text "MAX", which does
        /// not parse as a number.
        /// </summary>
        public static readonly int SKILL_STD_MAX_LEVEL = 30;                                    // 胶懦狼 搬厩溅 肺拌 矫 惑父捞 家骇窍罚 搬厩 炼扒.
        public static readonly string MAX_SKILL_LEVEL = "MAX";
        /// <summary>
        /// TOP_SKILL_USE_RANKING_COUNT (6) is smaller than MAX_SKILL_USE_RANKING_COUNT (16), and
        /// they are independent fields.
        /// </summary>
        public static readonly int MAX_SKILL_USE_RANKING_COUNT = 16;                            // 秦寸 拳搁(泅犁 4拳搁, 厘厚 8拳搁), 窜 智祈 荐刚俊 蜡傈窜啊 练狼厘厚客 1:1 疙虞秦 贸府秦具.
        public static readonly int TOP_SKILL_USE_RANKING_COUNT = 6;
        
        public static readonly int ITEM_EMPTY_INDEX = 0;
        /// <summary>
        /// Up to three set options per item.
        /// </summary>
        public static readonly int ITEM_SET_OPTION_MAX_COUNT = 3;
        
        public static readonly int ACT_STORY_MAX_COUNT = 18;                                    // 葛樊磐 葛捧 角龋 瘤盔 
        /// <summary>
        /// UI_Entry_Empty has no clone marker. The other four prefixes include "(Clone)", the text
        /// Unity appends when Object.Instantiate copies an object, so they match copies of the
        /// UI_Entry_ItemEntity, UI_Entry_CharacterCostume and adventure entry prefabs listed in
        /// URL_ENTRY_PREFAB. Each ends in '_', so a name built from one continues after that
        /// underscore. Renaming one of those prefabs changes the clone name, and the prefix no
        /// longer matches.
        /// </summary>
        public static readonly string NAME_ENTRY_EMPTY = "UI_Entry_Empty";                      // 谗绊父甸扁..
        public static readonly string NAME_ENTRY_ITEM_ENTITY = "UI_Entry_ItemEntity(Clone)_";   // 谗绊父甸扁..
        public static readonly string NAME_ENTRY_CHARACTER_COSTUME = "UI_Entry_CharacterCostume(Clone)_";         // 谗绊父甸扁..
        public static readonly string NAME_ENTRY_ADVENTURE_STORY = "UI_Entry_AdventureStory(Clone)_";  // 谗绊父甸扁..
        public static readonly string NAME_ENTRY_ADVENTURE_STAGE = "UI_Entry_AdventureStage(Clone)_";  // 谗绊父甸扁..

        /// <summary>
        /// Eight buff icon slots each for adventure and arena. The two counts are separate fields,
        /// so changing one leaves the other at 8.
        /// </summary>
        public static readonly int ADVENTURE_BUFF_ICON_COUNT = 8;                               // 累AP莫篮 弥措迭 俺荐扼 媚捞淋绢 荐沥吧..
        public static readonly int ARENA_BUFF_ICON_COUNT = 8;                                   // 酒饭唱 巩己 滴俺. 艮档咯 荐沥矫 馆靛柳涝阑 愧磊, 胶懦捞涝喊..
        /// <summary>
        /// "Icon_Buff" is a base sprite name. MAX_CHAR_LEVEL holds the same "MAX" text as
        /// MAX_SKILL_LEVEL but is a separate field.
        /// </summary>
        public static readonly string ARENA_ICON_BUFF_STRING = "Icon_Buff";
        public static readonly string MAX_CHAR_LEVEL = "MAX";

        public static readonly int SKILL_MAX_LEVEL_MULTI_COUNT = 2;
        
        /// <summary>
        /// The first tutorial step has value 1, not 0, so a step value of 0 comes before the first
        /// step. The check count is 2.
        /// </summary>
        public static readonly int TUTORIAL_STEP_CHECK_COUNT = 2;
        public static readonly int TUTORIAL_FIRST_STEP_VALUE = 1;
        
        //Min - 捞芒啊 'C'扼函版
        // Max - 捞芒啊 'MAX'扼函版..
        public static readonly string MAX_STAGE_POWER = "MAX";
        
        /// <summary>
        /// -1 marks that no friend help is chosen. Being negative, it never equals a valid
        /// zero-based list index.
        /// </summary>
        public static readonly int EMPTY_FRIEND_HELP_INDEX = -1;

        /// <summary>
        /// A lookup by this value matches only a stage whose index is exactly 13000.
        /// </summary>
        public static readonly int GUILDMATCHUP_WEEKDAY_STAGEINDEX = 13000;
        
        /// <summary>
        /// At most five reward info texts.
        /// </summary>
        public static readonly int MAX_TXT_STAGE_REWARD_INFO = 5;

        /// <summary>
        /// Seven matches the seven System.DayOfWeek values, Sunday (0) to Saturday (6), so
        /// zero-based day indexes run from 0 to 6.
        /// </summary>
        public static readonly int MAX_DAYOFWEEK_COUNT = 7;

        /// <summary>
        /// Limit of two lobby popup packages.
        /// </summary>
        public static readonly int MAX_LOBBY_POPUP_PACAKGE = 2;                                 // 惑痍 菩啦瘤(力拭甫 促篮 困摹俊辑 荤侩卑篮 搬凯捞 促福促) 弥措蔼 : 2 春甫 满目.

        /// <summary>
        /// The buy limit value that stands for unlimited is 0, so a zero limit cannot also mean
        /// that nothing may be bought.
        /// </summary>
        public static readonly int INFINITE_BUY_LIMIT_VALUE = 0;                                // 公茄客脚 力茄俺荐啊 0老 版快

        
        /// <summary>
        /// Zero-based start, so the first target sale popup entry is at index 0.
        /// </summary>
        public static readonly int TARGET_SALE_POPUP_START_INDEX = 0;                           //// 葛乔 昏力 乔捞攫飘 规过俊 累侩窍搁 抛抄 技老ID啊 0捞 登绰デ 熙啊.        

        /// <summary>
        /// Text key for skipping the shop popup for today. Changing this text means data kept under
        /// the old key is no longer found under the new one.
        /// </summary>
        public static readonly string KEY_TODAY_SKIP_POPUP = "PopupShop";

        public static readonly int CHECK_STAGE_ENTRACNE_MAIL_COUNT = 15;
        /// <summary> index that names no stage or tower (UIPanel_StoryDungeon, UIEntry_TabooTowerFloor) </summary>
        public const int INVALIDE_INDEX = -1;


        /// <summary>
        /// Attendance event data starts at index 0, the same zero start as
        /// TARGET_SALE_POPUP_START_INDEX.
        /// </summary>
        public static readonly int EVENT_ATTENDANCE_DATA_START_INDEX = 0;

        /// <summary>
        /// Chat tooltip time of 7.0 and a chat toolbar width cap of 800.0, both floats.
        /// </summary>
        public static readonly float CHAT_TOOLTIP_DIRECTION_TIME = 7.0f;
        public static readonly float MAX_CHAT_TOOLBAR_WIDTH = 800.0f;
        /// <summary>
        /// 1.0 stands for 100%, so percentages are fractions here: 0.25 is 25%, and half of
        /// ONE_HUNDRED_PERCENT is 0.5.
        /// </summary>
        public static readonly float ONE_HUNDRED_PERCENT = 1.0f;                                // 100%..
        
        /// <summary>
        /// 600 seconds is 10 minutes (600 / 60).
        /// </summary>
        public static readonly int REALTIME_EVENT_UPDATE_CHECK_SECOND = 600;                   // 10盒付促 件佣. 力窍弗荐啊 绝阑版快 10盒付促 甘脚 盎脚秦具 窃.
        /// <summary>
        /// Two minute marks, 25 and 55, thirty minutes apart. The trailing comma adds no element,
        /// so Length is 2. As with the loading names, readonly fixes only the array reference and
        /// its elements stay writable.
        /// </summary>
        public static readonly int[] REALTIME_EVENT_SEND_MINUTE = { 25, 55, };                  // 穿利利栏肺 25, 55盒俊 焊辰促敲, 唱吝俊 焊辰扒 力窍沥榜栏肺 倒办具瘤父 老窜篮 沥利利栏肺..


        /// <summary>
        /// Tower indexes start at 0. EMPTY_RESET_GROUP uses -1, which lies below any such index, to
        /// mark no reset group.
        /// </summary>
        public static readonly int MIN_TOWER_INDEX = 0;                                         // QA俊辑 1肺 柳青..        
        public static readonly int EMPTY_RESET_GROUP = -1;                                      // 弊缝 ID啊 登瘤 臼疽酒...


        /// <summary>
        /// 1.0 is the upper end of a normalized 0-to-1 scroll value.
        /// </summary>
        public static readonly float TOPMOST_SCROLL_BAR_VALUE = 1.0f;

    }


    #endregion Const
}
