/*
 * Feeds shadow shader parameters to every material of the object's renderers: a fixed light
 * direction once at Start and, each frame, the height of the ground below found by a downward
 * raycast.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectShadow : MonoBehaviour {

	[SerializeField]
	private float fWorldY;
	
	private Ray rRay;
	private RaycastHit rHit;
	
	private Renderer[]				rRend;
	private List<Material> 			mMaterials;
	
	private Vector3 vLightDirection;

	private void Awake()	{
		// Get references
		rRend = gameObject.GetComponentsInChildren<Renderer>();

		mMaterials = new List<Material>();

		// Add all material references
		for (int p = 0; p < rRend.Length; p++) {
			for (int k = 0; k < rRend[p].materials.Length; k++) {
				// Renderer.materials returns per-renderer instances, so these settings affect only
				// this object.
				mMaterials.Add(rRend[p].materials[k]);
			}
		}
	}

	private void Start() {

		vLightDirection = Vector3.Normalize(new Vector3(-0.2f, 0.37f, -0.3f));

		for (int k = 0; k < mMaterials.Count; k++) {
			mMaterials[k].SetFloat("_LightDirectionX", vLightDirection.x);
			mMaterials[k].SetFloat("_LightDirectionY", vLightDirection.y);
			mMaterials[k].SetFloat("_LightDirectionZ", vLightDirection.z);
		}
	}

	public void DisableShadow()
	{
		for (int i = 0; i < mMaterials.Count; i++) 
		{
			mMaterials[i].SetFloat("_ShadowInt",1f);
		}
	}

	private void Update() {

		// The ray starts one unit above the pivot so ground at pivot level is still hit; only
		// Untagged or NavMesh hits count, raised by 0.05, so a hit at y 2.0 gives 2.05.
		rRay = new Ray(transform.position + Vector3.up, Vector3.down);

		if (Physics.Raycast(rRay, out rHit)) {
			if (rHit.transform.tag == "Untagged" || rHit.transform.tag == "NavMesh") {
				fWorldY = rHit.point.y + 0.05f;

				for (int k = 0; k < mMaterials.Count; k++) {
					mMaterials[k].SetFloat("_ShadowHeight", fWorldY);
				}
			}
		}
	}
}
