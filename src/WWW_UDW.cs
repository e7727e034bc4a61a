/*
 * Sends GET and POST requests through Unity's WWW and polls each one in a coroutine until it is
 * done, fails, or runs past the timeout. A success is reported to OnHttpRequest listeners with the
 * caller's id. A failure or timeout instead sets the connection state to Error and shows a
 * two-button popup whose buttons quit the app or resend the same id, url and form. Timed-out
 * requests go into errorWWWList, and Update disposes each one once it has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DORTATIA;


public class WWW_UDW : MonoBehaviour {

	public delegate void HttpRequestDelegate(int id, WWW www);
	public event HttpRequestDelegate OnHttpRequest;
	
	private static WWW_UDW _instance = null;
	
	int requestId = 0;
	private static GameObject container;
	
	private List<WWW> errorWWWList;

	/// <summary>
	/// Returns the scene's instance, or creates a GameObject holding one that survives scene loads.
	/// </summary>
	public static WWW_UDW instace
	{
		get
		{
			if(null == _instance)
			{
				_instance = FindObjectOfType( typeof(WWW_UDW) ) as WWW_UDW;
				if(_instance == null)
				{
					GameObject go = new GameObject( "WWW_UDW", typeof( WWW_UDW ) );
					_instance = go.GetComponent< WWW_UDW >();
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}

	void Start()
	{
		errorWWWList = new List<WWW>();
	}

	void Update()
	{
		// Disposes at most one finished request per frame; the break stops the loop after RemoveAt
		// has shifted the indices.
		for(int i=0; i<errorWWWList.Count; i++)
		{
			if(errorWWWList[i].isDone)
			{
				errorWWWList[i].Dispose();
				errorWWWList[i] = null;
				errorWWWList.RemoveAt(i);
				break;
			}
		}
	}

	public void GET(int id, string url)
	{
		
		WWW www = new WWW(url);
		// Returns at once; GET_Aync starts the same request but lets a caller yield until it ends.
		StartCoroutine(WaitForRequest(id, www, null));

	}
	
	public IEnumerator GET_Aync(int id, string url)
	{
		WWW www = new WWW(url);
		yield return StartCoroutine(WaitForRequest(id, www, null));

	}

	// Sends the failed request again: the same id and url, and the same form for a post.
	public void Resend_Get_Aync(int id, string url, WWWForm form)
	{
		MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Set_All_UI_Visible(true);
		
		// A non-null form makes the resend a POST, as the original request was.
		WWW www = form != null ? new WWW(url, form) : new WWW(url);
		StartCoroutine(WaitForRequest(id, www, form));
	}
	
	public void post(int id, string url, IDictionary<string, string> data)
	{
		WWWForm form = new WWWForm();
		
		// Each entry becomes one form field; a null dictionary throws here.
		foreach(KeyValuePair<string,string> post_arg in data)
		{
			form.AddField(post_arg.Key, post_arg.Value);
		}
		
		WWW www = new WWW(url, form);
		
		StartCoroutine(WaitForRequest(id, www, form));
	}
	
	private IEnumerator WaitForRequest(int id, WWW www, WWWForm form)
	{
		string url = www.url;
		// Each request keeps its own timeout counter, so requests running at once do not add to one
		// another's time.
		float packetSendingTime = 0f;
		www.threadPriority = UnityEngine.ThreadPriority.Low;

		// Time.deltaTime is added each frame, so with a limit of 10 seconds at 60 frames per
		// second the loop gives up after about 600 frames.
		while( false == www.isDone && 
			Const.NET_PACKET_SENDING_TIME_OUT_SEC >= packetSendingTime &&
		      string.IsNullOrEmpty(www.error) == true )
		 {
			packetSendingTime += Time.deltaTime;
			yield return null;
		}

		// Errors are checked before the timeout, so a request that has failed always takes this
		// path and is disposed at once.
		if( false == string.IsNullOrEmpty( www.error ) )
		{
			MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Set_All_UI_Visible(false);
			MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowTwoButtonPopup(MonoSingleton<DORTATIA.TableManager, DontDestroyable>.inst.GetTxtClientMessage( 1007 ), null, null,
			                                                                            Application.Quit,null, () => Resend_Get_Aync(id, url, form) );
			www.Dispose();
			
			MonoSingleton<GameMain, DontDestroyable>.inst.UDW_CONNET.SetUDWState(eUDWState.Error);
			yield break;
		}
		
		if( Const.NET_PACKET_SENDING_TIME_OUT_SEC < packetSendingTime )
		{
			MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Set_All_UI_Visible(false);
			MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowTwoButtonPopup(MonoSingleton<DORTATIA.TableManager, DontDestroyable>.inst.GetTxtClientMessage( 1007 ), null, null,
			                                                                            Application.Quit,null, () => Resend_Get_Aync(id, url, form) );
			// A timed-out request may still be running, so it is not disposed here; Update
			// disposes it when it finishes.
			errorWWWList.Add(www);
			MonoSingleton<GameMain, DontDestroyable>.inst.UDW_CONNET.SetUDWState(eUDWState.Error);
			yield break;
		}

		// Listeners get the request before it is disposed on the next line, so they must read its
		// data inside the callback.
		bool hasCompleteListener = (OnHttpRequest != null);
		if( hasCompleteListener == true )
		{
			OnHttpRequest(id, www);
		}
	
		www.Dispose();
	}
}
