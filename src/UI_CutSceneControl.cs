/*
 * Shows one sprite from a serialized list on a focus image, starting with the first, and switches
 * to another by index on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CutSceneControl : MonoBehaviour {
	private readonly int DEFAULT_INDEX = -1 ;
	private readonly int START_INDEX = 0 ;

	[SerializeField]
	private Sprite[]    _CutSceneSprite = null ;

	[SerializeField]
	private Image       _CutSceneFocusImage = null ;

	// Use this for initialization
	void Start () {
		_CutSceneFocusImage.sprite = _CutSceneSprite[START_INDEX] ;
	}

    public void SetCutSceneChange(int index) { 
        // Indices outside 0 to length - 1 are ignored and the current sprite stays.
        if(DEFAULT_INDEX < index && index < _CutSceneSprite.Length) {
          _CutSceneFocusImage.sprite = _CutSceneSprite[index]; 
        }
    }

    public int GetCutSceneLength() { 
        return _CutSceneSprite.Length ; 
    }
}
