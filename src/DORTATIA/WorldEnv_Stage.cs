/*
 * Stage environment type that adds no members to its base class.
 */
using UnityEngine;

namespace DORTATIA
{
	public class WorldEnv_Stage : WorldEnvironment
	{

	}
}
