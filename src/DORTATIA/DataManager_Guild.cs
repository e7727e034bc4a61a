/*
 * Decides from strings stored in obscured prefs and from the local clock whether to turn on the
 * lobby, guild and PvP "new" marks for guild match-up season rewards, the daily guild race reward
 * and arena rewards. Each Init method parses its stored dates, returns early when one is missing
 * or fails to parse, and skips the daily server calculation windows through CheckCalculateTime.
 * When the conditions hold, it sets the matching marks. Arena season bounds are derived from the
 * local clock alone, by stepping forward to the next Monday.
 */
using VELDANIA;
using Packet;
using Packet.Data;
using System;
using DORTATIA;

namespace DORTATIA
{
    public partial class DataManager : MonoManager<DataManager, DontDestroyable>
    {
        /// <summary>
        /// Does nothing unless both stored season bounds exist and parse. A reward time inside the
        /// stored season means the reward was already handled, so no mark is set. Otherwise the
        /// play time decides whether to check the current season's daily reward flag or the
        /// previous season's reward.
        /// </summary>
        private void InitNewGuildMatchSeasonReward(DateTime dtSeasonRewardTime_, DateTime dtPlayTime_)
        {
            string strGuildMatchSeasonStartTime = GetObscuredPrefs(eObscuredPrefs.GuildMatchSeasonStartTime);
            string strGuildMatchSeasonCloseTime = GetObscuredPrefs(eObscuredPrefs.GuildMatchSeasonCloseTime);

            if (!Extension.IsNullOrEmptyString(strGuildMatchSeasonStartTime) && !Extension.IsNullOrEmptyString(strGuildMatchSeasonCloseTime))
            {
                DateTime dtGuildMatchSeasonStartTime = DateTime.MinValue;
                DateTime dtGuildMatchSeasonCloseTime = DateTime.MinValue;
                if (!DateTime.TryParse(strGuildMatchSeasonStartTime, out dtGuildMatchSeasonStartTime) ||
                    !DateTime.TryParse(strGuildMatchSeasonCloseTime, out dtGuildMatchSeasonCloseTime))
                    return;

                if (dtSeasonRewardTime_ >= dtGuildMatchSeasonStartTime && dtSeasonRewardTime_ <= dtGuildMatchSeasonCloseTime)
                    return;

                // 현재 시즌중이라면 내 정보 칸에 보상을 획득 했는지 한번 확인 한다.
                if (dtPlayTime_ >= dtGuildMatchSeasonStartTime && dtPlayTime_ <= dtGuildMatchSeasonCloseTime)
                {
                    string strGuildMatchMyInfo = GetObscuredPrefs(eObscuredPrefs.GuildMatchMyInfo);
                    // The stored info is comma-separated: field 0 is a play date and field 2 a
                    // boolean reward flag. The mark appears only when that date falls inside the
                    // season and the flag parses as true.
                    string[] strSplitMyInfo = strGuildMatchMyInfo.Split(',');
                    if (strSplitMyInfo.Length >= 3)
                    {
                        string strPlayTime = strSplitMyInfo[0];
                        if (!Extension.IsNullOrEmptyString(strPlayTime))
                        {
                            DateTime dtPlayDate = DateTime.MinValue;
                            if (DateTime.TryParse(strPlayTime, out dtPlayDate))
                            {
                                if (dtGuildMatchSeasonStartTime <= dtPlayDate && dtPlayDate <= dtGuildMatchSeasonCloseTime)
                                {
                                    bool bRewardGained = false;
                                    if (bool.TryParse(strSplitMyInfo[2], out bRewardGained) && bRewardGained)
                                    {
                                        // 대전 > 길드 UP 메뉴로 빨간점
                                        SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
                                        SetNewMark_Guild(eNewMark_Guild.GuildMatchTodayReward, true);
                                        SetNewMark_Lobby(eNewMark_Lobby.PvP, true);
                                        SetNewMark_PvP(ePvPMain.GuildMatchUp, true);
                                    }
                                }
                            }
                        }
                    }
                }
                // 기간이 지났다면 지난 시즌에 플레이했는지 확인해서 시즌 보상을 표시한다.
                else
                {
                    // The previous season is the stored one shifted back by its own length. For
                    // example, a season running from the 8th to the 15th has a length of 7 days,
                    // so the previous window is from the 1st to the 8th.
                    TimeSpan ts = dtGuildMatchSeasonCloseTime - dtGuildMatchSeasonStartTime;
                    DateTime dtOldGuildMatchSeasonStartTime = dtGuildMatchSeasonStartTime.AddDays(-ts.TotalDays);
                    DateTime dtOldGuildMatchSeasonCloseTime = dtGuildMatchSeasonCloseTime.AddDays(-ts.TotalDays);
                    if (dtPlayTime_ >= dtOldGuildMatchSeasonStartTime && dtPlayTime_ <= dtOldGuildMatchSeasonCloseTime)
                    {
                        // 대전 > 길드 UP 메뉴로 빨간점
                        SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
                        SetNewMark_Guild(eNewMark_Guild.GuildMatchSeasonReward, true);
                        SetNewMark_Lobby(eNewMark_Lobby.PvP, true);
                        SetNewMark_PvP(ePvPMain.GuildMatchUp, true);
                    }
                }
            }
        }

