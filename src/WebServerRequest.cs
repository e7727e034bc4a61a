/*
 * Sends game packets to a web server through Unity's WWW and hands the response text to
 * Peer.OnCompletedRequest. SendForGet and SendForPost start a coroutine. POST uses
 * DownloadForPost, except the security packet, which uses DownloadForPostSecurity: it ends the
 * same way but shows no popups on failure. The POST coroutines poll each frame until the request
 * finishes, errors or the accumulated _packetSendingTime passes the timeout; every exit clears
 * NetworkManager.IsSendingPacket. Requests abandoned on timeout are kept in errorWWWList so Update
 * can dispose them once they finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientNetworkLib.Network;
using Packet;
using Packet.Base;

public class WebServerRequest : MonoBehaviour {
	private WWW www { get; set; }
	public WebClientPeerBase Peer { get; set; }
	public string URL { get; set; }
	public string Parameter { get; set; }

	public delegate void OnReceiveCompleted(string receivedData);

	/// <summary>
	/// Seconds spent waiting on a POST, accumulated from Time.deltaTime; every POST exit path
	/// resets it to 0.
	/// </summary>
	private float _packetSendingTime;

	/// <summary>
	/// Timed-out requests that were still running when abandoned; they are kept alive here until
	/// finished, then disposed by Update.
	/// </summary>
	private List<WWW> errorWWWList;

	void Start() {
		errorWWWList = new List<WWW>();

		URL = string.Empty;
		Parameter = string.Empty;
	}

	void Update()
	{
		// Disposes at most one finished request per frame; the break after RemoveAt keeps the loop
		// from skipping the element that shifts into index i.
		for( int i = 0; i < errorWWWList.Count; ++i )
		{
			if( errorWWWList[ i ].isDone ) 
			{
				errorWWWList[ i ].Dispose();
				errorWWWList[ i ] = null;

				errorWWWList.RemoveAt( i );

				break;
			}
		}
	}

	/// <summary>
	/// Returns false only when Peer is missing. The coroutine is started by name and reads
	/// Peer.URL, not the URL field set here.
	/// </summary>
	public bool SendForGet(IPacket packet) {
		if( Peer == null ) return false;
		URL = Peer.GetURL( packet );
		StartCoroutine( "DownloadForGet" );

		return true;
	}

	/// <summary>
	/// Always returns true; the outcome arrives later through Peer.OnCompletedRequest or a popup.
	/// The security packet id selects the silent coroutine.
	/// </summary>
	public bool SendForPost(IPacket packet) {
		URL = Peer.GetURL( packet );
		Parameter = Peer.Parameter;
		
		WWWForm form = new WWWForm();
		form.AddField( "param", Peer.Parameter );

		if( packet.GetPacketId() != ePacketId.PKTGameSecurity )
		{
			StartCoroutine(DownloadForPost());
		}
		else 
		{
			StartCoroutine(DownloadForPostSecurity());
		}

		return true;
	}
	
	IEnumerator DownloadForGet()
	{
		www = new WWW(Peer.URL);
		
		yield return www;
		
		Peer.OnCompletedRequest(www.text);

		DORTATIA.MonoSingleton<DORTATIA.NetworkManager, DORTATIA.DontDestroyable>.inst.IsSendingPacket = false;
	}

	IEnumerator DownloadForPost()
	{
		WWWForm form = new WWWForm();
		form.AddField( "param", Peer.Parameter );
		
		WWW www = new WWW( Peer.URL, form );
		
		www.threadPriority = ThreadPriority.Low;

		// One frame passes before polling, so the loop below starts checking on the next frame.
		yield return null;
		
		// Stops on completion, on any error text, or once the accumulated frame time exceeds the
		// timeout constant.
		while( www.isDone == false && string.IsNullOrEmpty(www.error) && _packetSendingTime <= DORTATIA.Const.NET_PACKET_SENDING_TIME_OUT_SEC )
		{
			_packetSendingTime += Time.deltaTime;
			yield return null;
		}
		
		// The request has finished with an error, so it is disposed here. The popup offers Restart
		// or ResendPacket, and the sending flag is cleared so a resend can go out.
		if( string.IsNullOrEmpty(www.error) == false )
		{
			//데이터 보낼때 네트웍이 달라졌을 경우
			DORTATIA.MonoSingleton<DORTATIA.UIManager, DORTATIA.DontDestroyable>.inst.CurCanvas.ShowTwoButtonPopup(
				DORTATIA.MonoSingleton<DORTATIA.TableManager, DORTATIA.DontDestroyable>.inst.GetTxtClientMessage(1007), null, null,
				DORTATIA.MonoSingleton<DORTATIA.SceneManager, DORTATIA.DontDestroyable>.inst.Restart, null, DORTATIA.MonoSingleton<DORTATIA.NetworkManager, DORTATIA.DontDestroyable>.inst.ResendPacket );
			DORTATIA.MonoSingleton<DORTATIA.NetworkManager, DORTATIA.DontDestroyable>.inst.IsSendingPacket = false;

			_packetSendingTime = 0f;
			www.Dispose();

			yield break;
		}
		else if( DORTATIA.Const.NET_PACKET_SENDING_TIME_OUT_SEC < _packetSendingTime )
		{
			//요청 후 응답이 Const.NET_PACKET_SENDING_TIME_OUT_SEC 이상 오지 않을 경우

			DORTATIA.MonoSingleton<DORTATIA.UIManager, DORTATIA.DontDestroyable>.inst.CurCanvas.ShowTwoButtonPopup(
				DORTATIA.MonoSingleton<DORTATIA.TableManager, DORTATIA.DontDestroyable>.inst.GetTxtClientMessage(1007), null, null,
				DORTATIA.MonoSingleton<DORTATIA.SceneManager, DORTATIA.DontDestroyable>.inst.Restart, null, DORTATIA.MonoSingleton<DORTATIA.NetworkManager, DORTATIA.DontDestroyable>.inst.ResendPacket );
			DORTATIA.MonoSingleton<DORTATIA.NetworkManager, DORTATIA.DontDestroyable>.inst.IsSendingPacket = false;

			_packetSendingTime = 0f;
			errorWWWList.Add( www );

			yield break;
		}
		
		_packetSendingTime = 0f;

		//결과값이 비정상적일 경우
		if( string.IsNullOrEmpty(www.text) )
		{
			// An empty response offers only Restart, without a resend option.
			DORTATIA.MonoSingleton<DORTATIA.UIManager, DORTATIA.DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(
				DORTATIA.MonoSingleton<DORTATIA.TableManager, DORTATIA.DontDestroyable>.inst.GetTxtMessage(103), null, null,
				DORTATIA.MonoSingleton<DORTATIA.SceneManager, DORTATIA.DontDestroyable>.inst.Restart);
			DORTATIA.MonoSingleton<DORTATIA.NetworkManager, DORTATIA.DontDestroyable>.inst.IsSendingPacket = false;

			www.Dispose();

			yield break;
		}
		
		// Only a non-empty response reaches the peer; the sending flag is cleared after the peer
		// has handled it.
		Peer.OnCompletedRequest( www.text );
		
		_packetSendingTime = 0f;
		
		www.Dispose();
		
		DORTATIA.MonoSingleton<DORTATIA.NetworkManager, DORTATIA.DontDestroyable>.inst.IsSendingPacket = false;
	}
	
	IEnumerator DownloadForPostSecurity()
	{
		WWWForm form = new WWWForm();
		form.AddField( "param", Peer.Parameter );
		
		WWW www = new WWW( Peer.URL, form );
		
		www.threadPriority = ThreadPriority.Low;


		yield return null;
		
		while( www.isDone == false && string.IsNullOrEmpty(www.error) && _packetSendingTime <= DORTATIA.Const.NET_PACKET_SENDING_TIME_OUT_SEC )
		{
			_packetSendingTime += Time.deltaTime;
			yield return null;
		}
		
		// Same error, timeout and empty-response handling as DownloadForPost, but without any
		// popup; the peer is simply not called.
		if( string.IsNullOrEmpty(www.error) == false )
		{
			_packetSendingTime = 0f;
			www.Dispose();
			DORTATIA.MonoSingleton<DORTATIA.NetworkManager, DORTATIA.DontDestroyable>.inst.IsSendingPacket = false;
			yield break;
		}
		else if( DORTATIA.Const.NET_PACKET_SENDING_TIME_OUT_SEC < _packetSendingTime )
		{
			//요청 후 응답이 Const.NET_PACKET_SENDING_TIME_OUT_SEC 이상 오지 않을 경우
			_packetSendingTime = 0f;
			errorWWWList.Add( www );
			DORTATIA.MonoSingleton<DORTATIA.NetworkManager, DORTATIA.DontDestroyable>.inst.IsSendingPacket = false;
			yield break;
		}
		
		_packetSendingTime = 0f;
		if( string.IsNullOrEmpty(www.text) )
		{
			www.Dispose();
			DORTATIA.MonoSingleton<DORTATIA.NetworkManager, DORTATIA.DontDestroyable>.inst.IsSendingPacket = false;
			yield break;
		}
		Peer.OnCompletedRequest( www.text );
		www.Dispose();
		
		DORTATIA.MonoSingleton<DORTATIA.NetworkManager, DORTATIA.DontDestroyable>.inst.IsSendingPacket = false;
	}
}
