/*
 * Aims and stretches a beam effect from its object toward the FX_DMG point of the root
 * BaseObject's target every frame, and hides itself once the source's HP reaches zero.
 */
using UnityEngine;

namespace DORTATIA {
	public class ThunderFXTest : MonoBehaviour 
	{
		[SerializeField] private bool bAutoTarget;
		[SerializeField] private Transform tTarget;	
		private BaseObject cBaseObjectSrc;
		private BaseObject cBaseObjectTarget;
		private float fDistance;
		private float fClampedDistance;
		private GameObject TargetObject;
		
		private Vector3 vScale = new Vector3();
		private void Start() 
		{
			if (bAutoTarget) 
			{
				SetTargetInfo();
			}
			vScale = Vector3.one;
		}
		
		private void SetTargetInfo()
		{
			cBaseObjectSrc = transform.root.GetComponent<BaseObject>();
			if (null != cBaseObjectSrc && null != cBaseObjectSrc.TARGET_TRANS) 
			{
				TargetObject = cBaseObjectSrc.TARGET;
				tTarget = cBaseObjectSrc.TARGET_TRANS.FindChild("FX_DMG").transform;
				cBaseObjectTarget = TargetObject.GetComponent<BaseObject>();
			}
		}
		
		private void Update() 
		{
			// Target info is re-read every frame, so the beam follows target changes.
			SetTargetInfo();
			if (tTarget)
			{
				transform.LookAt(tTarget.position);
				fDistance = Vector3.Distance(transform.position, tTarget.position);
				// Width and height follow the distance clamped to 4..10, while length takes the
				// raw distance: at 2.5 units the scale is (4, 4, 2.5), at 15 it is (10, 10, 15).
				fClampedDistance = Mathf.Clamp(fDistance, 4, 10);
				vScale.x = fClampedDistance;
				vScale.y = fClampedDistance;
				vScale.z = fDistance;
				transform.localScale = vScale;
				if(TargetObject != null && TargetObject.GetComponent<BaseObject>().aspBase.HP <= 0)
				{
					SetTargetInfo();
				}
			}
			else
			{
				SetTargetInfo();
			}
			
			if(cBaseObjectSrc != null && cBaseObjectSrc.aspBase.HP <= 0)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
