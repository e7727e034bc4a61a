/*
 * Fills the Text on this GameObject with a localized string as soon as the component wakes. The
 * string is looked up by _messageIndex in one of three message tables, chosen by _txtInfoType.
 * With ExecuteInEditMode this also runs in the editor. If the chosen table is not loaded, the
 * index itself is shown, and if the lookup yields no text, the marker !!NOT FOUND!! is written
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	[ExecuteInEditMode]
	public class LocalMessage : MonoBehaviour
	{
		//-----------------------------------------------------------------------------
		//Variable.
		private enum eTxtInfoType
		{
			Txt_MessageInfo = 0,
			Txt_HelpInfo,
			Txt_ClientMessageInfo,
		}
		
		//-----------------------------------------------------------------------------
		[SerializeField]
		private eTxtInfoType _txtInfoType = eTxtInfoType.Txt_MessageInfo;
		
		[SerializeField]
		private int	_messageIndex = 0;
		
		//-----------------------------------------------------------------------------
		public int MessageIndex
		{
			get { return _messageIndex; }
		}

		public string Value
		{
			set
			{
				// Null or empty input is ignored, so the current text is kept, and nothing is
				// written unless the attached Graphic is a Text.
				if(string.IsNullOrEmpty(value) == false)
				{
					Graphic _graphic = GetComponent<Graphic>();
					if(_graphic is Text)
					{
						Text text = _graphic as Text;
						text.text = value;
					}
				}
			}
		}
		
		//-----------------------------------------------------------------------------
		void Awake()
		{
			OnLocalize();
		}
		
		//-----------------------------------------------------------------------------
		void OnLocalize()
		{
			string textValue = string.Empty;
			
			switch(_txtInfoType)
			{
			case eTxtInfoType.Txt_MessageInfo:
				Txt_MessageInfo txtLocMsgInfo = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_MESSAGE_INFO;
				if(txtLocMsgInfo == null)
				{
					// With no table loaded, the raw index is shown; for example, index 42 displays
					// "42".
					Value = _messageIndex.ToString();
					return;
				}
				
				textValue = txtLocMsgInfo.GetMessage(_messageIndex);
				break;
				
			case eTxtInfoType.Txt_HelpInfo:
				Txt_HelpInfo helpInfo = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_HELP_INFO;
				if(helpInfo == null)
				{
					Value = _messageIndex.ToString();
					return;
				}
				
				textValue = helpInfo.GetMessage(_messageIndex);
				break;
				
			case eTxtInfoType.Txt_ClientMessageInfo:
				Txt_ClientMessageInfo clientMsgInfo = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_CLIENT_MESSAGE_INFO;
				if(clientMsgInfo == null)
				{
					Value = _messageIndex.ToString();
					return;
				}
				
				textValue = clientMsgInfo.GetMessage(_messageIndex);
				break;
			}
			
			// Also reached when _txtInfoType matches no case, since textValue then keeps its empty
			// starting value.
			if(textValue.IsNullOrEmptyString())
			{
				Text _text = GetComponent<Text>();
				if(_text != null)
				{
					_text.text = "!!NOT FOUND!!";
				}
			}
			else
			{
				Value = textValue;
			}
		}
	}
}
