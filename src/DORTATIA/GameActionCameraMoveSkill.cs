/*
 * Excute switches the input object's skill camera to cameraPos and keeps the object so Final can
 * set CAMERA_POSITION.Max.
 */
using UnityEngine;
namespace DORTATIA
{
	public class GameActionCameraMoveSkill : IGameAction
	{
		public CAMERA_POSITION cameraPos;
		public DIRECTION_POSITION DirectionPosition;
		BaseObject baseObject = null;
		
		public override void Final()
		{
			// Does nothing if Excute never found a BaseObject.
			if (baseObject != null)
				baseObject.SetSkillCamera( CAMERA_POSITION.Max );
		}
		public override void Excute(GameObject input)
		{
			if ( input == null )
			{
				return;
			}	
			
			baseObject = input.GetComponent<BaseObject>();
			
			if ( baseObject == null)
			{
				return;
			}
			
			baseObject.SetSkillCamera( cameraPos );
		}
	}
	
}
