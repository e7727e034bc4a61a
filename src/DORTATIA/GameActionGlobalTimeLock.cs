/*
 * Declares a game action type with no members beyond an empty constructor.
 */
using UnityEngine;

namespace DORTATIA
{
public class GameActionGlobalTimeLock: DORTATIA.IGameAction {

	public GameActionGlobalTimeLock()
	{

	}
}
}
