/*
 * Spins the object about its own Y axis at speed degrees per second, independent of frame rate.
 */
using UnityEngine;

namespace CodeStage.AntiCheat.Examples
{
#pragma warning disable 0649
	[AddComponentMenu( "" )]
	public class ActRotatorExample : MonoBehaviour
	{
		[Range( 1, 100 )] public float speed = 5;

		void Update()
		{
			transform.Rotate( 0, speed*Time.deltaTime, 0 );
		}

	}
#pragma warning restore 0649
}
