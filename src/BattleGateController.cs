/*
 * Opens and closes gate walls by setting the "WallOpen" bool on their Animators. Init gathers the
 * Animators, the gate methods address them by index, and the all-gate methods also record an
 * overall open flag. After Release, the per-gate calls return without effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleGateController : MonoBehaviour {

	public GameObject[] wallObject;

	private bool bInit = false;
	private bool bAllOpenStatus = false;

	private List<Animator> wallObjectAnimator = new List<Animator>();

	public void Init() {

		if(wallObject == null) return;

		int i = 0;
		for(i=0;i<wallObject.Length;i++) {
			if(wallObject[i] != null) {
				Animator wallAnimator = wallObject[i].GetComponent<Animator>();
				if(wallAnimator != null) {
					// Null walls and walls without an Animator are skipped, so a gate index counts
					// only the kept animators. For example, if the second of three walls is empty,
					// index 1 drives the third wall.
					wallObjectAnimator.Add(wallAnimator);
				}
			}
		}

		if(wallObjectAnimator.Count > 0) bInit = true;

	}

	public void Release() {

		if(wallObject != null) wallObject = null;
		if(wallObjectAnimator.Count > 0) wallObjectAnimator.Clear();

		bInit = false;

	}

	public void OpenGate(int GateIndex) {

		if(wallObject == null) return;

		if(GateIndex < 0 || GateIndex >= wallObject.Length || GateIndex >= wallObjectAnimator.Count) return;

		wallObjectAnimator[GateIndex].SetBool("WallOpen", true);

	}

	public void CloseGate(int GateIndex) {

		if(wallObject == null) return;

		if(GateIndex < 0 || GateIndex >= wallObject.Length || GateIndex >= wallObjectAnimator.Count) return;

		wallObjectAnimator[GateIndex].SetBool("WallOpen", false);

	}

	public void OpenAllGate() {

		int i = 0;
		for(i=0;i<wallObject.Length;i++) {
			OpenGate(i);
		}

		// The flag is set even when the index check skips some gates.
		bAllOpenStatus = true;

	}
	
	public void CloseAllGate() {

		int i = 0;
		for(i=0;i<wallObject.Length;i++) {
			CloseGate(i);
		}

		bAllOpenStatus = false;

	}

	public void SetInit(bool bCheck) { bInit = bCheck; }
	public bool GetInit() { return bInit; }
	public void SetAllOpenFlag(bool bCheck) { bAllOpenStatus = bCheck; }
	public bool GetAllOpenFlag() { return bAllOpenStatus; }

}
