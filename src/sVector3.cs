/*
 * A plain value struct of three floats, built from components or from a Unity Vector3, with
 * Euclidean length, distance, squared distance and dot product. Length returns a double, while the
 * static methods return floats. DistanceNoSqrt skips the root: from (0,0,0) to (3,4,0) it gives
 * 25, where Distance gives 5.
 */
using System;
using UnityEngine;

/// <summary>
/// vector3
/// </summary>
public struct sVector3
{
	public float _x;
	public float _y;
	public float _z;
	
	public sVector3( float x, float y, float z )
	{
		_x = x;
		_y = y;
		_z = z;
	}
	public sVector3( Vector3 input )
	{
		_x = input.x;
		_y = input.y;
		_z = input.z;
	}
	
	public void Set( float x, float y, float z )
	{
		_x = x;
		_y = y;
		_z = z;
	}
	
	public double Length()
	{
		return Math.Sqrt(_x*_x + _y*_y + _z*_z);
	}
	
	public static float Distance( sVector3 a, sVector3 b )
	{
		float dx = b._x - a._x;
		float dy = b._y - a._y;
		float dz = b._z - a._z;
		
		return (float)Math.Sqrt(dx*dx + dy*dy + dz*dz);
	}
	public static float Distance( sVector3 a, Vector3 b )
	{
		float dx = b.x - a._x;
		float dy = b.y - a._y;
		float dz = b.z - a._z;
		
		return (float)Math.Sqrt(dx*dx + dy*dy + dz*dz);
	}
	public static float DistanceNoSqrt( sVector3 a, Vector3 b )
	{
		float dx = b.x - a._x;
		float dy = b.y - a._y;
		float dz = b.z - a._z;
		
		return dx*dx + dy*dy + dz*dz;
	}	
	public static float Dot( sVector3 a, sVector3 b )
	{
		return a._x*b._x + a._y*b._y + a._z*b._z;
	}	
}
