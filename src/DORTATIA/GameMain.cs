/*
 * Sets global physics, random seed and cache limits at startup, creates and tears down the
 * program's manager components on its own persistent object, and runs a self-rescheduling timer
 * that keeps replacing the anti-cheat encryption keys. It also completes the arena check kept in
 * GameOptions. Quitting clears the persisted running flag. SendGameDataCheck reports a raised
 * arena flag to the server, then clears the flag and both arena counters.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;



namespace DORTATIA
{
	public class GameMain : MonoManager<GameMain, DontDestroyable>
	{
		/// <summary>
		/// Added in Awake, so it already exists by the time Start or FirstConnection_UDW runs.
		/// </summary>
		public FirstConnectionUDW UDW_CONNET{ get; set; }

		public int CharHealth;
		public int CharAttack;
		public int CharDefence;
		public bool IsStageLocked;
		public bool IsTutorialLogMode;
		public bool IsUDWConnect;

		protected override void Awake()
		{
			UnityEngine.Physics.gravity = new UnityEngine.Vector3(0.0f, -20.0f, 0.0f);
			//UDW START~!
			UDW_CONNET = gameObject.AddComponent<FirstConnectionUDW>();
		}


		void OnApplicationPause()
		{
		}

		void OnApplicationQuit()
		{
			// Clearing this on a normal quit lets GameOptions.Initialize tell, at the next launch,
			// whether the previous session ended without reaching this point.
			MonoSingleton<GameOptions>.inst.SetRunningFlag(false);
		}

		protected override void Start()
		{
			UnityEngine.Physics.IgnoreLayerCollision(9, 9, true);
			UnityEngine.Physics.IgnoreLayerCollision(12, 9, true);
			UnityEngine.Physics.IgnoreLayerCollision(13, 8, true);
			UnityEngine.Physics.IgnoreLayerCollision(12, 8, true);

			DateTime baseTime = DateTime.Now;
			// The seed is a small sum. For example, 12 s and 345 ms in month 6 give 363, and every
			// possible seed lies between 1 and 1070.
			UnityEngine.Random.seed = baseTime.Second + baseTime.Millisecond + baseTime.Month;

			//UDW START~!
			UnityEngine.Caching.maximumAvailableDiskSpace = Const.MAX_AVAILABLE_DISK_SPACE;
			
			UnityEngine.Application.backgroundLoadingPriority = UnityEngine.ThreadPriority.Low;

			// Starts the key-rotation loop. Invoke finds the method by this name string, so
			// renaming SendGameDataCheck2 quietly stops the loop.
			Invoke("SendGameDataCheck2", UnityEngine.Random.Range(1f, 10f));
		}

		/// <summary>
		/// Acts only when the persisted arena flag is raised. The flag and both counters are reset
		/// right after sending, without waiting for the reply, so one raised flag gives one report.
		/// </summary>
		public void SendGameDataCheck()
		{
			bool bArenaFlag = MonoSingleton<GameOptions>.inst.LoadArenaFlag();

			if (bArenaFlag == true)
			{
				Packet.PKTGameDataCheck pktSnd = new Packet.PKTGameDataCheck();
				pktSnd.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
				pktSnd.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
				pktSnd.ArenaAbusingCheck = true;
				MonoSingleton<NetworkManager>.inst.SendPacket(pktSnd, RecvGameDataCheck);

				MonoSingleton<GameOptions>.inst.SetArenaFlag(false);
				MonoSingleton<GameOptions>.inst.SetArenaCount(0);
				MonoSingleton<GameOptions>.inst.SetArenaFullCount(0);
			}
		}
		public void RecvGameDataCheck(Packet.Base.IPacket pkt_)
		{
			Packet.PKTGameDataCheckResult pktRcv = (Packet.PKTGameDataCheckResult)pkt_;

			Packet.PKTGameDataCheckResult.eResultCode result = pktRcv.ResultCode;
			if (result != Packet.PKTGameDataCheckResult.eResultCode.SUCCEED)
			{
				//에러없이 게임이 진행 된다면 당연히 성공이겠지.. 당연히 체크사항이 아니니 굳이 예외처리를 하지 않는다
			}
		}

		private void SendGameDataCheck2()
		{
			// Keys are drawn from 1 to 9999998, since the int overload excludes its upper bound.
			// The method then schedules itself again 1 to 10 seconds later, so the loop runs for
			// the life of this component.
			ObscuredFloat.SetNewCryptoKey(UnityEngine.Random.Range((int)1, (int)9999999));
			ObscuredInt.SetNewCryptoKey(UnityEngine.Random.Range((int)1, (int)9999999));
			Invoke("SendGameDataCheck2", UnityEngine.Random.Range(1f, 10f));
		}

		public override void Initialize() { }
		public override void Terminate() { }

		/// <summary>
		/// Adds and initializes T only when no T is attached yet, so repeated calls never create a
		/// second instance or run Initialize twice.
		/// </summary>
		public void InitializeManager<T>() where T : MonoManager<T, DontDestroyable>
		{
			if (null == GetComponent<T>())
			{
				gameObject.AddComponent<T>().Initialize();
            }
        }

		/// <summary>
		/// Terminate runs while the manager still exists. With no object given, only that component
		/// is destroyed; a passed GameObject is destroyed whole.
		/// </summary>
		public void TerminateManager<T>(UnityEngine.GameObject go_ = null) where T : MonoManager<T, DontDestroyable>
		{
			MonoSingleton<T, DontDestroyable>.inst.Terminate();

			if (null == go_)
			{
				UnityEngine.Object.Destroy(MonoSingleton<T, DontDestroyable>.inst);
			}
			else
			{
				UnityEngine.Object.Destroy(go_);
			}
		}

		public void InitializeManagerAll()
		{
			UnityEngine.GameObject go = gameObject;
			InitializeManager<TableManager>();
			InitializeManager<GameObjectManager>();
			InitializeManager<DataManager>();
			InitializeManager<UIManager>();
			InitializeManager<AssetManager>();
			InitializeManager<NetworkManager>();
			InitializeManager<WorldManager>();
			InitializeManager<SceneManager>();
			InitializeManager<GameManager>();
			InitializeManager<SoundManager>();
			InitializeManager<GamePlayTraceManager>();
			InitializeManager<StatisticManager>();
			InitializeManager<GameOptions>();
			InitializeManager<PlatformManager>();
			InitializeManager<WebViewManager>();

			MonoSingleton<GlobalNoticeManager, DontDestroyable>.inst.Initialize();
		}

		public void TerminateManagerAll()
		{
			TerminateManager<TableManager>();
			TerminateManager<GameObjectManager>();
			TerminateManager<DataManager>();
			TerminateManager<UIManager>();
			TerminateManager<AssetManager>();
			TerminateManager<NetworkManager>();
			TerminateManager<WorldManager>();
			TerminateManager<SceneManager>();
			TerminateManager<GameManager>();
			TerminateManager<SoundManager>();
			TerminateManager<GamePlayTraceManager>();
			TerminateManager<StatisticManager>();
			TerminateManager<NativeManager>(MonoSingleton<NativeManager, DontDestroyable>.inst.gameObject);
			TerminateManager<GameOptions>();
			TerminateManager<PlatformManager>();
			TerminateManager<WebViewManager>();

			TerminateManager<GlobalNoticeManager>(MonoSingleton<GlobalNoticeManager, DontDestroyable>.inst.gameObject);
		}

		public void SetLayerCollisionCharToMon(bool inputflag = false)
		{
			// The default false turns collisions between layers 8 and 9, and within layer 8, back
			// on; true turns them off.
			UnityEngine.Physics.IgnoreLayerCollision(8, 9, inputflag);
			UnityEngine.Physics.IgnoreLayerCollision(8, 8, inputflag);
		}

		public void GetCharacterSet()
		{
			MonoSingleton<DataManager>.inst.GetCharacterSet();
			UnityEngine.Application.LoadLevel("WM_Test");
		}

		public IEnumerator FirstConnection_UDW()
		{
			// Ends at once unless isUDWCheck is true; otherwise the caller waits until UDW_Async
			// finishes.
			if (UDW_CONNET.isUDWCheck != true)
				yield break;

			yield return StartCoroutine(UDW_CONNET.UDW_Async());
		}

	}
}
