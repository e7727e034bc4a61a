using UnityEngine;

namespace DORTATIA
{
	public class BaseObjectProjectile : MonoBehaviour {
		private Vector3 vPositionStart = new Vector3();
		private Quaternion qRotationStart = new Quaternion();
		private Vector3 vPositionDestination = new Vector3();

		// 가시성을 위해 스킬구조체의 맴버변수로 이동시키지 않음
		public GameObject _Target;
		public float fSpeed;
		public float fAcceleration;
		public float fRotSpeed;
		public float fRotAcceleration;

		// Use this for initialization
		void Start () {
			// The start pose is captured on the first enabled frame, not at instantiation. Moves
			// made before Start are included in the recorded start.
			vPositionStart = transform.position;
			qRotationStart = transform.rotation;
		}
		
		// Update is called once per frame
		void Update () {
		}
	}
}
