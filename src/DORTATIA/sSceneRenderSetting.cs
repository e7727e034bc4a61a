/*
 * Serializable bundle of fog, ambient colour and skybox values matching properties of
 * UnityEngine.RenderSettings.
 */
using UnityEngine;
using DORTATIA;

namespace DORTATIA
{
	/**
	 * @brief 라이팅 값.
	 */
	[System.Serializable]
	public struct sSceneRenderSetting
	{
		public bool		FogEnable;		
		public Color	FogColor;		
		public float	FogDensity;		
		public float	FogStart;		
		public float	FogEnd;		
		public Color	AmbientColor;	
		public Material Skybox;	
	}
}
