/*
 * Shows one lobby character model: Awake reads the account's first character from the DataManager
 * singleton, and ShowCharacterObject turns on only the slot matching that character's index.
 */
using UnityEngine;
using JsonFx.Json;

namespace DORTATIA {
	public class Camera_LobbyCharacterRoot : MonoBehaviour {

		[SerializeField]
		private GameObject[] _arrCharacterObj = new GameObject[5];
		// Array 0번은 NULL로 비워둔다.

		private readonly int TEST_CHARACTER_INDEX = 0;

		// Use this for initialization
		private void Awake () 
		{
			Packet.Data.AccountData accountData = MonoSingleton<DataManager, DontDestroyable>.inst.AccountData;

			if (accountData == null) {
				return;
			}

			System.Collections.Generic.List<Packet.Data.CharacterData> CharacterDataList
				= accountData.CharacterDataList;
			
			if (CharacterDataList == null) 
			{
				return ;
			}

			if( CharacterDataList.Count > TEST_CHARACTER_INDEX )
				ShowCharacterObject ( CharacterDataList[TEST_CHARACTER_INDEX].CharacterIndex );	// 캐릭터 리소스 적용
		}

		private void ShowCharacterObject(int idxCharacter_)
		{
			for (int i = 0; i < _arrCharacterObj.Length; ++i) 
			{
				// Slot 0 is never touched, so index 3 shows slot 3 and hides 1, 2 and 4, while an
				// index of 0 or one past the array hides every slot.
				if( i == 0 ) continue;

				if( i == idxCharacter_ )
					_arrCharacterObj[i].gameObject.SetActive( true ); 
				else
					_arrCharacterObj[i].gameObject.SetActive( false );
			}
		}
	}
}
