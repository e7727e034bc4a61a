/*
 * Stores a scene's fog, ambient and skybox values, its baked lightmap textures and light probes,
 * and each object's lightmap index and tiling, then pushes them into Unity's global RenderSettings
 * and LightmapSettings. Data is filled through the setters and AddLightmapObject; Awake then
 * applies render settings, assigns lightmaps to the listed renderers, and finally statically
 * batches the child named Mesh.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SceneRenderSetting
{
    public bool BFogEnable;
    public Color CFogColor;
    public float FFogDensity;
    public float FFogStart;
    public float FFogEnd;
    public Color CAmbientColor;
    public Material mSkybox;
}


[System.Serializable]
public class SceneLightmapSetting
{
    public Texture2D[] TLightmapTextures;
    public LightProbes LpLightProbe;
}


[System.Serializable]
public class ObjectLightmapSetting
{
    public GameObject GoStaticMesh;
    public int ILightmapIndex;
    /// <summary>
    /// Copied to the renderer's lightmapTilingOffset, with scale in x and y and offset in z and w.
    /// </summary>
    public Vector4 VLightmapUV;
}


[DisallowMultipleComponent]
public class EnvironmentObject : MonoBehaviour
{
    [SerializeField]
    private SceneRenderSetting cSceneRender;

    [SerializeField]
    private SceneLightmapSetting cSceneLightmap;

    [SerializeField]
    private List<ObjectLightmapSetting> cLightmapObjects;

    public SceneRenderSetting SceneRender
    {
        get { return cSceneRender; }
    }

    public SceneLightmapSetting SceneLightmap
    {
        get { return cSceneLightmap; }
    }

    public List<ObjectLightmapSetting> LightmapObjects
    {
        get { return cLightmapObjects; }
    }

    public void SetSceneRenderSetting(SceneRenderSetting renderSetting)
    {
        cSceneRender = renderSetting;
    }

    public SceneLightmapSetting GetSceneLightmapSetting()
    {
        return cSceneLightmap;
    }

    public void SetSceneLightmapSetting(Texture2D[] tLightmapTex, LightProbes lpLightProbe)
    {
        // Mutates the existing settings object instead of replacing it, so a reference taken
        // earlier from SceneLightmap sees the new values.
        cSceneLightmap.TLightmapTextures = tLightmapTex;
        cSceneLightmap.LpLightProbe = lpLightProbe;
    }

    public void AddLightmapObject(ObjectLightmapSetting cLightmapObj)
    {
        cLightmapObjects.Add(cLightmapObj);
    }

    public void ClearLightmapObject()
    {
        // Assigns a fresh list instead of clearing in place, so a list obtained earlier through
        // LightmapObjects keeps its old entries.
        cLightmapObjects = new List<ObjectLightmapSetting>();
    }

    private void setCurrentSceneRenderSetting()
    {
        // Fog, ambient light, skybox and camera background are applied only when fog is enabled;
        // otherwise the current global settings stay as they are.
        if (cSceneRender.BFogEnable)
        {
            RenderSettings.fog = cSceneRender.BFogEnable;

            RenderSettings.fogColor = cSceneRender.CFogColor;
            RenderSettings.fogDensity = cSceneRender.FFogDensity;
            RenderSettings.fogStartDistance = cSceneRender.FFogStart;
            RenderSettings.fogEndDistance = cSceneRender.FFogEnd;
            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.ambientLight = cSceneRender.CAmbientColor;

            if (null != cSceneRender.mSkybox)
            {
                RenderSettings.skybox = cSceneRender.mSkybox;
            }

            Camera.main.backgroundColor = cSceneRender.CFogColor;
        }
    }

    private void setCurrentSceneLightmapSetting()
    {
        LightmapData[] aTmp = new LightmapData[cSceneLightmap.TLightmapTextures.Length];

        LightmapSettings.lightmapsMode = LightmapsMode.Single;

        // With no textures, no renderer indices or probes are assigned, though lightmapsMode has
        // already been set to Single.
        if (cSceneLightmap.TLightmapTextures.Length > 0)
        {
            for (int i = 0; i < cLightmapObjects.Count; i++)
            {
                if (cLightmapObjects[i].ILightmapIndex < 0
                    || cLightmapObjects[i].GoStaticMesh == null)
                {
                    continue;
                }

                cLightmapObjects[i].GoStaticMesh.renderer.lightmapIndex = cLightmapObjects[i].ILightmapIndex;
                cLightmapObjects[i].GoStaticMesh.renderer.lightmapTilingOffset = cLightmapObjects[i].VLightmapUV;
            }

            for (int i = 0; i < aTmp.Length; i++)
            {
                LightmapData cTmp = new LightmapData();

                // In Single mode each texture goes into the far slot at the same position the
                // renderers index, so ILightmapIndex 2 reads TLightmapTextures[2].
                cTmp.lightmapFar = cSceneLightmap.TLightmapTextures[i];

                aTmp[i] = cTmp;
            }

            LightmapSettings.lightmaps = aTmp;
            LightmapSettings.lightProbes = cSceneLightmap.LpLightProbe;
        }
    }

    void Awake()
    {
        setCurrentSceneRenderSetting();

        // 此方法在游戏开始的时候更新Lightmap量化信息
        setCurrentSceneLightmapSetting();

        // 静态批处理场景美术资源
        GameObject goMeshParent = transform.Find("Mesh").gameObject;
        // Needs a direct child named Mesh, because Transform.Find returns null when no such child
        // exists.
        StaticBatchingUtility.Combine(goMeshParent);
    }
}
