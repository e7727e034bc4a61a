/*
 * Animates a sprite sheet on one material slot by stepping the texture's UV offset and scale
 * through a grid of uElementCount by vElementCount cells, optionally followed by emptyFrame blank
 * frames. Awake precomputes the cell size and takes the material; FixedUpdate derives the frame
 * from level time.
 */
using UnityEngine;

public class Material_Flipbook : MonoBehaviour
{
    [SerializeField]            private string textureName = "_MainTex";
    [SerializeField]            private int materialIndex;
    [SerializeField]            private int uElementCount = 1;
    [SerializeField]            private int vElementCount = 1;
    [SerializeField]            private float scrollSpeed = 10;
    [SerializeField]            private int emptyFrame;
                                private int elementCount;
                                private int uIndex;
                                private int vIndex;
                                private int index;
                                private Material mat;
                                private Vector2 uvScale = new Vector2();
                                private Vector2 uvOffset = new Vector2();
                                private Vector2 emptyVector = new Vector2();
                                private int lastIndex = -1;



    void Awake()
    {
        uvScale.x = 1 / (float)uElementCount;
        uvScale.y = 1 / (float)vElementCount;

        uvOffset = Vector2.zero;
        emptyVector = Vector2.zero;
        elementCount = uElementCount * vElementCount;

        // renderer.materials returns this renderer's own material instances, so changing the
        // offset does not affect other objects sharing the material.
        mat = renderer.materials[materialIndex];
    }

    void FixedUpdate()
    {
        if (renderer.enabled == true)
        {
            if (uElementCount > 0 && vElementCount > 0)
            {
                //time based animation
                index = (int)(Time.timeSinceLevelLoad * scrollSpeed) % (elementCount + emptyFrame);

                // Material calls happen only when the frame changes, not on every fixed step.
                if (index != lastIndex)
                {
                    if (index >= elementCount)
                    {
                        //关闭贴图
                        mat.SetTextureOffset(textureName, emptyVector);
                        // Frames past the last cell set scale and offset to zero, collapsing the
                        // texture to a single texel.
                        mat.SetTextureScale(textureName, emptyVector);

                        lastIndex = index;
                    }
                    else {
                        uIndex = index % uElementCount;
                        vIndex = index / uElementCount;

                        uvOffset.x = uvScale.x * uIndex;
                        uvOffset.y = uvScale.y * vIndex;

                        mat.SetTextureOffset(textureName, uvOffset);
                        mat.SetTextureScale(textureName, uvScale);

                        lastIndex = index;
                    }
                }
            }
        }
    }
}
