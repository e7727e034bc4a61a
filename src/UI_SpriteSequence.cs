/*
 * Cycles an Image through _sprites at _speed frames per second since level load, padding each
 * cycle with _emptyFrame extra frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SpriteSequence : MonoBehaviour {

	[SerializeField]
	private Sprite[] _sprites;
	[SerializeField]
	private float _speed;
	[SerializeField]
	private int _emptyFrame;
	private Image _image;
	private int _index;
	private int _lastIndex = -1;

	void Start () 
	{
		_image = transform.GetComponent<Image> ();
	}

	void FixedUpdate () 
	{
		if (_image != null) 
		{
			_index = ((int)(Time.timeSinceLevelLoad * _speed)) % (_sprites.Length + _emptyFrame);
			if (_index != _lastIndex) 
			{
				// Padding frames hold the last sprite: with 4 sprites and 2 padding frames,
				// indices 4 and 5 show sprite 3.
				int index = Mathf.Min(_index, _sprites.Length - 1);
				_image.sprite = _sprites[index];
				_lastIndex = _index;
			}
		}
	}
}
