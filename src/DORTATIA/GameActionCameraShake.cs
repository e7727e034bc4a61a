/*
 * Excute asks the input's BaseObject to play camera shake eventID, passing delayTime, which is
 * zero or below when Excute is reached through Run.
 */
using UnityEngine;
namespace DORTATIA
{
	public class GameActionCameraShake : IGameAction
	{
		
		public int eventID;
		
		public override void Excute(GameObject input)
		{
			if ( input == null )
			{
				return;
			}
			BaseObject baseObject = input.GetComponent<BaseObject>();
			if ( baseObject == null)
			{
				return;
			}
			
			baseObject.PlayCameraShake( eventID, delayTime );
		}

	}
	
}
