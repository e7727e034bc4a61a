/*
 * Records gameplay events for later analysis. A PlayTraceInfo holds one event: its kind, generic
 * index, string and flag slots, outcome, reward and combat values, and a time. A
 * GamePlayTraceClusterInfo stores many of them under keys it assigns. AddPlayTraceInfo numbers
 * records from 1 upward and writes that number into the record's TraceKey, so the record and its
 * dictionary key always match. Cluster timing uses Unity's Time.time: the constructor starts it,
 * and EndTraceTime records the end and the duration.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	public class PlayTraceInfo
    {
		public ulong		TraceKey;
		public GAMEPLAY_KIND	Kind;
		public int				U_Index;
		public int				U_Index_2nd;
		public int				U_Index_3rd;
        public int                U_Index_4th;
        public string			U_String;
        public bool				U_Boolean;
        public int              UI_Num;

		public float	fTime;
        public bool     bResult;        // success or fail.
        public int      Reward;         // reward gold
        public int      Amount;         // buy right item amount
        public int      Difficulty;
        public int      Atk_Key;
        public int      Tgt_Key;
        public int      Atk_Value;
        public int      Tgt_HP;

        /// <summary>
        /// The index slots start at -1 so that "unset" differs from index 0. TraceKey stays 0 until
        /// a cluster assigns one, and cluster keys start at 1.
        /// </summary>
        public PlayTraceInfo()
		{
			this.TraceKey		= 0;
			this.Kind			= GAMEPLAY_KIND.NONE;

			this.U_Index		= -1;
			this.U_Index_2nd	= -1;
			this.U_Index_3rd	= -1;
            this.U_Index_4th    = -1;
			this.U_String		= "";
			this.U_Boolean		= false;
            this.UI_Num = 0;

			this.fTime			= 0;
            this.bResult        = false;
            this.Reward         = 0;
            this.Amount         = 0;	
            this.Difficulty     = 0;
            this.Atk_Key        = 0;
            this.Tgt_Key        = 0;
            this.Atk_Value      = 0;
            this.Tgt_HP         = 0;
		}

		/// <summary>
		/// Time.time is seconds since the game started, so call this when the event happens rather
		/// than when the record is built.
		/// </summary>
		public void Set_PlayTraceInfoTime()
        {
			this.fTime = Time.time;
		}
	}

	public class GamePlayTraceClusterInfo
    {
        private ulong					        			clustKey;                   // 클러스터 키
		private PLAYCLUSTER_KIND					        clustKind;
		private float						        		fStartTime;
		private float										fEndTime;
		private float										fDurationTime;

		/// <summary>
		/// The last key handed out; 0 means nothing has been added yet.
		/// </summary>
		private ulong										gamePlayTraceKeyNum;        // 인포 갯수
        private Dictionary<ulong, PlayTraceInfo>			entirePlayInfo;             // 전체 정보들
        private List<PlayTraceInfo>							targetPlayInfo;             // 특정 정보들

        public GamePlayTraceClusterInfo()
		{
			// 키
			gamePlayTraceKeyNum			= 0;

            entirePlayInfo              = new Dictionary<ulong, PlayTraceInfo>();
            targetPlayInfo              = new List<PlayTraceInfo>();

            StartTraceTime();
		}

		public void AddPlayTraceInfo(PlayTraceInfo Info)
		{
			// A null record is ignored and uses up no key.
			if (Info != null)
            {
				// Incrementing before assigning makes the first key 1. Keys only grow, so Add
				// never meets an existing key. Adding the same instance twice stores it under two
				// keys, and its TraceKey then holds the later one.
				++gamePlayTraceKeyNum;

				Info.TraceKey			= gamePlayTraceKeyNum;

				entirePlayInfo.Add(gamePlayTraceKeyNum, Info);
			}
		}

        /// <summary>
        /// Returns the cluster's own dictionary, so any change a caller makes also changes the
        /// cluster.
        /// </summary>
        public Dictionary<ulong, PlayTraceInfo> GetEntirePlayInfo()
        {
            return entirePlayInfo;
        }

        public void StartTraceTime()
        {
            fStartTime			= Time.time;
        }

        public float GetStartTraceTime()
        {
            return fStartTime;
        }

        /// <summary>
        /// The duration is end minus start. For example, a start of 12.5 and an end of 40.0 give
        /// 27.5 seconds. A later StartTraceTime leaves the old end and duration in place until this
        /// runs again.
        /// </summary>
        public void EndTraceTime()
        {
            fEndTime			= Time.time;
			fDurationTime		= fEndTime - fStartTime;
        }

        public float GetEndTraceTime()
        {
            return fEndTime;
        }

        public void SetClustKey(ulong Key)
        {
            clustKey			= Key;
        }
		public ulong GetClustKey()
        {
            return clustKey;
        }

		public void SetClustKind(PLAYCLUSTER_KIND Kind)
        {
            clustKind			= Kind;
        }
		public PLAYCLUSTER_KIND GetClustKind()
        {
            return clustKind;
        }

		/// <summary>
		/// Builds a fresh list on each call, in the dictionary's enumeration order, and skips null
		/// entries. If no record has the given kind, the list is empty.
		/// </summary>
		public List<PlayTraceInfo> Get_Target_GamePlay(GAMEPLAY_KIND Kind)
        {
			List<PlayTraceInfo> TargetPlayInfo = new List<PlayTraceInfo>();

			foreach (KeyValuePair<ulong, PlayTraceInfo> pair in entirePlayInfo)
            {
				if (pair.Value != null && pair.Value.Kind == Kind)
                {
					TargetPlayInfo.Add(pair.Value);
                }
            }

			return TargetPlayInfo;
        }
    }
}
