using UnityEngine;
using UnityEngine.UI;
#if UNITY_TEG_FACEBOOK_SDK
using Facebook;
#endif
using Packet;

namespace DORTATIA
{
    public partial class UIPanel_GuildMain : UIPanel
    {
        #region Enum & Struct
        /// <summary>
        /// GuildInfo Tab Button Index
        /// </summary>
        public enum eGuildInfoTabBtn
        {
            GuildBuff = 0,
            Notice,
            Introduction,

            Max,
        }

        /// <summary>
        /// GuildInfo Tab Panel Index
        /// </summary>
        public enum eGuildInfoTabBtnPanel
        {
            GuildBuff = 0,
            Notice,

            Max,
        }

        /// <summary>
        /// 길드 버프
        /// </summary>
        private struct sBuffGroup
        {
            public Text txtRendomValue;     // 미리 보기에 표시될 버프 수치
            public Text txtDecException;    // 버프 확률
            public Text txtDecision;        // 결정하기 버튼 텍스트
            public Text txtCost;            // 비용
            public Text txtAgainDesision;   // 다시 돌리기 버튼 텍스트

            public Button btnAgainDecision; // 다시 돌리기 버튼
            public Button btnDecision;      // 결정하기 버튼

            public sBuffRollingGroup buffRollingGroup;  // 버프 Rolling Group
            public sBuffResultGroup buffResultGroup;    // 버프 Result Group
        }

        /// <summary>
        /// 길드 버프 Result Group
        /// </summary>
        private struct sBuffResultGroup
        {
            public Transform tmPanel;       // 버프 Rolling 패널
            public Transform tmParticle;    // 버프 Particle
            public Text txtBuffValue;       // 버프 수치
        }

        /// <summary>
        /// 길드 버프 Rolling Group
        /// </summary>
        private struct sBuffRollingGroup
        {
            public Transform tmPanel;       // 버프 Rolling 패널
            public Text[] arrTxtBuffValue;  // 버프 수치
        }

        /// <summary>
        /// 길드 버프 단계 및 시간 상태
        /// </summary>
        private struct sBuffStat
        {
            public Text txtValue;   //!< 버프 단계
            public Text txtTime;    //!< 버프 유지 시간
        }

        /// <summary>
        /// 길드 메인 정보창 Struct Data
        /// </summary>
        private struct sEtcMainData
        {
            public Transform tmMain;        // 나머지 탭 Transform
            public Transform[] tgBadge;     // 뱃지 Transform
            public Toggle[] tgTab;          // 공지, 멤버, 길스 신청 탭
            public Button btnGuildDropOut;  // 길드 탈퇴 버튼
        }

        /// <summary>
        /// 길드 신청 Struct Data
        /// </summary>
        private struct sEtcRequestData
        {
            public Transform tmRequest;     // 길드 신청내역 Transform
            public Toggle[] arrTglTab;      // 받은 신청, 보낸 신청 탭
        }

