/*
 * Builds a cone mesh that fans from the origin to a ring of radius 0.5 at height 0.5. It colors
 * the ring so only an arc around +z is visible and the rest is transparent. Awake must run before
 * SetArc, which rebuilds vertices, triangles and colors on every call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MeshCircleTest2 : MonoBehaviour
{
    private const int	CYLINDER_CYCLE_DATIL	= 360;

    const float PI = 3.1415927f;

    private List<Vector3>	_vertex;
    private List<Vector2>	_uv;
    private List<int>		_index;

    private MeshFilter _meshFilter;

	List<Color>	_colors	= new List<Color>();
	
	// Use this for initialization
	void Awake () 
	{
		_meshFilter	    = GetComponent<MeshFilter>();
		_vertex		    = new List<Vector3>();
		_uv			    = new List<Vector2>();
		_index		    = new List<int>();
		_colors         = new List<Color>();
	}

	void Start () 
	{	
	}

	/// <summary>
	/// angleofhalf is compared with the rim index i, which advances about one degree per step, so
	/// it acts as a half-angle. With 30, rim indices 0–30 and 330–360 are visible.
	/// </summary>
	public void	SetArc(float angleofhalf)
	{
		_vertex.Clear();
		_colors.Clear();
		_index.Clear();

		Vector3 pos;
		pos			= new Vector3();
		pos.x			= 0;
		pos.y			= 0;
		pos.z			= 0;
		_vertex.Add(pos);
		_colors.Add(new Color(0.5f,0.5f,0.5f,0.5f));

		// 361 rim vertices plus the center make 362 vertices, matching the 362 colors.
		for(int i = 0; i < CYLINDER_CYCLE_DATIL+1; i++)
		{
			float	angle;
			// The step is 2π/359, so i 359 lands on a full turn.
			angle			= (2*PI)*i/(CYLINDER_CYCLE_DATIL-1);
			Vector3 xz	 = new Vector3();
			xz.x		=	(float)Math.Sin(angle) /2;
			xz.y		=	0.5f;
			xz.z		=	(float)Math.Cos(angle) /2;
			_vertex.Add(xz);
            if ((i>angleofhalf) && (i<360-angleofhalf))
            {
				_colors.Add(new Color(0,0,0,0));
            }
            else
            {
				_colors.Add(new Color(1f,1f,1f,0.8f));
			}
		}

		// Builds 360 triangles (0, i+1, i+2); the last one reaches vertex 361, the final rim
		// vertex.
		for(int i = 0; i < CYLINDER_CYCLE_DATIL; i++)
		{		
			_index.Add(0);
            _index.Add(i + 1);
            _index.Add(i + 2);
        }

		// Vertices are set before triangles so every triangle index refers to an existing vertex.
		_meshFilter.mesh.vertices=_vertex.ToArray();
		_meshFilter.mesh.triangles=_index.ToArray();
		
		_meshFilter.mesh.colors = new Color[_colors.Count];
		_meshFilter.mesh.colors	= _colors.ToArray();
		_meshFilter.mesh.Optimize();
		
		_meshFilter.mesh.RecalculateNormals();
	}
}
