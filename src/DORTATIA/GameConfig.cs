/*
 * Holds client-wide settings kept in persisted preferences: feature flags, download and update
 * version numbers, the last adventure stage, a first-login flag and a list of notice URLs that
 * resets daily. Flag properties all go through GetBool, which loads each key from ObscuredPrefs
 * once and then answers from a dictionary. Numeric and first-login setters write to ObscuredPrefs
 * and save at once, so each assignment is persisted immediately. The notice URL list uses plain
 * PlayerPrefs and is emptied whenever the stored day marker differs from the one computed now.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	public static class GameConfig
	{
		/// <summary>
		/// Cache of flag values keyed by config tag; an entry is filled on the first GetBool call
		/// for that tag and is never refreshed or removed afterwards.
		/// </summary>
		private static Dictionary<eClientConfigTableTag_ClientConfig, bool> _dictClientConfigBool = new Dictionary<eClientConfigTableTag_ClientConfig, bool>();

		// Entertainment Config
		public static bool OpenContents_SkillUltimateReinforce
		{
			get
			{
				// The second argument is only the fallback when nothing is stored under the tag's
				// name, so this flag reads false unless a stored value says otherwise.
				return GetBool(eClientConfigTableTag_ClientConfig.OpenContents_SkillUltimateReinforce, false);
			}
		}

		public static bool OpenContents_ItemEvolution
		{
			get
			{
				return GetBool(eClientConfigTableTag_ClientConfig.OpenContents_ItemEvolution, false);
			}
		}

		public static bool OpenContents_GuildRace
		{
			get
			{
				// Unlike the flags above, this one reads true when nothing is stored.
				return GetBool(eClientConfigTableTag_ClientConfig.OpenContents_GuildRace, true);
			}
		}

		public static bool OpenContents_GuildMatchUp
		{
			get
			{
				return GetBool(eClientConfigTableTag_ClientConfig.OpenContents_GuildMatchUp, true);
			}
		}

		public static bool OpenContents_CollectingDungeon
		{
			get
			{
				return GetBool(eClientConfigTableTag_ClientConfig.OpenContents_CollectingDungeon, false);
			}
		}

		public static bool OpenContents_StageStartAuto
		{
			get
			{
				return GetBool(eClientConfigTableTag_ClientConfig.OpenContents_StageStartAuto, true);
			}
		}

		public static bool OpenContents_HotTimeEvent
		{
			get
			{
				return GetBool(eClientConfigTableTag_ClientConfig.OpenContents_HotTimeEvent, true);
			}
		}

		public static bool OpenContents_RecommendShop
		{
			get
			{
				return GetBool(eClientConfigTableTag_ClientConfig.OpenContents_RecommendShop, true);
			}
		}

		public static int GameSystem_DownloadMajorVersion
		{
			get
			{
				// -1 marks a version part that has never been written; every version property here
				// uses the same default.
				return ObscuredPrefs.GetInt("GameSystem_DownloadMajorVersion", -1);
			}
			set
			{
				ObscuredPrefs.SetInt("GameSystem_DownloadMajorVersion", value);
				// Save writes to storage right away, so each assignment costs a write.
				ObscuredPrefs.Save();
			}
		}

		public static int GameSystem_DownloadMiddleVersion
		{
			get
			{
				return ObscuredPrefs.GetInt("GameSystem_DownloadMiddleVersion", -1);
			}
			set
			{
				ObscuredPrefs.SetInt("GameSystem_DownloadMiddleVersion", value);
				ObscuredPrefs.Save();
			}
		}

		public static int GameSystem_DownloadMinorVersion
		{
			get
			{
				return ObscuredPrefs.GetInt("GameSystem_DownloadMinorVersion", -1);
			}
			set
			{
				ObscuredPrefs.SetInt("GameSystem_DownloadMinorVersion", value);
				ObscuredPrefs.Save();
			}
		}

		public static int GameSystem_DownloadPatchVersion
		{
			get
			{
				return ObscuredPrefs.GetInt("GameSystem_DownloadPatchVersion", -1);
			}
			set
			{
				ObscuredPrefs.SetInt("GameSystem_DownloadPatchVersion", value);
				ObscuredPrefs.Save();
			}
		}

		public static int GameSystem_UpdateMajorVersion
		{
			get
			{
				return ObscuredPrefs.GetInt("GameSystem_UpdateMajorVersion", -1);
			}
			set
			{
				ObscuredPrefs.SetInt("GameSystem_UpdateMajorVersion", value);
				ObscuredPrefs.Save();
			}
		}

		public static int GameSystem_UpdateMiddleVersion
		{
			get
			{
				return ObscuredPrefs.GetInt("GameSystem_UpdateMiddleVersion", -1);
			}
			set
			{
				ObscuredPrefs.SetInt("GameSystem_UpdateMiddleVersion", value);
				ObscuredPrefs.Save();
			}
		}

		public static int GameSystem_UpdateMinorVersion
		{
			get
			{
				return ObscuredPrefs.GetInt("GameSystem_UpdateMinorVersion", -1);
			}
			set
			{
				ObscuredPrefs.SetInt("GameSystem_UpdateMinorVersion", value);
				ObscuredPrefs.Save();
			}
		}

		public static int GameSystem_UpdatePatchVersion
		{
			get
			{
				return ObscuredPrefs.GetInt("GameSystem_UpdatePatchVersion", -1);
			}
			set
			{
				ObscuredPrefs.SetInt("GameSystem_UpdatePatchVersion", value);
				ObscuredPrefs.Save();
			}
		}

		public static int GameSystem_LastPlayAdventureStage
		{
			get
			{
				// Reads 0 when no stage has been recorded.
				return ObscuredPrefs.GetInt("GameSystem_LastPlayAdventureStage", 0);
			}
			set
			{
				ObscuredPrefs.SetInt("GameSystem_LastPlayAdventureStage", value);
				ObscuredPrefs.Save();
			}
		}

		public static string GameSystem_DontShowNotiUrls
		{
			get
			{
				// do not show check
				GameSystem_DonShowNotiDateCheck();

				// The date check above runs first and may empty the stored value through the
				// setter; the setter does not run the check, so there is no recursion.
				return PlayerPrefs.GetString("GameSystem_DontShowNotiUrls", string.Empty);
			}
			set
			{
				PlayerPrefs.SetString("GameSystem_DontShowNotiUrls", value);
				PlayerPrefs.Save();
			}
		}

		public static bool GameSystem_IsFirstLogin
		{
			get
			{
				// Reads true until something stores false.
				return ObscuredPrefs.GetBool("GameSystem_IsFirstLogin", true);
			}
			set
			{
				ObscuredPrefs.SetBool("GameSystem_IsFirstLogin", value);
				ObscuredPrefs.Save();
			}
		}

		/// <summary>
		/// Returns the cached value if present; otherwise reads the key named by the enum's
		/// ToString, falling back to defaultValue_, and caches the result. Because a fallback is
		/// cached too, a later call with a different default for the same tag still returns the
		/// first result.
		/// </summary>
		public static bool GetBool(eClientConfigTableTag_ClientConfig tagType_, bool defaultValue_)
		{
			if (_dictClientConfigBool.ContainsKey(tagType_) == false)
			{
				_dictClientConfigBool.Add(tagType_, ObscuredPrefs.GetBool(tagType_.ToString(), defaultValue_));
			}

			return _dictClientConfigBool[tagType_];
		}

		/// <summary>
		/// Stores the value passed as defaultValue_ under the tag's name and saves.
		/// _dictClientConfigBool is not touched, so a tag already read by GetBool keeps returning
		/// its earlier value in this process.
		/// </summary>
		public static void SetBool(eClientConfigTableTag_ClientConfig tagType_, bool defaultValue_)
		{
			ObscuredPrefs.SetBool(tagType_.ToString(), defaultValue_);
			ObscuredPrefs.Save();
		}

		/// <summary>
		/// Builds a four-character marker from the current month and the day plus one, and compares
		/// it with the stored marker. On a mismatch it stores the new marker and empties the notice
		/// URL list. Example: on March 5 the marker is "0306", so the first read that day resets
		/// the list, and later reads the same day leave it alone.
		/// </summary>
		static void GameSystem_DonShowNotiDateCheck()
		{
			DateTime DontShowNotiDate = DateTime.Now;

			// D2 pads to two digits, so month 3 becomes "03" and day 5 plus one becomes "06".
			string strDatTime = string.Format("{0:D2}", DontShowNotiDate.Month) +
				string.Format("{0:D2}", (DontShowNotiDate.Day + 1));

			string strChkDateTime = PlayerPrefs.GetString("GameSystem_DontShowNotiDate", string.Empty);

			if (strChkDateTime.Equals(strDatTime) == false)
			{
				PlayerPrefs.SetString("GameSystem_DontShowNotiDate", strDatTime);
				PlayerPrefs.Save();

				GameSystem_DontShowNotiUrls = string.Empty;
			}
		}
	}
}
