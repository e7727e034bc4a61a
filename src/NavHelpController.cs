/*
 * Checks whether a NavMesh path exists between two points, using the object's own agent.
 */
using UnityEngine;

public class NavHelpController : MonoBehaviour {

	private NavMeshAgent navAgent;


	public void Init() {

		navAgent = gameObject.GetComponent<NavMeshAgent>();

	}

	public bool IsEnableGotoDestination(Vector3 SourcePos, Vector3 DestPos) {

		if(navAgent != null) {
		
			if(!navAgent.enabled) navAgent.enabled = true;

			// The object itself moves to SourcePos so the path starts there, and it stays there
			// afterwards.
			gameObject.transform.position = SourcePos;

			NavMeshPath path = new NavMeshPath();
			navAgent.CalculatePath(DestPos, path);

			// Partial and invalid paths both count as unreachable.
			if(path.status != NavMeshPathStatus.PathComplete) {
				//길이 없음. 
				return false;
			}

			return true;
		}

		return false;
	}
}