        /// <summary>
        /// 길드 전용 정보창 Struct Data
        /// </summary>
        private struct sGuildAdminData
        {
            public Transform tmAdmin;               // Guild Admin Transform
            public VerticalReuseScroll ReuseScroll; // 길드 멤버 Reuse Scroll
            public Text txtRequest;                 // 보낸 요청
            public Text txtCurRequestCount;         // 현재 신청 수량
            public Text txtMaxRequestCount;         // 길드 신청 최대 수량
            public Text txtAutoJoin;                // 자동가입 상태
            public Text txtYesterday;               // 어제 출석
            public Text txtToday;                   // 오늘 출석
            public Image imgSortName;               // 이름 정렬
            public Image imgSortConnect;            // 상태 정렬
            public Button btnRequest;               // 가입 신청
            public Button btnSortName;              // 이름 정렬 버튼
            public Button btnSortConnect;           // 상태 정렬 버튼
            public Button btnDestory;               // 길드 해체 버튼
            public Button btnGuildMemberGrade;      // 길드 계급 관리
            public Button btnAutoJoin;              // 자동 가입 버튼
            public Button btnReward;                // 길드 출석 보상 버튼
            public Button btnRewardInfo;            // 길드 설명 버튼
            public eGuildAdmin GuildAdminType;      // 길드 Admin Type
            public bool IsSortDesc_Level;           // 레벨 정렬 Desc 체크
            public bool IsSortDesc_Connect;         // 상태 정렬 Desc 체크
            public InputField inputNotice;          // 공지 인풋 필드
            public InputField inputIntroduction;    // 소개 인풋 필드
            public Image imgEmblem;                 // 길드 엠블렘 이미지
            public Text txtLevel;                   // 길드 레벨
            public Text txtName;                    // 길드 이름
            public Text txtPoint;                   // 길드 명성치
            public Text txtRank;                    // 길드 명성치 순위
            public Text txtBuffLevel;               // 길드 버프 레벨
            public Button btnGuildLevelUp;          // 길드 레벨 버튼으로 사용
            public Button btnBuffLevelUp;           // 길드 버프 레벨
        }

        /// <summary>
        /// 길드 Brief 정보창 Struct Data
        /// </summary>
        private struct sGuildBriefInfo
        {
            public Transform tmGroupNotice;     // 공지사항 관련 Transform
            public Transform tmGroupInfo;       // 소개 및 대표스킬 관련 Transform
            public Image imgEmblem;             // 길드 엠블렘 이미지
            public Text txtLevel;               // 길드 레벨
            public Text txtName;                // 길드 이름
            public Text txtMasterName;          // 길드 마스터 이름
            public Text txtBuffLevel;           // 길드 버프 레벨
            public sGuildRepSkillInfo[] arrRepSkill;        // 대표 스킬
        }

        /// <summary>
        /// 길드 히스토리 Struct Data
        /// </summary>
        private struct sGuildHistoryData
        {
            public Transform tmHistory;             // Guild History Transform
            public VerticalReuseScroll ReuseScroll; // Guild History Reuse Scroll
            public InputField inputText;            // 채팅 입력 인풋 필드
            public Text txtCurCount;                // 현재 표시중인 수량
            public Text txtMaxCount;                // 길드 히스토리 최대 수량
            public Toggle[] tgTab;                  // 전체/가입/설립/Destroy 탭
            public Button btnSend;                  // 채팅 보내기 버튼
        }

        /// <summary>
        /// 길드 Info Struct Data
        /// </summary>
        public struct sGuildInfoData
        {
            public Transform tmInfo;                            // 길드 정보창 Transform
            public Transform[] arrTmGuildInfoTabPanel;          // 길드 정보창 Panel 묶음
            public Scrollbar sbGuildInfoTabPanel;               // 길드 정보창 Panel 스크롤바
            public Image imgEmblem;                             // 길드 Emblem
            public Text txtLevel;                               // 길드 레벨
            public Text txtName;                                // 길드 이름
            public Text txtPoint;                               // 길드 명성치
            public Text txtRank;                                // 길드 명성치 순위
            public Text txtNotice;                              // 길드 공지
            public Text txtBuffLevel;                           // 길드 버프 레벨
            public Transform tmGuildRaceBadge;                  // 길드 Race 신청 가능 뱃지
            public Transform tmGuildMatchUpBadge;               // 길드 Match up 신청 가능 뱃지
            public Button btnGuildRace;                         // 길드 Race 버튼
            public Button btnGuildMatchUp;                      // 길드 Match up 버튼
            public Toggle[] arrTglGuildInfoTab;                 // 길드 정보창 Tab버튼
            public string Notice;                               // 길드 공지
            public string Introduction;                         // 길드 소개
            public bool IsFreeJoin;                             // 길드 자동가입 여부
        }

