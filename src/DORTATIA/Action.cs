/*
 * Abstract ScriptableObject base for actions; Init keeps the given BaseObject in zp.
 */
using UnityEngine;

namespace DORTATIA
{
	public abstract class ActionBase : ScriptableObject {
		public enum AReturn { SUCCESS = 0, FAILURE, RUNNING };
		
		protected BaseObject zp;
		
		public virtual void Init (BaseObject baseObject) {
			zp = baseObject;
		}
	}
}
