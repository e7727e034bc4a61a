/*
 * Shows a plain line of text: Awake caches the child Text named "Text", and Setup replaces its
 * contents.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DORTATIA
{
	public class UIEntry_ItemSubOptionText : UIControl
	{
		Text	_txtDesc = null;

		protected override void Awake()
		{
			base.Awake();

			_txtDesc = Find<Text>("Text");
		}

        public void Setup(string data_)
        {
            _txtDesc.text = data_;
        }
    }
}
