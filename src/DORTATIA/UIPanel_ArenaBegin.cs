// ********************************************************************************
// file	: UIPanel_ArenaBegin.cs
// brief	: 아레나 전투 전 시작 연출 화면
// date		: 2016-12-16 오전 10:55:33
// ********************************************************************************
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;



namespace DORTATIA
{
    /// <summary>
    /// 아레나 전투 시작 연출
    /// </summary>
    public class UIPanel_ArenaBegin : UIPanel
    {
        //////////////////////////////////////////////////////////////////////////////////
        #region     Attribute

        // 연출
        private Animation _animStart = null;
        /// <summary>
        /// The second stage of the intro, shown only after the coroutine started by Play has hidden
        /// the start stage.
        /// </summary>
        private Animation _animReady = null;

        // 자신의 정보
        private Text _txtHeroName = null;
        private Text _txtHeroLevel = null;
        /// <summary>
        /// Its label depends on the bArena flag passed to SetHeroArenaPoint, and its visibility on
        /// SetActivePoint.
        /// </summary>
        private Text _txtHeroArenaPoint = null;
        private Text _txtHeroGuildName = null;
        private Image _imgHeroGuildEmblemIcon = null;
        private Image _imgHeroRankIcon = null;

        // 상대 정보
        private Text _txtEnemyName = null;
        private Text _txtEnemyLevel = null;
        private Text _txtEnemyArenaPoint = null;
        private Text _txtEnemyGuildName = null;
        private Image _imgEnemyGuildEmblemIcon = null;
        private Image _imgEnemyRankIcon = null;

        #endregion  // Attribute    

        //////////////////////////////////////////////////////////////////////////////////
        #region    Main Function

        protected override void Awake()
        {
            base.Awake();

            // Every profile widget lives under Panel_ArenaStart, and that panel's animation object
            // is the one Play shows and the coroutine hides, so the profiles appear and disappear
            // with the start animation.
            var pnlStart = Find( "Panel_ArenaStart" );
            _animStart = pnlStart.animation;
            _txtHeroName = pnlStart.Find<Text>( "Panel_ArenaProfile/Panel_ProfilePlayer/Text_AccountName" );
            _txtHeroLevel = pnlStart.Find<Text>( "Panel_ArenaProfile/Panel_ProfilePlayer/Text_Level" );
            _txtHeroArenaPoint = pnlStart.Find<Text>( "Panel_ArenaProfile/Panel_ProfilePlayer/Text_ArenaPoint" );
            _txtHeroGuildName = pnlStart.Find<Text>( "Panel_ArenaProfile/Panel_ProfilePlayer/Text_GuildName" );
            _imgHeroGuildEmblemIcon = pnlStart.Find<Image>( "Panel_ArenaProfile/Panel_ProfilePlayer/Image_GuildIcon" );
            _imgHeroRankIcon = pnlStart.Find<Image>( "Panel_ArenaProfile/Panel_ProfilePlayer/Image_Medal" );
            _txtEnemyName = pnlStart.Find<Text>( "Panel_ArenaProfile/Panel_ProfileEnemy/Text_AccountName" );
            _txtEnemyLevel = pnlStart.Find<Text>( "Panel_ArenaProfile/Panel_ProfileEnemy/Text_Level" );
            _txtEnemyArenaPoint = pnlStart.Find<Text>( "Panel_ArenaProfile/Panel_ProfileEnemy/Text_ArenaPoint" );
            _txtEnemyGuildName = pnlStart.Find<Text>( "Panel_ArenaProfile/Panel_ProfileEnemy/Text_GuildName" );
            _imgEnemyGuildEmblemIcon = pnlStart.Find<Image>( "Panel_ArenaProfile/Panel_ProfileEnemy/Image_GuildIcon" );
            _imgEnemyRankIcon = pnlStart.Find<Image>( "Panel_ArenaProfile/Panel_ProfileEnemy/Image_Medal" );

            // 길드 정보는 기본 비활성화
            _txtHeroGuildName.gameObject.SetActive( false );
            _imgHeroGuildEmblemIcon.gameObject.SetActive( false );
            _txtEnemyGuildName.gameObject.SetActive( false );
            _imgEnemyGuildEmblemIcon.gameObject.SetActive( false );

            // Both stages start hidden, so nothing of the intro is visible until Play shows the
            // start stage.
            pnlStart.gameObject.Hide();
            
            _animReady = Find( "Panel_ArenaReady" ).animation;
            _animReady.gameObject.Hide();
        }

        #endregion  // Main Function

        //////////////////////////////////////////////////////////////////////////////////
        #region    Public Function

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            // Stop halts both animations first, so a repeated Show restarts the sequence from the
            // start stage.
            Stop(); Play();
        }

        /// <summary>
        /// Runs a timed sequence: the start stage shows at once, at 3.0 seconds it is hidden, and
        /// at 3.6 seconds the ready stage shows and plays.
        /// </summary>
        public override void Play()
        {
            _animStart.gameObject.Show();
            _animStart.Play();

            // The ready stage is hidden and stopped here in case an earlier run left it visible.
            _animReady.gameObject.Hide();
            _animReady.Stop();

            StartCoroutine( PlayReadyAnimation() );
        }

        /// <summary>
        /// Only halts the two animations; which stage object is shown or hidden is left as it is.
        /// </summary>
        public override void Stop()
        {
            _animStart.Stop();
            _animReady.Stop();
        }