        /// <summary>
        /// 길드 Member Struct Data
        /// </summary>
        private struct sGuildMemberData
        {
            public Transform tmMember;              // Guild Member Transform
            public Transform tmRewardNew;           // Guild Reward New 표시
            public VerticalReuseScroll ReuseScroll; // 길드 멤버 Reuse Scroll
            public Text txtYesterday;               // 어제 출석 인원
            public Text txtToday;                   // 오늘 출석 인원
            public Text txtCurCount;                // 현재 수량
            public Text txtMaxCount;                // 길드 멤버 최대 수량
            public Image imgSortLevel;              // 이름 정렬
            public Image imgSortConnect;            // 상태 정렬
            public Button btnSortLevel;             // 이름 정렬 버튼
            public Button btnSortConnect;           // 상태 정렬 버튼
            public Button btnReward;                // 길드 출석 보상 버튼
            public Button btnRewardInfo;            // 길드 설명 버튼
            public bool IsSortDesc_Level;           // 레벨 정렬 Desc 체크
            public bool IsSortDesc_Connect;         // 상태 정렬 Desc 체크
            public int AttendanceYesterday;         // 길드 Attendance Yesterday
            public int AttendanceToday;             // 길드 Attendance Today
        }
        /// <summary>
        /// 대표 스킬 Structure
        /// </summary>
        private struct sGuildRepSkillInfo
        {
            public Image imgIcon;       // 대표스킬 이미지
            public Image imgEmptry;     // 대표스킬이 없는 경우 표현할 커버
            public Text txtLevel;       // 대표스킬 레벨
        }

        /// <summary>
        /// 길드 검색 Struct Data
        /// </summary>
        private struct sGuildSearchData
        {
            public Transform tmSearch;              // 길드 검색 Transform
            public VerticalReuseScroll ReuseScroll; // Guild Search Reuse Scroll
            public InputField inputSearch;          // 길드 검색 Input Field
            public Button btnSearch;                // 길드 검색 버튼
            public Button btnRefresh;               // 길드 리프래쉬 버튼
        }

        /// <summary>
        /// 길드 스킬 Struct Data
        /// </summary>
        private struct sGuildSkillData
        {
            public Transform tmSkill;               // 길드 스킬 Transform
            public sSkillLeftUIData leftUIData;     // 길드 스킬 왼쪽 UI Struct
            public sSkillRightUIData rightUIData;   // 길드 스킬 오른쪽 UI Struct
        }

        /// <summary>
        /// 길드 추천 Struct Data
        /// </summary>
        private struct sRecommendData
        {
            public VerticalReuseScroll ReuseScroll; // Guild Recommend Reuse Scroll
            public InputField inputSearch;          // 길드 추천 Input Field
            public Button btnSearch;                // 길드 검색 버튼
            public Button btnRefresh;               // 길드 리프래쉬 버튼
        }

        /// <summary>
        /// 길드 가입 Stuct Data
        /// </summary>
        private struct sRequestData
        {
            public VerticalReuseScroll ReuseScroll; // Guild Reqeust Reuse Scroll
        }

        /// <summary>
        /// 길드 스킬 정보
        /// </summary>
        private struct sSkillInfo
        {
            public string Resource;     // 아틀라스 리소스
            public string Name;         // 스킬 이름
            public string Des;          // 스킬 설명
            public int SkillLevel;      // 현재 스킬 레벨
            public int SkillIndex;      // 현재 스킬 인덱스 번호
        }

        /// <summary>
        /// 길드 좌측 스킬 업그레이드용 Struct Data
        /// </summary>
        private struct sSkillLeftUIData
        {
            public sSkillLevelUp[,] SkillLevelUpInfo;
        }

        /// <summary>
        /// 길드 좌측 스킬 업그레이드용 Stuct
        /// </summary>
        private struct sSkillLevelUp
        {
            public Transform tmLock;        // 길드 전용 잠금 상태
            public Image imgIcon;           // 길드 전용 스킬 아이콘
            public Image imgCover;          // 잠금시 표현될 커버
            public Button btnLevelUp;       // 레벨 업 버튼
        }