        /// <summary>
        /// Applies only to accounts in a guild, meaning the guild serial number is positive. The
        /// serial comes from the singleton's guild info, while the reward time comes from the
        /// parameter.
        /// </summary>
        private void InitNewGuildRaceReward(AccountGuildInfoData accountGuildInfoData_)
        {
            long guildSN = DataManager.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
            if (guildSN > 0)
            {
                // 계산 시간(인증)
                string strCalculateTime = System.DateTime.Now.ToString("yyyy-MM-dd 23:05:00");
                // Today's 23:05 and tomorrow's 00:00 bound the window in which no mark is shown,
                // which covers the last minutes of each day.
                DateTime calcTime = System.Convert.ToDateTime(strCalculateTime);

                // 서버 락 시간
                string strLockTime = System.DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
                DateTime lockDateTime = System.Convert.ToDateTime(strLockTime).AddDays(1);

                // 길드 가입 당일이라면 보상 표시를 하지 않는다.
                string strGuildJoinTime = GetObscuredPrefs(eObscuredPrefs.GuildJoinTime);
                if (!strGuildJoinTime.IsNullOrEmptyString())
                {
                    DateTime dtGuildJoinTime = DateTime.MinValue;
                    if (DateTime.TryParse(strGuildJoinTime, out dtGuildJoinTime))
                    {
                        // 로그인과 동시에 보상이 왔다고 표시하는 것이기 때문에 바로 반환한다.
                        if (VELDANIA.DateUtility.IsSameDay(dtGuildJoinTime, DateTime.Now))
                            return;
                    }
                }
                // 계산 시간에는 빨간점을 표시하지 않는다.
                if (!CheckCalculateTime(calcTime, lockDateTime))
                    return;

                // 보상 획득을 시간을 확인해서 오늘 이전에 획득했다면 빨간점
                if (VELDANIA.DateUtility.IsSameDay(accountGuildInfoData_.GuildRaceRewardDateTime, DateTime.Now))
                    return;

                // 대전 > 길드 UP 메뉴로 빨간점
                SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
                SetNewMark_Guild(eNewMark_Guild.GuildRaceReward, true);
                SetNewMark_Lobby(eNewMark_Lobby.PvP, true);
                SetNewMark_PvP(ePvPMain.Siege, true);
            }
        }

