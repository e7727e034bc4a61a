/*
 * Keeps its object alive across scene loads and records the time since level load when it wakes;
 * its Update is empty.
 */
using UnityEngine;

public class GameDebugInfo : MonoBehaviour
{
	private GameObject _myObject;

	private string _PerfInfo = "";
	private Vector3 _charPos;

	private float TimeA;
	private int FPS;
	private int LastFPS;

	private bool isPerfInfo;
	private bool isCharacterInfo;

	void Awake()
	{
		TimeA = Time.timeSinceLevelLoad;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
	}
}
