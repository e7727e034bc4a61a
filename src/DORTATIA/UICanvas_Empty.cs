/*
 * An empty MonoBehaviour; its Awake and Start do nothing.
 */
using UnityEngine;
using UnityEngine.UI;


namespace DORTATIA
{
	public class UICanvas_Empty : MonoBehaviour
	{
		private void Awake()
		{
		}

		private void Start()
		{
		}
	}
}
