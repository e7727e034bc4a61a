// Stand-in for the Facebook SDK for Unity (the FB class, FBResult, HttpMethod): a sign-in service, not
// rebuilt. Init succeeds at once, Login signs in a local test account kept in PlayerPrefs, API calls
// back at once, and ActivateApp and AppEvents do nothing.
using System;
using System.Collections.Generic;
using Facebook;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod
	{
		POST,
	}

	public class FBResult
	{
	}
}

public sealed class FB
{
	private const string TestAccountKey = "FB_StandIn_TestUserId";

	public static bool IsInitialized { get; private set; }

	public static bool IsLoggedIn { get; private set; }

	public static string UserId { get; private set; } = "";

	public static string AccessToken { get; private set; } = "";

	public static void Init(InitDelegate onInitComplete)
	{
		IsInitialized = true;
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void ActivateApp()
	{
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		// The test account of this player folder: made once, then the same on every sign-in.
		string id = PlayerPrefs.GetString(TestAccountKey, "");
		if (id.Length == 0)
		{
			id = "test_" + Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString(TestAccountKey, id);
			PlayerPrefs.Save();
		}
		UserId = id;
		AccessToken = "token_" + id;
		IsLoggedIn = true;
		if (callback != null)
			callback(new FBResult());
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = "";
		AccessToken = "";
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		// The caller reads the signed-in account from UserId.
		if (callback != null)
			callback(new FBResult());
	}

	public static class AppEvents
	{
		public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
		{
		}
	}
}
