/*
 * Manages one battle area's monster spawn groups. Placement rows become SpawnGroup and Spawn
 * objects, and the hero entering the sphere trigger loads the first group. A polling coroutine
 * then moves the stage to its next battle field once no group is left. The group list keeps each
 * group ID in the order it first appears in the placement data, and first load, group advance and
 * forced spawning all treat index 0 as the current group. A delayed-spawn state machine watches
 * for a hero standing with nothing to attack. It escalates from replaying server-recorded spawn
 * failures to force-spawning the current group, and it runs only after IsFirstLoad is set, which
 * the trigger handler does on the hero's first entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

namespace DORTATIA
{
    public class BattleField : MonoBehaviour
    {
        /// <summary>
        /// Wait given to WaitForSeconds before each end check; at zero the check repeats on a
        /// following frame rather than after a fixed gap.
        /// </summary>
        private const float END_CHECK_TIME = 0.0f;
        private List<GameObject> _wayPointList;                         //웨이포인트 리스트
        /// <summary>
        /// Holds each group ID once, in order of first appearance in the placement rows. Index 0 is
        /// the current group: NextSpawnGroup removes it, and CheckBattleFieldEnable prunes ended
        /// groups.
        /// </summary>
        private List<GameObject> _monsterSpwanGroupList;                //몬스터 스폰그룹 리스트
        public StageController STAGE_CONTROLLER { get; set; }           //스테이지 컨트롤러
        public BattleFieldInfoData BATTLE_FIELD_INFO { get; set; }      //전투지역 정보
        public Vector3 CENTER_POS { get; set; }                         //전투지역 중앙 좌표
        public SpawnLoader SPAWN_LOADER { get; set; }                   //Spawn 로더
        public SpawnGroupLoader SPAWN_GROUP_LOADER { get; set; }        //Spawn 로더
        public MonsterLoader MONSTER_LOADER { get; set; }               //몬스터 로더
        /// <summary>
        /// Set by OnTriggerEnter on the hero's first entry. Until then the delay state machine and
        /// the forced-spawn methods do nothing, and later entries do not reload monsters.
        /// </summary>
        public bool IsFirstLoad = false;                                //첫 로드 체크

        private int CurrentSpawGroupindex = 0;

        private void Awake()
        {
            // Both lists are created here, so placement and waypoint calls made after Awake can
            // append to them.
            _wayPointList = new List<GameObject>();
            _monsterSpwanGroupList = new List<GameObject>();
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }




        private GameObject returnSpawnGroupObject = null;
        private GameObject returnSpawnObject = null;




        #region Delay_Spawn 지연스폰 처리 관련


        /// <summary>
        /// Time.time of the hero's first entry; Check_Hero_Condition_SpawnDelay ignores the first
        /// BATTLEFIELD_START_TIME seconds after it.
        /// </summary>
        private float fBattleFieldStartTime = 0;
        /// <summary>
        /// Zero means unset; otherwise it is the time SEARCH_SPAWN_DELAY first saw the hero idle,
        /// measured against REQUEST_CHECK_TIME.
        /// </summary>
        private float fSpawnDelayTime = 0;
        /// <summary>
        /// Zero means unset; otherwise it is the time the hero was first seen with nothing in skill
        /// range, measured against SPAWN_DELAY_TIME. It is cleared whenever the hero is dead,
        /// AI-stopped, targeting or has something in range.
        /// </summary>
        private float fAttackableSearchTime = 0;


        /// <summary>
        /// Counts passes through REQUEST_DELAYED_SPAWN. When it exceeds
        /// REQUEST_DELAYSPAWN_LIMITCOUNT, which happens on the fourth pass, the machine escalates
        /// to forcing the current group.
        /// </summary>
        private int iRequestDelaySpawnCount = 0;
        private float BATTLEFIELD_START_TIME = 5.0f;
        private float SPAWN_DELAY_TIME = 3.0f;          //캐릭터가 공격 못할 경우 의심스러운 몬스터 스폰 할 시간
        private float REQUEST_CHECK_TIME = 2.0f;
        private int REQUEST_DELAYSPAWN_LIMITCOUNT = 3;          //지연스폰을 3번까지만 요청

        /// <summary>
        /// Stamped when escalating to REQUEST_ALL_CURRENT_SPAWNGROUP; the forced spawn waits
        /// ALL_SPAWN_WAITING_TIME after it.
        /// </summary>
        private float fStartSetAllSpawnTime = 0;
        private float ALL_SPAWN_WAITING_TIME = 5.0f;

        /// <summary>
        /// Counts forced spawns. Reaching REQUEST_DELAYSPAWN_LIMITCOUNT moves the machine to
        /// SHOW_SPAWNDELAY_ERRORMSG, which zeroes this count again.
        /// </summary>
        private int nExcuteAllSpawnInSpawnGroup = 0;

        /// <summary>
        /// Current step of the delay state machine; every run starts in the searching state.
        /// </summary>
        private SPAWN_DELAY delaySpawnStatus = SPAWN_DELAY.SEARCH_SPAWN_DELAY;



        /// <summary>
        /// Runs one step per call. Traced with the constants: the hero is judged idle after 3 s
        /// with nothing in range, counted only once 5 s have passed since entry. More than 2 s of
        /// idleness then makes one request. Four requests lead to a 5 s wait and a forced spawn of
        /// group 0, and the third forced spawn leads to the error state, which resets to searching.
        /// </summary>
        private void SPAWN_DELAY_PROCESS()
        {
            // Nothing runs before the hero's first entry, because the idle timing is measured from
            // fBattleFieldStartTime, which that entry stamps.
            if (IsFirstLoad == false) { return; }

            // Exactly one case runs per call; a state change made inside it takes effect on the
            // following call.
            switch (delaySpawnStatus)
            {
                case SPAWN_DELAY.SEARCH_SPAWN_DELAY:
                    //무한히 탐색한다. 적 처치하다가 캐릭터가 어려움에 휩쌓일 때 delaySpawn을 다시살림
                    SEARCH_SPAWN_DELAY();
                    break;
                case SPAWN_DELAY.REQUEST_DELAYED_SPAWN:
                    //서버에서 지연스폰 시킨 몬스터가 있는지 찾아서 출현
                    REQUEST_DELAYED_SPAWN();
                    break;
                case SPAWN_DELAY.REQUEST_ALL_CURRENT_SPAWNGROUP:
                    //현재 스폰그룹을 강제스폰 해버림
                    REQUEST_ALL_CURRENT_SPAWNGROUP();
                    break;
                case SPAWN_DELAY.SHOW_SPAWNDELAY_ERRORMSG:
                    //서버에서의 나쁜날. 여러차례 지연서버 실행. 전체 강제 스폰 실행, 그 이후에도 전부소환 딜레이 몹이 있다. 그러므로 이땐 유저에게 오류를 알려버림
                    SHOW_SPAWNDELAY_ERRORMSG();
                    break;
            }
        }

        /// <summary>
        /// 몬스터 현재 스폰그룹 지연스폰이 걸려 있는지 체크
        /// </summary>
        private void SEARCH_SPAWN_DELAY()
        {
            // Searching pauses while no groups remain, or while the stage is an arena, guild match
            // or raid or is in a boss, death, win or end phase. The timers keep their values
            // through these early returns.
            if (Is_ActiveSpawnGroup_In_BattleField() == false) { return; }
            if (Check_GamePlay_Status() == false) { return; }


            //Hero 상태체크
            if (Check_Hero_Condition_SpawnDelay() == false)
            {
                //이번 브레이크 타임 끝
                fSpawnDelayTime = 0;
                // Any moment the hero is not idle clears the idle timer and the request count, so
                // escalation needs an unbroken idle stretch.
                iRequestDelaySpawnCount = 0;
                return;
            }


            // The first idle call stamps the start; later calls measure from it.
            if (fSpawnDelayTime <= 0)
            {
                fSpawnDelayTime = Time.time;

            }




            // Example: stamped at 20.0, a call at 22.1 gives 2.1, which is more than
            // REQUEST_CHECK_TIME, so the state moves to REQUEST_DELAYED_SPAWN.
            float fDelayCheckTime = Time.time - fSpawnDelayTime;
            if (fDelayCheckTime > REQUEST_CHECK_TIME)
            {
                delaySpawnStatus = SPAWN_DELAY.REQUEST_DELAYED_SPAWN;
            }

        }

        /// <summary>
        /// 지속적으로 서버에서 지연스폰 시킨 몬스터가 있는지 체크
        /// </summary>
        private void REQUEST_DELAYED_SPAWN()
        {
            // Without a current trace cluster the request is abandoned and the state returns to
            // searching, without counting a request.
            GamePlayTraceClusterInfo PlayTraceCluster = MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.GetCurrentTraceClusterInfo();
            if (PlayTraceCluster == null) { delaySpawnStatus = SPAWN_DELAY.SEARCH_SPAWN_DELAY; return; }

            // The match below reads MON_SPAWN_FAIL traces as battle field index in U_Index_2nd,
            // spawn group ID in U_Index_3rd and spawn ID in U_Index_4th.
            List<PlayTraceInfo> TraceSpawnFail = PlayTraceCluster.Get_Target_GamePlay(GAMEPLAY_KIND.MON_SPAWN_FAIL);

            if (TraceSpawnFail != null)
            {
                if (TraceSpawnFail.Count > 0)
                {
                    foreach (PlayTraceInfo trace in TraceSpawnFail)
                    {
                        if (trace != null)
                        {
                            // Only traces for this battle field's index are replayed.
                            // Is_Exist_SpawnGroupInfo returns true for any input, so the kind and
                            // the battle field index decide which traces pass.
                            if (trace.Kind == GAMEPLAY_KIND.MON_SPAWN_FAIL && trace.U_Index_2nd == BATTLE_FIELD_INFO.BattleField_Index && Is_Exist_SpawnGroupInfo(trace.U_Index_3rd, trace.U_Index_4th))
                            {
                                // Replays the failed spawn through MonsterSpawn_ForDelay, which
                                // does not look at whether the group has ended.
                                MonsterSpawn_ForDelay(trace.U_Index_3rd, trace.U_Index_4th);
                            }
                        }
                    }
                }
            }

            // Counted even when no trace matched, so every idle window longer than
            // REQUEST_CHECK_TIME adds one request.
            iRequestDelaySpawnCount++;

            // Clearing the idle stamp makes the next SEARCH_SPAWN_DELAY pass start a fresh
            // REQUEST_CHECK_TIME window.
            fSpawnDelayTime = 0;

            // With a limit of 3, counts 1 to 3 go back to searching and the fourth request
            // escalates.
            if (iRequestDelaySpawnCount > REQUEST_DELAYSPAWN_LIMITCOUNT)
            {
                //지연 스폰 체크시간이 지나갔는데 계속 캐릭터가 전투 못함.
                //서버는 스폰그룹으로 만들어서 왔을텐데 혹시 몰라서 강제로 스폰그룹 요청
                fStartSetAllSpawnTime = Time.time;
                delaySpawnStatus = SPAWN_DELAY.REQUEST_ALL_CURRENT_SPAWNGROUP;
            }
            else
            {
                //지연스폰 몬스터가 없다. SEARCH_SPAWN_DELAY 다시 탐색시작
                delaySpawnStatus = SPAWN_DELAY.SEARCH_SPAWN_DELAY;
            }

        }

        private void REQUEST_ALL_CURRENT_SPAWNGROUP()
        {
            // Stays in this state, doing nothing, until ALL_SPAWN_WAITING_TIME has passed since
            // the escalation stamp. For example, stamped at 30.0, spawning happens on the first
            // call after 35.0.
            float fDelayCheckTime = Time.time - fStartSetAllSpawnTime;
            if (fDelayCheckTime > ALL_SPAWN_WAITING_TIME)
            {
                // That call clears the request counters, spawns group 0 and chooses the next state
                // itself.
                All_Monster_Spawn_CurrentSpawnGroup();
            }
        }

        private void SHOW_SPAWNDELAY_ERRORMSG()
        {
            // No message is shown here; this step only resets the forced-spawn count and returns
            // to searching.
            nExcuteAllSpawnInSpawnGroup = 0;
            delaySpawnStatus = SPAWN_DELAY.SEARCH_SPAWN_DELAY;
        }

        #endregion



        #region MonsterSpawn 메소드 관련 함수


        /// <summary>
        /// 몬스터 배치에서 전장에  스폰그룹이 존재하는지 체크
        /// </summary>
        /// <returns></returns>
        private bool Is_ActiveSpawnGroup_In_BattleField()
        {
            // A missing stage controller or an empty group list both count as no active group.
            if (STAGE_CONTROLLER == null) { return false; }

            if (_monsterSpwanGroupList.Count <= 0)
            {
                return false;
            }

            return true;
        }

        private bool Check_GamePlay_Status()
        {
            if (STAGE_CONTROLLER == null) { return false; }
            // Stages without a controller or stage data are not watched, and neither are Arena,
            // GuildMatchUpWeekdays or Raid stages.
            if (STAGE_CONTROLLER.STAGE_INFO_DATA == null) { return false; }

            //일반 던전만 체크
            if (STAGE_CONTROLLER.STAGE_INFO_DATA.Stage_Type == STAGE_TYPE.Arena ||
                STAGE_CONTROLLER.STAGE_INFO_DATA.Stage_Type == STAGE_TYPE.GuildMatchUpWeekdays ||
                STAGE_CONTROLLER.STAGE_INFO_DATA.Stage_Type == STAGE_TYPE.Raid)
            {
                return false;
            }


            // Defaults to true. The listed phases (incoming boss, hero death, win pose, play end,
            // guild race timeout) turn it off, and any other phase keeps the check running.
            bool bCheckCondition = true;
            DUNGEON_PLAY DungeonStatus = STAGE_CONTROLLER.GetDungeonPlay();
            switch (DungeonStatus)
            {
                case DUNGEON_PLAY.INCOMING_BOSS:
                case DUNGEON_PLAY.HERO_DEATH_STATUS:         //디파인 카메라 다이상태
                case DUNGEON_PLAY.HERO_WIN_DIRECTION:        //디파인 캐릭터 승리포즈
                case DUNGEON_PLAY.PLAY_END:
                case DUNGEON_PLAY.GUILDRACE_TIMEOVER:
                    bCheckCondition = false;
                    break;
            }

            return bCheckCondition;
        }



        private bool Check_Hero_Condition_SpawnDelay()
        {
            // The local hero comes from GameObjectManager; a missing object or CharacterObject
            // returns false without touching the idle timer.
            GameObject CharacterObject_obj = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;

            //캐릭터 컨트롤러가 존재하는지.. 게임 준비 완료..?
            if (CharacterObject_obj == null) { return false; }
            CharacterObject characterobj = CharacterObject_obj.GetComponent<CharacterObject>();
            if (characterobj == null) { return false; }
            // A dead, AI-stopped or targeting hero is not idle. Each of these cases resets the
            // attackable timer, so the SPAWN_DELAY_TIME count restarts later.
            if (characterobj.aspBase.HP <= 0)
            {
                fAttackableSearchTime = 0;
                return false;
            }   //캐릭 죽었는지 체크
            if (characterobj.AI.GetAIStop() == true)
            {
                fAttackableSearchTime = 0;
                return false;
            }   //캐릭 듄딜 상태 체크
            if (characterobj.TARGET != null)
            {
                fAttackableSearchTime = 0;
                return false;
            }

            // Objects inside the hero's skill range; an empty list is the only idle signal.
            List<GameObject> AttackAbleList = characterobj.SKILL.GetAttackAbleObject();

            if (AttackAbleList.Count <= 0)
            {
                //스킬 공격범위에 들어온 오브젝트가 없다. 
                //전장이 시작된지3초 이상 지난 상태 체크 || 스폰 몬스터가 3초 이상 걸렸는지 체크
                float fStartBattleFieldCheckTime = Time.time - fBattleFieldStartTime;
                // No judgement is made during the first BATTLEFIELD_START_TIME seconds after
                // entry, and the idle timer is not started in that window.
                if (fStartBattleFieldCheckTime > BATTLEFIELD_START_TIME)
                {
                    if (fAttackableSearchTime <= 0)
                    {
                        fAttackableSearchTime = Time.time;
                    }
                    // Example: entry at 10.0, with nothing in range from 16.0. The stamp becomes
                    // 16.0 and true is first returned after 19.0, and SEARCH_SPAWN_DELAY then
                    // needs more than 2 s more before it requests.
                    float fAttackAbleCheckTime = Time.time - fAttackableSearchTime;
                    if (fAttackAbleCheckTime > SPAWN_DELAY_TIME)
                    {
                        return true;
                    }
                }
            }
            else
            {
                // Something in range restarts the idle count.
                fAttackableSearchTime = 0;
            }

            return false;
        }


        /// <summary>
        /// 중복호출 방지체크..
        /// </summary>
        private bool Is_Exist_SpawnGroupInfo(int SpawnGroupID, int SpawnID)
        {
            // Looks for a group that has not ended, has this group ID and holds a Spawn with this
            // spawn ID. A match returns true, and so does the fall-through after a full search, so
            // every input yields true.
            for (int forint = 0; forint < _monsterSpwanGroupList.Count; forint++)
            {
                if (_monsterSpwanGroupList[forint] != null)
                {
                    SpawnGroup tempSpawnGroup = _monsterSpwanGroupList[forint].GetComponent<SpawnGroup>();
                    if (tempSpawnGroup != null && tempSpawnGroup.IsSpawnGroupEnd == false && tempSpawnGroup.SPAWN_GROUP_ID == SpawnGroupID)
                    {
                        List<GameObject> tempSpawnList = tempSpawnGroup.Get_MonsterSpawnList();
                        if (tempSpawnList != null)
                        {
                            for (int spawnforint = 0; spawnforint < tempSpawnList.Count; spawnforint++)
                            {
                                if (tempSpawnList[spawnforint] != null)
                                {
                                    Spawn spawn = tempSpawnList[spawnforint].GetComponent<Spawn>();
                                    if (spawn != null && spawn.SPAWN_ID == SpawnID)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //체크 실패... 꿍이 있는지 체크불가...Ture
            return true;
        }

        private void All_Monster_Spawn_CurrentSpawnGroup()
        {
            //캐릭터 공격 불능상태가 계속됨.
            if (IsFirstLoad == true)
            {
                // Reached from REQUEST_ALL_CURRENT_SPAWNGROUP after the request count passed the
                // limit. Both counters are cleared before spawning, so the next search starts from
                // zero.
                if (iRequestDelaySpawnCount > REQUEST_DELAYSPAWN_LIMITCOUNT)
                {
                    fSpawnDelayTime = 0;
                    iRequestDelaySpawnCount = 0;
                    //현재 진단시간 지나감. 모든 몬스터를 출현한다.
                    if (_monsterSpwanGroupList.Count > 0)
                    {
                        // Only group 0, the current group, is forced, and only while it has not
                        // ended; each of its Spawn components is told to spawn.
                        if (_monsterSpwanGroupList[0] != null)
                        {
                            SpawnGroup tempSpawnGroup = _monsterSpwanGroupList[0].GetComponent<SpawnGroup>();
                            if (tempSpawnGroup != null && tempSpawnGroup.IsSpawnGroupEnd == false)
                            {
                                List<GameObject> spawnobject = tempSpawnGroup.Get_MonsterSpawnList();
                                if (spawnobject != null && spawnobject.Count > 0)
                                {
                                    foreach (GameObject obj in spawnobject)
                                    {
                                        if (obj != null)
                                        {
                                            Spawn spawn = obj.GetComponent<Spawn>();
                                            if (spawn != null)
                                            {
                                                spawn.Spwan();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //캐릭터 자이언트킬... 몬스터 스폰 죽었다고 판단 상 or 하는 일없이 몬스터 전탄 죽임
            nExcuteAllSpawnInSpawnGroup++;
            // Counted even when the IsFirstLoad or count check skipped the spawn. With a limit of
            // 3, the first two forced spawns return to searching and the third goes to
            // SHOW_SPAWNDELAY_ERRORMSG.
            if (nExcuteAllSpawnInSpawnGroup >= REQUEST_DELAYSPAWN_LIMITCOUNT)
            {
                delaySpawnStatus = SPAWN_DELAY.SHOW_SPAWNDELAY_ERRORMSG;
            }
            else
            {
                delaySpawnStatus = SPAWN_DELAY.SEARCH_SPAWN_DELAY;
            }
        }

        /// <summary>
        /// 전체 스폰
        /// </summary>
        public void All_Spawn_In_BattleField()
        {
            // Unlike the forced spawn, this spawns every group that has not ended, not only group
            // 0, and it leaves the delay counters as they are.
            if (IsFirstLoad == true)
            {
                int forint = 0;
                for (forint = 0; forint < _monsterSpwanGroupList.Count; forint++)
                {
                    if (_monsterSpwanGroupList[forint] != null)
                    {
                        SpawnGroup tempSpawnGroup = _monsterSpwanGroupList[forint].GetComponent<SpawnGroup>();
                        if (tempSpawnGroup != null && tempSpawnGroup.IsSpawnGroupEnd == false)
                        {
                            List<GameObject> spawnobject = tempSpawnGroup.Get_MonsterSpawnList();
                            if (spawnobject != null && spawnobject.Count > 0)
                            {
                                foreach (GameObject obj in spawnobject)
                                {
                                    if (obj != null)
                                    {
                                        Spawn spawn = obj.GetComponent<Spawn>();
                                        if (spawn != null)
                                        {
                                            spawn.Spwan();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }



        #endregion

        #region BattleField 시작 종료

        /// <summary>
        /// 전장 시작 처리
        /// </summary>
        public void StartBattleField()
        {
            // Starts each group's own logic, then the end poll; the sphere trigger is enabled last
            // so OnTriggerEnter can detect the hero.
            StartSpawnGroupAll();

            // Started by name so that the poll can stop itself by name.
            StartCoroutine("CheckBattleFieldEnd");

            SphereCollider col = GetComponent<SphereCollider>();
            if (col != null)
            {
                col.isTrigger = true;
                col.enabled = true;
            }
        }

        #endregion

        #region 웨이포인트, 몬스터배치, 스폰 그룹

        /// <summary>
        /// 웨이포인트 추가
        /// </summary>
        /// <param name="inputObject"></param>
        public void AddWayPoint(GameObject inputObject)
        {
            // Appended in call order with no null or duplicate check; GetWayPoint hands back this
            // same list.
            _wayPointList.Add(inputObject);
        }


        /// <summary>
        /// 몬스터 배치 추가
        /// </summary>
        /// <param name="inputPlacement"></param>
        public void AddMonsterPlacement(List<PlacementInfoData> inputPlacement)
        {
            // A null list adds nothing; an empty list loops zero times.
            if (inputPlacement == null)
            {
                return;
            }

            for (int i = 0; i < inputPlacement.Count; i++)
            {
                //스폰 그룹 추가- 스폰 그룹이 없으면 만들어준다.
                GameObject spawnGroupObject = IsGetSpawnGroup(inputPlacement[i].Spawn_Group);
                // The first row of a group ID creates the group at that row's point, raised 0.5
                // above the ground height GameUtil gives. Later rows with the same ID reuse it,
                // which keeps the list in first-appearance order.
                if (spawnGroupObject == null)
                {

                    float YRealPos = GameUtil.GetYPosNoMask(inputPlacement[i].Point_X, inputPlacement[i].Point_Z);
                    spawnGroupObject = SPAWN_GROUP_LOADER.Load(new Vector3(inputPlacement[i].Point_X, YRealPos + 0.5f, inputPlacement[i].Point_Z));
                    _monsterSpwanGroupList.Add(spawnGroupObject);
                    // The group is parented under this battle field's object.
                    spawnGroupObject.transform.parent = gameObject.transform;
                }

                //스폰에서는 몬스터를 로드만 해준다.
                SpawnGroup spawnGroup = spawnGroupObject.GetComponent<SpawnGroup>();
                // Each row also gets its own Spawn object at the same raised point. It is added to
                // the group even when it has no Spawn component, and only a failed load skips the
                // row.
                if (spawnGroup != null)
                {
                    spawnGroup.MONSTER_LOADER = MONSTER_LOADER;
                    spawnGroup.SPAWN_GROUP_ID = inputPlacement[i].Spawn_Group;
                    spawnGroup.BATTLE_FILED = this;

                    //스폰 포인트 존재
                    float YRealPos = GameUtil.GetYPosNoMask(inputPlacement[i].Point_X, inputPlacement[i].Point_Z);
                    GameObject spawnObject = SPAWN_LOADER.Load(new Vector3(inputPlacement[i].Point_X, YRealPos + 0.5f, inputPlacement[i].Point_Z));

                    if (spawnObject == null)
                    {
                        continue;
                    }

                    Spawn spawn = spawnObject.GetComponent<Spawn>();
                    if (spawn != null)
                    {
                        spawn.MONSTER_LOADER = MONSTER_LOADER;
                        spawn.SPAWN_GROUP_ID = inputPlacement[i].Spawn_Group;
                        spawn.SPAWN_ID = inputPlacement[i].Spawn_Index;
                        spawn.BATTLE_FILED = this;
                        // Start_Delay is in milliseconds and is converted by MathHelper into the
                        // spawn's float delay.
                        spawn.SPAWN_DELAY = MathHelper.MilliSecond2Float(inputPlacement[i].Start_Delay);

                        MathHelper.SetRotation(spawnObject, inputPlacement[i].Rotation_Y);

                        // Adds Spawn_Count identical steps, each listing the nonzero monster slots
                        // 01 to 05 in order. Example: count 2 with slots 1001, 0, 1003 gives two
                        // steps of [1001, 1003]; all-zero slots give empty steps, which are still
                        // added.
                        for (int count = 0; count < inputPlacement[i].Spawn_Count; count++)
                        {
                            List<SpawnInfo> monsterindexs = new List<SpawnInfo>();
                            if (inputPlacement[i].Spawn_Monster_01 != 0)
                            {
                                SpawnInfo SpawnTempInfo = new SpawnInfo();
                                SpawnTempInfo.MonsterIndex = inputPlacement[i].Spawn_Monster_01;
                                SpawnTempInfo.Group_Type = inputPlacement[i].Group_Type;
                                monsterindexs.Add(SpawnTempInfo);
                            }
                            if (inputPlacement[i].Spawn_Monster_02 != 0)
                            {
                                SpawnInfo SpawnTempInfo = new SpawnInfo();
                                SpawnTempInfo.MonsterIndex = inputPlacement[i].Spawn_Monster_02;
                                SpawnTempInfo.Group_Type = inputPlacement[i].Group_Type;
                                monsterindexs.Add(SpawnTempInfo);
                            }
                            if (inputPlacement[i].Spawn_Monster_03 != 0)
                            {
                                SpawnInfo SpawnTempInfo = new SpawnInfo();
                                SpawnTempInfo.MonsterIndex = inputPlacement[i].Spawn_Monster_03;
                                SpawnTempInfo.Group_Type = inputPlacement[i].Group_Type;
                                monsterindexs.Add(SpawnTempInfo);
                            }
                            if (inputPlacement[i].Spawn_Monster_04 != 0)
                            {
                                SpawnInfo SpawnTempInfo = new SpawnInfo();
                                SpawnTempInfo.MonsterIndex = inputPlacement[i].Spawn_Monster_04;
                                SpawnTempInfo.Group_Type = inputPlacement[i].Group_Type;
                                monsterindexs.Add(SpawnTempInfo);
                            }
                            if (inputPlacement[i].Spawn_Monster_05 != 0)
                            {
                                SpawnInfo SpawnTempInfo = new SpawnInfo();
                                SpawnTempInfo.MonsterIndex = inputPlacement[i].Spawn_Monster_05;
                                SpawnTempInfo.Group_Type = inputPlacement[i].Group_Type;
                                monsterindexs.Add(SpawnTempInfo);
                            }
                            spawn.AddSpawnStep(monsterindexs);
                        }
                    }
                    spawnGroup.AddSpawn(spawnObject);
                }
            }
        }

        /// <summary>
        /// 스폰 지연 스폰 체크때문에 서버에서 요청한거 스폰인데 스폰그룹의 Active 상태를 보지않고 처리하므로 넣음
        /// </summary>
        /// <param name="SpawnGroupID"></param>
        /// <param name="SpawnIndexID"></param>
        /// <returns></returns>
        public bool MonsterSpawn_ForDelay(int SpawnGroupID, int SpawnIndexID)
        {
            //초기스폰.. 체크 할필요가 없음...
            for (int forint = 0; forint < _monsterSpwanGroupList.Count; forint++)
            {
                // Every group with a matching ID is asked to spawn that spawn ID, whether or not
                // it has ended; the result is false on every path.
                if (_monsterSpwanGroupList[forint] == null) { continue; }
                SpawnGroup spawngroup = _monsterSpwanGroupList[forint].GetComponent<SpawnGroup>();
                if (spawngroup != null && spawngroup.SPAWN_GROUP_ID == SpawnGroupID)
                {
                    spawngroup.MonsterSpawn(SpawnIndexID);
                }
            }
            return false;
        }





        /// <summary>
        /// 몬스터 스폰 실행
        /// </summary>
        /// <param name="SpawnGroupID"></param>
        /// <param name="SpawnIndexID"></param>
        /// <returns></returns>
        public bool MonsterSpawn(int SpawnGroupID, int SpawnIndexID, int DeadMonsterIndex)
        {
            // With a TargetKill clear, the death of the target monster clears the stage and
            // empties the group list. The next end poll then finds no group and calls
            // NextBattleField, and no further spawn happens.
            if (STAGE_CONTROLLER == null) { return false; }
            if (STAGE_CONTROLLER.StageClearType == STAGE_CLEAR_TYPE.TargetKill)
            {
                if (STAGE_CONTROLLER.STAGE_INFO_DATA.Clear_Target_Index == DeadMonsterIndex)
                {
                    STAGE_CONTROLLER.StageClearTargetKill();
                    _monsterSpwanGroupList.Clear();
                    return false;
                }
            }

            // Otherwise the death triggers the matching group's spawn of that spawn ID; false is
            // returned on every path.
            for (int forint = 0; forint < _monsterSpwanGroupList.Count; forint++)
            {
                if (_monsterSpwanGroupList[forint] == null) { continue; }
                SpawnGroup spawngroup = _monsterSpwanGroupList[forint].GetComponent<SpawnGroup>();
                if (spawngroup != null && spawngroup.SPAWN_GROUP_ID == SpawnGroupID)
                {
                    spawngroup.MonsterSpawn(SpawnIndexID);
                }
            }
            return false;
        }

        /// <summary>
        /// 몬스터 스폰 실행
        /// </summary>
        /// <param name="DeadMonsterIndex"></param>
        /// <returns></returns>
        public bool MonsterSpawn(int DeadMonsterIndex)
        {
            // Only the TargetKill clear check of the three-argument overload, with no spawn
            // afterwards.
            if (STAGE_CONTROLLER == null) { return false; }
            if (STAGE_CONTROLLER.StageClearType == STAGE_CLEAR_TYPE.TargetKill)
            {
                if (STAGE_CONTROLLER.STAGE_INFO_DATA.Clear_Target_Index == DeadMonsterIndex)
                {
                    STAGE_CONTROLLER.StageClearTargetKill();
                    _monsterSpwanGroupList.Clear();
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// 웨이포인트 얻기
        /// </summary>
        /// <returns></returns>
        public List<GameObject> GetWayPoint()
        {
            // Returns the list itself, so changes made by a caller affect this field.
            return _wayPointList;
        }

        /// <summary>
        /// 이미 생성된 스폰 그룹인지
        /// </summary>
        /// <param name="SpawnGroupID"></param>
        private GameObject IsGetSpawnGroup(int SpawnGroupID)
        {
            // Linear search by group ID that returns the first match, or null when none matches.
            for (int i = 0; i < _monsterSpwanGroupList.Count; i++)
            {
                SpawnGroup spawnGroup = _monsterSpwanGroupList[i].GetComponent<SpawnGroup>();
                if (spawnGroup != null && spawnGroup.SPAWN_GROUP_ID == SpawnGroupID)
                {
                    return _monsterSpwanGroupList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 자식 SpawnGroup 모두 시작
        /// </summary>
        private void StartSpawnGroupAll()
        {
            // Groups are started in list order, before the hero has entered.
            for (int i = 0; i < _monsterSpwanGroupList.Count; i++)
            {
                SpawnGroup spawnGroup = _monsterSpwanGroupList[i].GetComponent<SpawnGroup>();
                if (spawnGroup != null)
                {
                    spawnGroup.StartSpawnGroup();
                }
            }
        }

        /// <summary>
        /// 트리거가 발동됨
        /// </summary>
        /// <param name="coll"></param>
        private void OnTriggerEnter(Collider coll)
        {
            // Only colliders tagged Player whose BaseObject kind is HERO count, and only while
            // IsFirstLoad is still false.
            if (coll.tag == "Player")
            {
                BaseObject baseObject = coll.gameObject.GetComponent<BaseObject>();
                if (baseObject != null && baseObject.OBJECTKIND == OBJECT_KIND.HERO && IsFirstLoad == false)
                {
                    // Loads group 0's monsters, then marks the field loaded and stamps the start
                    // time that the idle checks measure from.
                    MonsterFirstLoad();
                    IsFirstLoad = true;
                    fBattleFieldStartTime = Time.time;




                    //아레나 전장에 들어 왔을때 대분류는 무조건 연출이 먼저 재생된다.
                    ArenaController arenaCnt = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetArenaContrl();
                    if (arenaCnt != null && arenaCnt.GetArenaStatus() == true)
                    {
                        ARENA_PHASE tempPhase = arenaCnt.GetArenaPhase();
                        // On arena entry, any phase up to GOTO_ARENA is pushed to
                        // START_FIGHT. Later phases are left as they are.
                        if (tempPhase <= ARENA_PHASE.GOTO_ARENA)
                        {
                            arenaCnt.SetArenaPhase(ARENA_PHASE.START_FIGHT);
                        }
                    }

                    //전투지역-> 전투문 체크
                    StageController stageController = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
                    // When the stage uses battle gates and all of them are open, entering the
                    // field closes them.
                    if (stageController != null && stageController.GetBattleGateFlag() == true)
                    {
                        BattleGateController BattleGateContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetBattleGateContrl();
                        if (BattleGateContrl != null && BattleGateContrl.GetAllOpenFlag() == true)
                        {
                            BattleGateContrl.CloseAllGate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 몬스터 처음 로딩
        /// </summary>
        public void MonsterFirstLoad()
        {
            // No loader or no groups means nothing to load; only group 0 is loaded here, and later
            // groups load through NextSpawnGroup.
            if (MONSTER_LOADER == null)
            {
                return;
            }
            if (_monsterSpwanGroupList.Count <= 0)
            {
                return;
            }

            SpawnGroup spawnGroup = _monsterSpwanGroupList[0].GetComponent<SpawnGroup>();
            if (spawnGroup != null)
            {
                spawnGroup.MonsterFirstLoad();
            }
        }

        /// <summary>
        /// 전투 지역 활성화 상태 리턴
        /// </summary>
        /// <returns></returns>
        private bool CheckBattleFieldEnable()
        {
            // Removes ended groups from the list as it scans. It returns false, ending the field,
            // when no group is left or there is no stage controller.
            if (STAGE_CONTROLLER == null) { return false; }

            for (int i = 0; i < _monsterSpwanGroupList.Count; i++)
            {
                if (_monsterSpwanGroupList[i] != null)
                {
                    SpawnGroup spawnGroup = _monsterSpwanGroupList[i].GetComponent<SpawnGroup>();
                    if (spawnGroup != null && spawnGroup.IsSpawnGroupEnd == true)
                    {
                        _monsterSpwanGroupList.RemoveAt(i);
                    }
                }
            }
            if (_monsterSpwanGroupList.Count <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 전투지역 종료 체크
        /// </summary>
        private IEnumerator CheckBattleFieldEnd()
        {
            // Each pass waits END_CHECK_TIME, then checks. If the field has ended it hands over to
            // the stage's next battle field and stops; otherwise it starts a new pass of itself.
            yield return new WaitForSeconds(END_CHECK_TIME);

            if (CheckBattleFieldEnable() == false)
            {
                if (STAGE_CONTROLLER != null)
                {
                    STAGE_CONTROLLER.NextBattleField();
                }

                StopCoroutine("CheckBattleFieldEnd");
                yield break;
            }

            // Each pass finishes after launching the next, instead of looping inside one
            // coroutine.
            StartCoroutine("CheckBattleFieldEnd");
        }

        /// <summary>
        /// 다음 스폰 그룹
        /// </summary>
        public void NextSpawnGroup()
        {
            // Drops the current group at index 0 and makes the next one current: it is activated
            // and its monsters are first-loaded.
            if (MONSTER_LOADER == null)
            {
                return;
            }
            if (_monsterSpwanGroupList.Count <= 0)
            {
                return;
            }

            //현재 배치된 몬스터 삭제
            _monsterSpwanGroupList.RemoveAt(0);

            //다음 몬스터 배치 로드
            if (_monsterSpwanGroupList.Count > 0)
            {
                _monsterSpwanGroupList[0].SetActive(true);

                SpawnGroup spawnGroup = _monsterSpwanGroupList[0].GetComponent<SpawnGroup>();
                if (spawnGroup != null)
                {
                    spawnGroup.MonsterFirstLoad();
                }
            }
        }

        #endregion
        /// <summary>
        /// Parent node for pre-loaded monsters; when it is null, they stay under whatever parent
        /// the loader gave them.
        /// </summary>
        public GameObject PRE_LOAD_MONSTER_LOAD_NODE { get; set; }
        /// <summary>
        /// 몬스터 배치 추가
        /// </summary>
        /// <param name="inputPlacement"></param>
        public IEnumerator _AddMonsterPlacement(List<PlacementInfoData> inputPlacement)
        {
            // Coroutine form of AddMonsterPlacement. Each loader call is awaited through a
            // callback, and heights come from GetYPosNoMaskForSpawn relative to this object.
            if (inputPlacement == null) { yield break; }

            for (int i = 0; i < inputPlacement.Count; i++)
            {
                GameObject spawnGroupObject = IsGetSpawnGroup(inputPlacement[i].Spawn_Group);
                if (spawnGroupObject == null)
                {
                    float YRealPos = GameUtil.GetYPosNoMaskForSpawn(this.gameObject, inputPlacement[i].Point_X, inputPlacement[i].Point_Z);
                    // The lines after this yield use whatever the callback assigned to
                    // spawnGroupObject.
                    yield return StartCoroutine(
                        SPAWN_GROUP_LOADER.Load((returnSpawnGroupObject) =>
                        {
                            spawnGroupObject = returnSpawnGroupObject;
                        }, new Vector3(inputPlacement[i].Point_X, YRealPos + 0.5f, inputPlacement[i].Point_Z))
                    );
                    _monsterSpwanGroupList.Add(spawnGroupObject);
                    spawnGroupObject.transform.parent = gameObject.transform;
                }

                //스폰에서는 몬스터를 로드만 해준다.
                SpawnGroup spawnGroup = spawnGroupObject.GetComponent<SpawnGroup>();
                if (spawnGroup != null)
                {
                    spawnGroup.MONSTER_LOADER = MONSTER_LOADER;
                    spawnGroup.SPAWN_GROUP_ID = inputPlacement[i].Spawn_Group;
                    spawnGroup.BATTLE_FILED = this;

                    //스폰 포인트 존재
                    float YRealPos = GameUtil.GetYPosNoMaskForSpawn(this.gameObject, inputPlacement[i].Point_X, inputPlacement[i].Point_Z);
                    GameObject spawnObject = null;

                    yield return StartCoroutine(
                        SPAWN_LOADER.Load((returnSpawnObject) =>
                        {
                            spawnObject = returnSpawnObject;
                        }, new Vector3(inputPlacement[i].Point_X, YRealPos + 0.5f, inputPlacement[i].Point_Z))
                    );

                    if (spawnObject == null)
                    {
                        continue;
                    }

                    Spawn spawn = spawnObject.GetComponent<Spawn>();
                    if (spawn != null)
                    {
                        spawn.MONSTER_LOADER = MONSTER_LOADER;
                        spawn.SPAWN_GROUP_ID = inputPlacement[i].Spawn_Group;
                        // Unlike the synchronous version, the stage controller is passed to the
                        // spawn, and a zero rotation is not applied.
                        spawn.STAGE_CONTROLLER = STAGE_CONTROLLER;
                        spawn.SPAWN_ID = inputPlacement[i].Spawn_Index;
                        spawn.BATTLE_FILED = this;
                        spawn.SPAWN_DELAY = MathHelper.MilliSecond2Float(inputPlacement[i].Start_Delay);

                        if (inputPlacement[i].Rotation_Y != 0)
                        {
                            MathHelper.SetRotation(spawnObject, inputPlacement[i].Rotation_Y);
                        }

                        int count;
                        for (count = 0; count < inputPlacement[i].Spawn_Count; count++)
                        {
                            List<SpawnInfo> monsterindexs = new List<SpawnInfo>();
                            if (inputPlacement[i].Spawn_Monster_01 != 0)
                            {
                                SpawnInfo SpawnTempInfo = new SpawnInfo();
                                SpawnTempInfo.MonsterIndex = inputPlacement[i].Spawn_Monster_01;
                                SpawnTempInfo.Group_Type = inputPlacement[i].Group_Type;
                                monsterindexs.Add(SpawnTempInfo);
                            }
                            if (inputPlacement[i].Spawn_Monster_02 != 0)
                            {
                                SpawnInfo SpawnTempInfo = new SpawnInfo();
                                SpawnTempInfo.MonsterIndex = inputPlacement[i].Spawn_Monster_02;
                                SpawnTempInfo.Group_Type = inputPlacement[i].Group_Type;
                                monsterindexs.Add(SpawnTempInfo);
                            }
                            if (inputPlacement[i].Spawn_Monster_03 != 0)
                            {
                                SpawnInfo SpawnTempInfo = new SpawnInfo();
                                SpawnTempInfo.MonsterIndex = inputPlacement[i].Spawn_Monster_03;
                                SpawnTempInfo.Group_Type = inputPlacement[i].Group_Type;
                                monsterindexs.Add(SpawnTempInfo);
                            }
                            if (inputPlacement[i].Spawn_Monster_04 != 0)
                            {
                                SpawnInfo SpawnTempInfo = new SpawnInfo();
                                SpawnTempInfo.MonsterIndex = inputPlacement[i].Spawn_Monster_04;
                                SpawnTempInfo.Group_Type = inputPlacement[i].Group_Type;
                                monsterindexs.Add(SpawnTempInfo);
                            }
                            if (inputPlacement[i].Spawn_Monster_05 != 0)
                            {
                                SpawnInfo SpawnTempInfo = new SpawnInfo();
                                SpawnTempInfo.MonsterIndex = inputPlacement[i].Spawn_Monster_05;
                                SpawnTempInfo.Group_Type = inputPlacement[i].Group_Type;
                                monsterindexs.Add(SpawnTempInfo);
                            }
                            // In each step one entry is picked at random and marked for reserved
                            // spawn; Range excludes its upper bound, so the index runs from 0 to
                            // Count-1. With [1001, 1003], either can be picked, and each step
                            // draws again.
                            if (monsterindexs.Count > 0)
                            {
                                int RandomIndex = UnityEngine.Random.Range(0, monsterindexs.Count);
                                monsterindexs[RandomIndex].bReserveSpawn = true;

                                if (STAGE_CONTROLLER != null)
                                {
                                    StageSceneLoader StageLoader = STAGE_CONTROLLER.stageSceneLoaderContrl;
                                    if (StageLoader != null)
                                    {
                                        // The picked monster is added to the stage loader's
                                        // pre-load tally.
                                        StageLoader.AccumMonsterPreLoadBasis(monsterindexs[RandomIndex].MonsterIndex, monsterindexs[RandomIndex].Group_Type);
                                    }
                                }

                                // The picked monster's Dead_EXP and DropGold_Max are added to the
                                // stage totals once per step, so a Spawn_Count of 3 adds them
                                // three times.
                                MonsterInfoData tempMonster = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_INFO.GetMonsterInfoData(monsterindexs[RandomIndex].MonsterIndex);

                                if (tempMonster != null)
                                {
                                    MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl().Add_GetEXP_Amount(tempMonster.Dead_EXP);
                                    MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl().Add_GetGold_Amount(tempMonster.DropGold_Max);
                                }
                            }
                            // Empty steps are still added.
                            spawn.AddSpawnStep(monsterindexs);
                        }
                    }
                    // The spawn is registered in its group even when it has no Spawn component.
                    spawnGroup.AddSpawn(spawnObject);
                }
            }
        }

        /// <summary>
        /// Loads the chosen monster through the spawn's pre-load coroutine, stores it on that
        /// SpawnInfo and moves it under PRE_LOAD_MONSTER_LOAD_NODE when that node is set.
        /// </summary>
        private IEnumerator BattleFieldMonsterPreLoading(Spawn temptempSpawn, List<SpawnInfo> monsterindexs, int RandomIndex)
        {
            GameObject tempMonserObject = null;
            yield return StartCoroutine(
                temptempSpawn.MonsterLoad_forPreLoad(
                    (returnTempObject) =>
                    {
                        tempMonserObject = returnTempObject;
                    }, monsterindexs[RandomIndex].MonsterIndex, monsterindexs[RandomIndex].Group_Type
                    )
            );
            if (tempMonserObject != null)
            {
                monsterindexs[RandomIndex].preLoad_monster = tempMonserObject;
                if (PRE_LOAD_MONSTER_LOAD_NODE != null)
                {
                    tempMonserObject.transform.SetParent(PRE_LOAD_MONSTER_LOAD_NODE.transform);
                }

            }
        }

        /// <summary>
        /// The same load through the pool variant; here the object is only re-parented and is not
        /// stored on the SpawnInfo.
        /// </summary>
        private IEnumerator BattleFieldMonsterPreLoadingPool(Spawn temptempSpawn, List<SpawnInfo> monsterindexs, int RandomIndex)
        {
            GameObject tempMonserObject = null;
            yield return StartCoroutine(
                temptempSpawn.MonsterLoad_forPreLoadPool(
                        (returnTempObject) =>
                        {
                            tempMonserObject = returnTempObject;
                        }, monsterindexs[RandomIndex].MonsterIndex, monsterindexs[RandomIndex].Group_Type
                        )
            );
            if (tempMonserObject != null)
            {
                if (PRE_LOAD_MONSTER_LOAD_NODE != null)
                {
                    tempMonserObject.transform.SetParent(PRE_LOAD_MONSTER_LOAD_NODE.transform);
                }

            }
        }
        /// <summary>
        /// Returns the list itself; it is null only before Awake has created it.
        /// </summary>
        public List<GameObject> GetMonsterSpawnGroupList()
        {
            if (_monsterSpwanGroupList != null)
            {
                return _monsterSpwanGroupList;
            }
            return null;
        }

    }
}
