// Stand-in for the Unity engine's device side: AndroidJavaObject/AndroidJavaClass answer as a plain test device
// (sign-in gives a local test account, in-app billing answers unpaid), and Social signs in a local test user.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		internal readonly string m_className;
		public AndroidJavaObject(string className, params object[] args) { m_className = className; }
		public void Call(string methodName, params object[] args) { Device.Call(m_className, methodName, args, typeof(void)); }
		public void CallStatic(string methodName, params object[] args) { Device.Call(m_className, methodName, args, typeof(void)); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Device.Call(m_className, methodName, args, typeof(T)); }
		public T GetStatic<T>(string fieldName) { return (T)Device.Call(m_className, fieldName, new object[0], typeof(T)); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>
	/// The stand-in device: what the native plugin answers. Calls that ask for a value get a plain one; calls
	/// that the native side answers later with UnitySendMessage get their answer in the next frame. Sign-in
	/// gives a local test account; in-app billing answers unpaid unless a test sets BillingPaid itself.
	/// </summary>
	public static class Device
	{
		/// <summary>Whether in-app purchases go through. The device answers unpaid; only a test's own call may set it.</summary>
		public static bool BillingPaid;
		/// <summary>The local test account that sign-in answers with.</summary>
		public static string TestAccountId = "test-account-0001", TestAccountToken = "test-token-0001";
		/// <summary>Every native call made, "Class.Method" (for tests and the start program's log).</summary>
		public static readonly List<string> Calls = new List<string>();
		static readonly List<string[]> s_messages = new List<string[]>();
		static bool s_signedIn;

		// the plugin's answers go to the game's receiver object, as UnitySendMessage does
		const string Receiver = "NativeManager";
		const string SignIn = "0", SignOut = "1";

		internal static object Call(string className, string method, object[] args, Type result)
		{
			lock (Calls)
				Calls.Add(className + "." + method);
			switch (method)
			{
				case "runOnUiThread":
					((AndroidJavaRunnable)args[0])();
					return null;
				case "currentActivity":
					return new AndroidJavaObject("android.app.Activity");
				case "GooglePlus_SingIn":
					s_signedIn = true;
					UnitySendMessage(Receiver, "RecieveResultSignin", SignIn + "|" + TestAccountId + "|" + TestAccountToken);
					break;
				case "GooglePlue_SingOut":
				case "GooglePlus_Clear":
					s_signedIn = false;
					UnitySendMessage(Receiver, "RecieveResultSignin", SignOut + "||");
					break;
				case "IsPlatformConnected":
					return s_signedIn;
				case "IsPermissionsGranted":
					return true;
				case "RequestPermission":
					UnitySendMessage(Receiver, "RecvPermissionCheck", "1");
					break;
				case "Buy_InApp_Item":
					if (BillingPaid)
						UnitySendMessage(Receiver, "ResultSignature", "test-signature|test-purchase-" + args[0] + "|" + args[1]);
					else
						UnitySendMessage(Receiver, "Fail_BuyItem", "unpaid");
					break;
				case "Restore_InApp_Item":
					UnitySendMessage(Receiver, "ResultRestore", "");
					break;
				case "Has_Consume_InApp_Item":
					return false;
				case "GetLocaleCode":
					return "KR";
				case "GetLanguageCode":
					return "ko";
				case "GetBuildModel":
					return "Stand-in Device";
				case "GetBuildVersion":
					return "19";
				case "GetADID":
					return "00000000-0000-0000-0000-000000000000";
				case "Quit_Application":
					Application.Quit();
					break;
			}
			if (result == typeof(void))
				return null;
			if (result == typeof(string))
				return "";
			return result.IsValueType ? Activator.CreateInstance(result) : null;
		}

		/// <summary>Sends a string to a method of the named object in the next frame, as the native side's UnitySendMessage does.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			lock (s_messages)
				s_messages.Add(new[] { objectName, methodName, message });
		}

		internal static void Deliver()
		{
			string[][] pending;
			lock (s_messages)
			{
				pending = s_messages.ToArray();
				s_messages.Clear();
			}
			foreach (string[] m in pending)
			{
				GameObject go = GameObject.Find(m[0]);
				if (go != null)
					go.SendMessage(m[1], m[2], SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	sealed class LocalTestUser : ILocalUser
	{
		bool m_authenticated;
		public string id { get { return m_authenticated ? "G:0000000001" : "0"; } }
		public bool authenticated { get { return m_authenticated; } }
		public void Authenticate(Action<bool> callback)
		{
			m_authenticated = true;
			callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	sealed class GameCenterPlaceholder { }
}

namespace UnityEngine.SceneManagement
{
	sealed class SceneManagementPlaceholder { }
}

namespace UnityEngine.AI
{
	sealed class AIPlaceholder { }
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	/// <summary>The platform's social service: a local test account signs in.</summary>
	public static class Social
	{
		static readonly ILocalUser s_user = new LocalTestUser();
		public static ILocalUser localUser { get { return s_user; } }
		public static void ShowAchievementsUI() { }
		public static void ShowLeaderboardUI() { }
	}
}
