/***
  * shows performance in frames per second.  Attach to a game object in the scene 
  * such as a camera.  The component shows ms per frame and the average FPS over
  * the updateInterval which by default is one second.
 */

using UnityEngine;

public class ShowFpsForCsharp : MonoBehaviour {
	private GUIText gui;
	private double lastInterval;
	private int frames = 0;
	private float updateInterval = 1.0f;

	void Start () 
	{
		lastInterval = Time.realtimeSinceStartup ;
		frames = 0;
	} 

	void OnDestroy()
	{
		if (gui) {
			GameObject.DestroyImmediate (gui.gameObject);		
		}
	}

	void Update ()
	{
		++frames; 
		float timeNow = Time.realtimeSinceStartup ;
		// The readout refreshes only once per interval, so the first text appears after about a
		// second.
		if (timeNow > lastInterval + updateInterval) {
			if (gui == null) 
			{
				GameObject obj = new GameObject ("FPS Display", typeof (GUIText)); 
				// The hidden object outlives scene loads and is never saved, so OnDestroy has to
				// remove it explicitly.
				obj.hideFlags = HideFlags.HideAndDontSave;
				obj.transform.position.Set (0,0,0);
				gui = obj.guiText;
				gui.pixelOffset = new Vector2 (5,55);
			}
			float fps = (float )frames / ((float )(timeNow - lastInterval));
			// Max keeps the division finite. For example, 50 frames over 1 second gives 50.00 FPS
			// and 20.0 ms.
			float ms = 1000.0f / Mathf.Max (fps, 0.00001f);
			gui.text = ms .ToString ("f1") + "ms " + fps.ToString ("f2") + "FPS";
			frames = 0;
			lastInterval = timeNow;
		}
	}
}
