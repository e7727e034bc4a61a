/*
 * Serializable pair of a lightmap texture array and a LightProbes object.
 */
using UnityEngine;
using DORTATIA;

namespace DORTATIA
{
	/**
	 * @brief 라이트맵 값.
	 */
	[System.Serializable]
	public struct sSceneLightmapSetting
	{
		public Texture2D[]	LightmapTextures;
		public LightProbes	LightProbe;
	}
}