        #endregion  // Public Function

        //////////////////////////////////////////////////////////////////////////////////
        #region    Inner Functions

        public void SetActiveGuildInfo( bool bEnable )
        {
            // Hero and enemy guild widgets always switch together, so one side cannot show guild
            // info while the other hides it.
            _txtHeroGuildName.gameObject.SetActive( bEnable );
            _imgHeroGuildEmblemIcon.gameObject.SetActive( bEnable );
            _txtEnemyGuildName.gameObject.SetActive( bEnable );
            _imgEnemyGuildEmblemIcon.gameObject.SetActive( bEnable );
        }

        /// <summary>
        /// 아레나 포인트 활성화 여부
        /// </summary>
        public void SetActivePoint( bool isActive_ )
        {
            // Switches the point text of both sides together; the text itself is set separately by
            // the Set*ArenaPoint methods.
            _txtHeroArenaPoint.gameObject.SetActive( isActive_ );
            _txtEnemyArenaPoint.gameObject.SetActive( isActive_ );
        }

        /// <summary>
        /// 랭크 아이콘 활성화 여부
        /// </summary>
        public void SetActiveRankIcon( bool isActive_ )
        {
            // Switches the rank icons of both sides together; their sprites come from the
            // Set*GuildRankIcon methods.
            _imgHeroRankIcon.gameObject.SetActive( isActive_ );
            _imgEnemyRankIcon.gameObject.SetActive( isActive_ );
        }

        public void SetHeroName( string name_ )
        {
            _txtHeroName.text = name_;
        }
        public void SetHeroLevel( int level_ )
        {
            // Builds the text from table message 12087, a space, then the number, so level 35
            // gives that message followed by " 35".
            _txtHeroLevel.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 12087 ) + " " + level_.ToString();
        }
        public void SetHeroArenaPoint( int point_, bool bArena = true )
        {
            // bArena picks the label: true uses message 20268 and false uses 25107, followed by "
            // : " and the value, so 1500 with the default gives message 20268 then " : 1500".
            if( bArena )
                _txtHeroArenaPoint.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 20268 ) + " : " + point_.ToString();
            else
                _txtHeroArenaPoint.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 25107 ) + " : " + point_.ToString();

        }

        public void SetHeroGuildInfo( string GuildName, int GuildEmblemIndex )
        {
            _txtHeroGuildName.text = GuildName;
            // The emblem image is looked up by index through AssetManager and applied with
            // SetSource rather than by assigning a sprite.
            var imgData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon( GuildEmblemIndex );
            _imgHeroGuildEmblemIcon.SetSource( imgData );
        }

        /// <summary>
        /// 랭크 아이콘 설정
        /// </summary>
        public void SetHeroGuildRankIcon( int RankIndex )
        {
            // LoadIcon_ArenaRank returns a sprite, which is assigned directly to the hero rank
            // image.
            var imgData = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_ArenaRank( RankIndex );
            _imgHeroRankIcon.sprite = imgData;
        }

        public void SetEnemyName( string name_ )
        {
            _txtEnemyName.text = name_;
        }
        public void SetEnemyLevel( int level_ )
        {
            // Same format as the hero level: message 12087, a space, then the level.
            _txtEnemyLevel.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 12087 ) + " " + level_.ToString();
        }
        public void SetEnemyArenaPoint( int point_, bool bArena = true )
        {
            // Mirrors SetHeroArenaPoint, with the same two message ids chosen by bArena.
            if( bArena )
                _txtEnemyArenaPoint.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 20268 ) + " : " + point_.ToString();
            else
                _txtEnemyArenaPoint.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 25107 ) + " : " + point_.ToString();
        }
        public void SetEnemyGuildInfo( string GuildName, int GuildEmblemIndex )
        {
            _txtEnemyGuildName.text = GuildName;
            // Same emblem lookup by index as the hero side, applied to the enemy image.
            var imgData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon( GuildEmblemIndex );
            _imgEnemyGuildEmblemIcon.SetSource( imgData );
        }

        /// <summary>
        /// 랭크 아이콘 설정
        /// </summary>
        public void SetEnemyGuildRankIcon( int RankIndex )
        {
            // Same rank sprite lookup as the hero side, applied to the enemy rank image.
            var imgData = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_ArenaRank( RankIndex );
            _imgEnemyRankIcon.sprite = imgData;
        }

        /// <summary>
        /// 일정 시간 이후에 연출 자동 전환
        /// </summary>
        private IEnumerator PlayReadyAnimation()
        {
            // WaitForSeconds counts scaled game time, so a changed time scale stretches or
            // shortens this 3 second start stage.
            yield return new WaitForSeconds( 3.0f );

            // 시작 연출 비활성화
            _animStart.gameObject.Hide();
            // Hiding the start object also hides both profiles, since they sit under the same
            // panel.
            _animStart.Stop();

            // For these 0.6 seconds neither stage is visible, which gives a short blank gap
            // between the two animations.
            yield return new WaitForSeconds( 0.6f );

            // 준비 연출 시작
            _animReady.gameObject.Show();
            // The ready stage keeps playing until Stop or a new Play; this coroutine does nothing
            // more after it.
            _animReady.Play();
        }

        #endregion  // Inner Function
    }
}
