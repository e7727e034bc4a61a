/*
 * Colors UI vertices in groups of four so each quad fades from topColor to bottomColor, run by the
 * UI system whenever the graphic's vertices are rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 简单的纵向渐变实现
/// </summary>
[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
    [SerializeField]
    private Color32 topColor = Color.white;

    [SerializeField]
    private Color32 bottomColor = Color.black;        //渐变的颜色


    public Color32 TopColor
    {
        get { return topColor; }
        set { topColor = value; }
    }

    public Color32 BottomColor
    {
        get { return bottomColor; }
        set { bottomColor = value; }
    }

    private UIVertex uiVertex;    //一个UI字符的面片

    private int iVertCount;        //UI字符面片个数

    public override void ModifyVertices(List<UIVertex> vertexList)
    {
        iVertCount = vertexList.Count;

        if (!IsActive() || iVertCount == 0)
        {
            return;
        }

        //遍历每一个UI面片，修改顶点颜色
        for (int i = 0; i < iVertCount; i++)
        {
            uiVertex = vertexList[i];

            // Within each group of four, positions 0 and 1 get topColor and positions 2 and 3 get
            // bottomColor; for example, i=5 gives (5-1)%4==0 and so top, while i=6 gives bottom.
            uiVertex.color = (i % 4 == 0 || (i - 1) % 4 == 0) ? topColor : bottomColor;

            vertexList[i] = uiVertex;
        }
    }
}
