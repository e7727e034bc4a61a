/*
 * At Start, builds a scene environment from serialized data. Each lightmap object entry is
 * instantiated under the Mesh child, global fog, ambient, skybox and lightmap settings are
 * applied, and the Mesh children are then combined for static batching. The Set, Init and Add
 * methods write the same fields, so they take effect only if called before Start.
 * InitLightmapObjectsSetting must come before AddLightmapObject, which adds to the list it
 * creates.
 */
using DORTATIA;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	/// <summary>
	/// Placement record for one object: the prefab, its materials, local position, Euler rotation
	/// and scale, and its lightmap index with tiling and offset.
	/// </summary>
	[Serializable]
	public class sLightmapObjectsSetting
	{
		public string Name;
		public GameObject Model;
		public Material[] Materials;
		public Vector3 Position;
		public Vector3 Rotation;
		public Vector3 Scale;
		public int LightmapIndex;
		public Vector4 LightmapUV;
	}

	[DisallowMultipleComponent]
	public class WorldEnvironment : WorldControl 
	{
		[SerializeField]
		private GameObject _envMeshModel;
		[SerializeField]
		private sSceneRenderSetting _sceneRenderSetting;
		[SerializeField]
		private sSceneLightmapSetting _sceneLightmapSetting;
		[SerializeField]
		private List<sLightmapObjectsSetting> _lightmapObjectsSetting;

		protected override void Awake()
		{
			base.Awake();
		}
		
		protected override void Start()
		{
			base.Start();

			// The Mesh child is the parent of every placed object and the root handed to static
			// batching.
			Transform trsfmMesh = this.Find("Mesh");
			
			float elapsedTime = Time.realtimeSinceStartup;
			for( int i = 0; this._lightmapObjectsSetting.Count > i; i++ )
			{
				GameObject lightmapObject = this._lightmapObjectsSetting[i].Model;
				// Entries without a model are skipped.
				if( null == lightmapObject )
					continue;
				
				GameObject thisLightmapObject = UnityEngine.Object.Instantiate( lightmapObject ) as GameObject;
				thisLightmapObject.transform.SetParent( trsfmMesh );
				thisLightmapObject.transform.localPosition = this._lightmapObjectsSetting[i].Position;
				thisLightmapObject.transform.localRotation = Quaternion.Euler( this._lightmapObjectsSetting[i].Rotation );
				thisLightmapObject.transform.localScale = this._lightmapObjectsSetting[i].Scale;
				// Marked static before the combine at the end of Start.
				thisLightmapObject.isStatic = true;

				//배치한 오브젝트 중에 정적 라이트맵을 가진 것들은 Index를 잡아 줘야 한다.
				if( 0 <= this._lightmapObjectsSetting[i].LightmapIndex &&
				   false == this._lightmapObjectsSetting[i].Name.IsNullOrEmptyString() )
				{
					// Lightmap data is applied only when the index is 0 or more and the name is
					// non-empty; an entry with index -1 keeps the renderer's own lightmap values.
					thisLightmapObject.renderer.lightmapIndex = this._lightmapObjectsSetting[i].LightmapIndex;
					thisLightmapObject.renderer.lightmapTilingOffset = this._lightmapObjectsSetting[i].LightmapUV;
				}
				// Materials are replaced on every placed object, whatever its lightmap state.
				thisLightmapObject.renderer.sharedMaterials = this._lightmapObjectsSetting[i].Materials;
			}

			this.SetupSceneRenderSetting();
			this.SetupSceneLightmapSetting();
			
			// Runs after the loop, so every placed object is part of the combined batch.
			StaticBatchingUtility.Combine(trsfmMesh.gameObject);
		}
		
		public void SetSceneRenderSetting( sSceneRenderSetting setting_ )
		{
			this._sceneRenderSetting = setting_;
		}
		public void SetSceneLightmapSetting( sSceneLightmapSetting setting_ )
		{
			this._sceneLightmapSetting = setting_;
		}
		public void InitLightmapObjectsSetting()
		{
			this._lightmapObjectsSetting = new List<sLightmapObjectsSetting>();
		}
		public void AddLightmapObject( sLightmapObjectsSetting lightmapObject_ )
		{
			this._lightmapObjectsSetting.Add( lightmapObject_ );
		}
		
		protected void SetupSceneRenderSetting()
		{
			// Fog is always switched to match the setting. Ambient colour and camera background
			// are set only when fog is on, so with fog off they keep their earlier values. The
			// mode is linear, so start and end distances shape the fog.
			RenderSettings.fog = this._sceneRenderSetting.FogEnable;
			if( this._sceneRenderSetting.FogEnable )
			{
				RenderSettings.fogColor = this._sceneRenderSetting.FogColor;
				RenderSettings.fogDensity = this._sceneRenderSetting.FogDensity;
				RenderSettings.fogStartDistance = this._sceneRenderSetting.FogStart;
				RenderSettings.fogEndDistance = this._sceneRenderSetting.FogEnd;
				RenderSettings.fogMode = FogMode.Linear;
				
				RenderSettings.ambientLight = this._sceneRenderSetting.AmbientColor;
				Camera.main.backgroundColor = this._sceneRenderSetting.FogColor;
			}
			// With no skybox given, the current skybox stays.
			if( null != this._sceneRenderSetting.Skybox )
			{
				RenderSettings.skybox = this._sceneRenderSetting.Skybox;
			}
		}
		protected void SetupSceneLightmapSetting()
		{
			// Each texture becomes the far map of one LightmapData in the same order, so three
			// textures give entries 0 to 2 for the LightmapIndex values used in Start. With no
			// textures, the existing lightmaps stay.
			LightmapSettings.lightmapsMode = LightmapsMode.Single;
			if( false == this._sceneLightmapSetting.LightmapTextures.IsNullOrEmpty() )
			{
				LightmapData[] datas = new LightmapData[this._sceneLightmapSetting.LightmapTextures.Length];
				for( int i = 0; i < datas.Length; i++ )
				{
					LightmapData data = new LightmapData();
					data.lightmapFar = this._sceneLightmapSetting.LightmapTextures[i];
					datas[i] = data;
				}
				LightmapSettings.lightmaps = datas;
			}
			// Light probes are assigned even when the setting holds none.
			LightmapSettings.lightProbes = this._sceneLightmapSetting.LightProbe;
		}
	} // class WorldEnvironment.
}
