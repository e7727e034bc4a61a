/*
 * Lobby environment; adds nothing beyond its base class's Start.
 */
using UnityEngine;

namespace DORTATIA
{
	public class WorldEnv_Lobby : WorldEnvironment
	{
		protected override void Start()
		{
			base.Start();

		}
	}
}
