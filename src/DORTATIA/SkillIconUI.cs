using UnityEngine;

using UnityEngine.UI;


using DORTATIA;

namespace DORTATIA 
{
	public class SkillIconUI : MonoBehaviour
	{
		public SKILL_SLOT	_slot;
		public GameObject	_icon;

		private SkillIconLoader	_iconLoader;
		private Image			_iconImage;
		private GameObject myObject;
		private int skillindex;


		// Use this for initialization
		void Start () 
		{
			_iconLoader	= GetComponent<SkillIconLoader>();
			_iconImage	= _icon.GetComponent<Image>();
			
			// With no character, skillindex stays 0 and no icon is loaded.
			myObject = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
			if (myObject != null)
			{
				skillindex = myObject.GetComponent<BaseObject>().GetSkillforSkillSlot(_slot);
            }
			if (skillindex != 0) 
			{
				// The skill index as text is the icon name; the sprite is assigned to
				// _iconImage here.
				_iconImage.sprite = _iconLoader.Load(skillindex.ToString());
			}			
		}
	}
}