        /// <summary>
        /// Needs both _rewardGainedData and a parsable stored arena play time; without either, no
        /// mark changes.
        /// </summary>
        private void InitNewArenaReward()
        {
            if (_rewardGainedData == null)
                return;

            string strPlayTime = GetObscuredPrefs(eObscuredPrefs.ArenaPlayTime);
            if (!Extension.IsNullOrEmptyString(strPlayTime))
            {
                DateTime dtPlayTime = DateTime.MinValue;
                if (!DateTime.TryParse(strPlayTime, out dtPlayTime))
                    return;

                // 시즌이 시작되는 날은 아레나 사용자만 체크하기 때문에 유저 본인의 순위가 없다면 len값 체크로 반환을 걸던가 아니면 한 번 시즌 시간을 체크해서 표시.
                DateTime dtArenaSeasonStartTime = GetArenaSeasonStartTime();
                DateTime dtArenaSeasonCloseTime = GetArenaSeasonCloseTime();

                // Set before the calculation-window check, so this field updates even on calls
                // that return early below.
                _dtArenaNextSeasonStartTime = dtArenaSeasonStartTime.AddDays(Const.MAX_DAYOFWEEK_COUNT);

                // 시즌이 끝나는 날짜중에 계산하는 날짜가 아니라면 서버에서 받아온 정보를 활용한다.(적용 시간 차이가 있을 수도 있다.)
                string strCalculateStartTime = System.DateTime.Now.ToString("yyyy-MM-dd 02:00:00");
                DateTime calcStartTime = System.Convert.ToDateTime(strCalculateStartTime);

                // 계산 시간(보상 빨간점 표시를 위한 계산 시간)
                string strCalculateCloseTime = System.DateTime.Now.ToString("yyyy-MM-dd 04:00:00");
                DateTime calcCloseTime = System.Convert.ToDateTime(strCalculateCloseTime);

                // Between 02:00 and 04:00 today, both ends included, nothing is marked.
                if (!CheckCalculateTime(calcStartTime, calcCloseTime))
                    return;

                // 현재 시즌중이라면 내 정보 칸에 보상을 획득 했는지 한번 확인 한다.
                if (dtArenaSeasonStartTime <= dtPlayTime && dtArenaSeasonCloseTime >= dtPlayTime)
                {
                    string strArenaMyInfo = GetObscuredPrefs(eObscuredPrefs.ArenaMyInfo);
                    // Arena info fields 1 and 2 are the play-reward and battle-reward flags; both
                    // must parse, and either one being true raises the mark.
                    string[] strSplitMyInfo = strArenaMyInfo.Split(',');
                    if (strSplitMyInfo.Length >= 3)
                    {
                        string strMyInfoPlayTime = strSplitMyInfo[0];
                        if (!Extension.IsNullOrEmptyString(strMyInfoPlayTime))
                        {
                            DateTime dtPlayDate = DateTime.MinValue;
                            if (DateTime.TryParse(strMyInfoPlayTime, out dtPlayDate))
                            {
                                if (dtArenaSeasonStartTime <= dtPlayDate && dtPlayDate <= dtArenaSeasonCloseTime)
                                {
                                    bool bPlayRewardGained = false;
                                    bool bBattleRewardGained = false;
                                    if (bool.TryParse(strSplitMyInfo[1], out bPlayRewardGained) &&
                                        bool.TryParse(strSplitMyInfo[2], out bBattleRewardGained))
                                    {
                                        /// 대전 > 총력전 메뉴로 빨간점
                                        if (bPlayRewardGained || bBattleRewardGained)
                                        {
                                            SetNewMark_Lobby(eNewMark_Lobby.PvP, true);
                                            SetNewMark_PvP(ePvPMain.Arean, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // 기간이 지났다면 시즌 보상에 추가
                else
                {
                    bool bShowNewMark = true;

                    // 이번 시즌에 이미 보상을 받았다면 표시하지 않는다.
                    if (dtArenaSeasonStartTime <= _rewardGainedData.ArenaBattleRewardDateTime && dtArenaSeasonCloseTime >= _rewardGainedData.ArenaBattleRewardDateTime)
                        bShowNewMark = false;

                    if (dtArenaSeasonStartTime <= _rewardGainedData.ArenaPlayRewardDateTime && dtArenaSeasonCloseTime >= _rewardGainedData.ArenaPlayRewardDateTime)
                        bShowNewMark = false;

                    if (bShowNewMark)
                    {
                        // The previous season is the current window shifted back by
                        // Const.MAX_DAYOFWEEK_COUNT days, and the stored play time must fall
                        // inside it.
                        DateTime dtOldArenaSeasonStartTime = dtArenaSeasonStartTime.AddDays(-Const.MAX_DAYOFWEEK_COUNT);
                        DateTime dtOldArenaSeasonCloseTime = dtArenaSeasonCloseTime.AddDays(-Const.MAX_DAYOFWEEK_COUNT);
                        if (dtOldArenaSeasonStartTime <= dtPlayTime && dtOldArenaSeasonCloseTime >= dtPlayTime)
                        {
                            /// 대전 > 총력전 메뉴로 빨간점
                            SetNewMark_Lobby(eNewMark_Lobby.PvP, true);
                            SetNewMark_PvP(ePvPMain.Arean, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts days forward to the next Monday, never today: Sunday gives 1, Wednesday gives 5
        /// and Monday gives 7. That many days are added to today at 04:00, then
        /// Const.MAX_DAYOFWEEK_COUNT days are subtracted to get the season start.
        /// </summary>
        private DateTime GetArenaSeasonStartTime()
        {
            // 지난 아레나의 시즌이 끝나면 다음시즌이 계산되도록 한다. (월요일 오전 4시) => 실수로 순위 변동 이벤트 발생시킬 수 있으니 주의
            string strArenaNextSeasonTime = System.DateTime.Now.ToString("yyyy-MM-dd 04:00:00");
            DateTime dtArenaNextSeasonTime = System.Convert.ToDateTime(strArenaNextSeasonTime);
            int index = 0;
            int day = (int)System.DateTime.Now.DayOfWeek;
            int next_seasone_start_day = 1;     // 월요일
            while (true)
            {
                ++index;
                ++day;
                if (day > (int)System.DayOfWeek.Saturday)
                {
                    day = (int)System.DayOfWeek.Sunday;
                }
                if (day == next_seasone_start_day)
                {
                    dtArenaNextSeasonTime = dtArenaNextSeasonTime.AddDays(index);
                    break;
                }
            }

            // 한 주 전 월요일 오전 4시
            DateTime dtArenaSeasonStartTime = dtArenaNextSeasonTime.AddDays(-Const.MAX_DAYOFWEEK_COUNT);
            return dtArenaSeasonStartTime;
        }

        /// <summary>
        /// Uses the same next-Monday count as GetArenaSeasonStartTime but from today at 02:00 and
        /// without moving back, so the season closes at 02:00 on the coming Monday.
        /// </summary>
        private DateTime GetArenaSeasonCloseTime()
        {
            // 다음 월요일 오전 2시에 시즌이 끝난다.
            string strArenaNextSeasonTime = System.DateTime.Now.ToString("yyyy-MM-dd 02:00:00");
            DateTime dtArenaNextSeasonTime = System.Convert.ToDateTime(strArenaNextSeasonTime);
            int index = 0;
            int day = (int)System.DateTime.Now.DayOfWeek;
            int next_seasone_start_day = 1;     // 월요일
            while (true)
            {
                ++index;
                ++day;
                if (day > (int)System.DayOfWeek.Saturday)
                {
                    day = (int)System.DayOfWeek.Sunday;
                }
                if (day == next_seasone_start_day)
                {
                    dtArenaNextSeasonTime = dtArenaNextSeasonTime.AddDays(index);
                    break;
                }
            }

            return dtArenaNextSeasonTime;
        }

        /// <summary>
        /// Returns false while the current time is inside the window, both ends included, and true
        /// outside it; callers treat false as a reason to skip marking.
        /// </summary>
        private bool CheckCalculateTime(DateTime dtCalculateStartTime_, DateTime dtCalculateCloseTime_)
        {
            // 계산하는 중에는 변경된 값이 들어가는 것을 방지하기 위해, 아무것도 없도록 반환 처리.
            if (DateTime.Now >= dtCalculateStartTime_ && DateTime.Now <= dtCalculateCloseTime_)
            {
                return false;
            }
            return true;
        }
    }
}
