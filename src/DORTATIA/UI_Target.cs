/*
 * Shows the name of the player character's current monster target. Update tries each frame to get
 * the player character from the GameObjectManager until it exists. It then reads the character's
 * target each frame and looks up the monster name only when the target's data index changes.
 */
using UnityEngine;
using UnityEngine.UI;
using DORTATIA;

namespace DORTATIA
{
	public class UI_Target : MonoBehaviour
	{
		[SerializeField] public GameObject TextObject;
		GameObject myGameObject;
		BaseObject myBaseObject;
		int monsterindex = 0;

		// Use this for initialization
		void Start()
		{

		}
		
		// Update is called once per frame
		void Update()
		{
			if(myGameObject != null)
			{
				if(myBaseObject.TARGET == null)
					return;
				MonsterObject to_mon = myBaseObject.TARGET.GetComponent<MonsterObject>();
				if(monsterindex != to_mon.CharDataIndex)
				{
					monsterindex = to_mon.CharDataIndex;
					MonsterInfoData data = MonoSingleton<TableManager>.inst.MONSTER_INFO.GetMonsterInfoData(monsterindex);
					TextObject.GetComponent<Text>().text = data.Name;
				}
			}
			else
			{
				myGameObject = MonoSingleton<GameObjectManager>.inst.MY_CHARACTER;
				if(myGameObject != null)
					myBaseObject = myGameObject.GetComponent<BaseObject>();			
			}
		}
	}
}