        /// <summary>
        /// 길드 우측 스킬 UI Struct Data
        /// </summary>
        private struct sSkillRightUIData
        {
            public Image imgEmblem;                     // 길드 Emblem 이미지
            public Text txtLevel;                       // 길드 레벨
            public Text txtName;                        // 길드 이름
            public Text txtPoint;                       // 길드 명성치
            public Text txtRank;                        // 길드 명성치 순위
            public sSkillSlot[] SkillSlotInfo;          // 대표 스킬 슬롯
            public sSkillSlotEnable SkillSlotEnable;    // 대표 스킬 슬롯 비활성 상태 정보
        }

        /// <summary>
        ///  길드 스킬 슬롯 Struct
        /// </summary>
        private struct sSkillSlot
        {
            public Image imgIcon;       // 대표스킬 이미지
            public Image imgCover;      // 대표스킬이 없는 경우 표현할 커버
            public Text txtName;        // 대표스킬 이름
            public Text txtDes;         // 대표스킬 설명
        }

        /// <summary>
        /// 길드 대표 스킬 슬롯 비활성 Struct
        /// </summary>
        private struct sSkillSlotEnable
        {
            public Color32 colorIcon;   // 대표스킬 비활성 이미지
            public Color32 colorCover;  // 대표스킬 비활성 커버
            public Color32 colorName;   // 대표스킬 이름
            public Color32 colorDes;    // 대표스킬 설명
        }
        #endregion

        /// <summary>
        /// GuildHistory 수신
        /// </summary>
        /// <param name="pkt_"></param>
        private void RecvPkt_GuildHistoryDataLoad(Packet.Base.IPacket pkt_)  
        {
            PKTGuildHistoryDataLoadResult recvPacket = (PKTGuildHistoryDataLoadResult)pkt_;

            switch (recvPacket.ResultCode)
            {
                //성공
                case PKTGuildHistoryDataLoadResult.eResultCode.SUCCEED:
                    {
                        MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(recvPacket.Guild_SN);

                        if (_curGuildHistoryTotalIndex <= 0)
                        {
                            //서버에서 오는 값은 휘발되므로 최초 요청을 했을 때만 저장받고 이후부터는 사용하지 않음.
                           _curGuildHistoryTotalIndex = recvPacket.TotalIndex;
                        }

                        //길드 히스토리 정보저장
                        MonoSingleton<DataManager, DontDestroyable>.inst.MakeGuildHistoryData(recvPacket.GuildHistoryDataList);

                        //길드 히스토리 리스트에 표시
                        SetGuildHistoryData(GetListGuildHistoryData());

                        PanelShow_GuildHistory();
                        
                        _GuildHistoryData.ReuseScroll.ClearScrollVelocity();
                        _GuildHistoryData.ReuseScroll.ClearScrollBarValue();

                        int lastIdx = _curGuildHistoryLastIndex + MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_HISTORY_DATA.Count;
                        if (lastIdx >= _curGuildHistoryTotalIndex)
                        {
                            _isLastGuildHistoryCheck = true;

                            _curGuildHistoryLastIndex = _curGuildHistoryTotalIndex;
                            _curGuildHistoryLastIndex -= 100;
                        }
                    }
                    break;
                //길드 원이 아님.
                case PKTGuildHistoryDataLoadResult.eResultCode.NOT_GUILD_MEMBER:
                    {
                        GuildDataClear();
                        MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();

                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(
                            recvPacket, recvPacket.ResultCode);
                    }
                    break;
                //길드 분배 서버 DB 못찾음.
                case PKTGuildHistoryDataLoadResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
                    {
                        GuildDataClear();

                        MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();

                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(
                            recvPacket, recvPacket.ResultCode);
                    }
                    break;
                //이외 일반적인 ErrorCode
                default:
                    {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(
                            recvPacket, recvPacket.ResultCode);
                    }
                    break;
            }
            SetPacketException(true);
        }
    }
}
