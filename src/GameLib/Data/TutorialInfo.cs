using Packet.DataType;

namespace GameLib.Data
{
    /// <summary>
    /// 튜토리얼 정보
    /// </summary>
    public class TutorialInfo
    {
        /// <summary>
        /// The constructor calls Initialize, so the enum fields start at their Max sentinels until
        /// loaded.
        /// </summary>
        public TutorialInfo()
        {
            this.Initialize();
        }

        /// <summary>
        /// 튜토리얼 인덱스
        /// </summary>
        public int TutorialIndex { get; set; }

        /// <summary>
        /// 튜토리얼 타입
        /// </summary>
        public eTutorialType TutorialType { get; set; }

        /// <summary>
        /// 튜토리얼 조건 타입
        /// </summary>
        public eTutorialActiveType ActiveType { get; set; }

        /// <summary>
        /// 튜토리얼 조건 벨류
        /// </summary>
        public int ActiveValue { get; set; }

        /// <summary>
        /// 완료 조건 타입
        /// </summary>
        public eTutorialForceCompleteType ForceCompleteType { get; set; }

        /// <summary>
        /// 강제 완료 캐릭터 레벨
        /// </summary>
        public int ForceCompleteCharacterLevel { get; set; }

        /// <summary>
        /// 보상 메일 인덱스
        /// </summary>
        public int RewardMailIndex { get; set; }

        /// <summary>
        /// Max marks "not set"; treat any record still holding Max as unloaded.
        /// </summary>
        public void Initialize()
        {
            this.TutorialIndex = 0;
            this.TutorialType = eTutorialType.Max;
            this.ActiveType = eTutorialActiveType.Max;
            this.ActiveValue = 0;
            this.ForceCompleteType = eTutorialForceCompleteType.Max;
            this.ForceCompleteCharacterLevel = 0;
            this.RewardMailIndex = 0;
        }
    }
}
