/*
 * Generic base for object pools. Each entry sits in either an idle list or a running list,
 * MoveToPool and MoveToRun shift it between the two, and subclasses decide in Update when running
 * entries go back. A string-keyed dictionary sits alongside, and the count given to the
 * constructor is stored and reported but caps nothing here.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GamePool<T> where T : class
{
	protected int ObjectPoolCount;

	protected List<T> objectsPoolData;
	protected List<T> objectsRunData;

	protected Dictionary<string, T> objectPoolList;

	public abstract void Update();

	public GamePool(int TotalObjectCount)
	{
		ObjectPoolCount = TotalObjectCount;

		objectsPoolData = new List<T>();
		objectsRunData = new List<T>();
		objectPoolList = new Dictionary<string, T>();
	}

	public virtual void MoveToPool(T inputData)
	{
		objectsPoolData.Add(inputData);
		objectsRunData.Remove(inputData);
	}

	public virtual void MoveToRun(T inputData)
	{
		objectsRunData.Add(inputData);
		objectsPoolData.Remove(inputData);
	}

	/// <summary>
	/// Clears both lists but leaves the dictionary as it is.
	/// </summary>
	public void RemoveAllForZoneLoad()
	{
		objectsPoolData.Clear();
		objectsRunData.Clear();
	}

	protected int RunCount { get { return objectsRunData.Count; } }

	protected int PoolCount { get { return objectsPoolData.Count; } }

	public List<T> OBJECT_POOL_DATA { get { return objectsPoolData; } }
	public List<T> OBJECT_RUN_DATA { get { return objectsRunData; } }

	public int TOTAL_POOL_COUNT { get { return ObjectPoolCount; } }

	public Dictionary<string, T> OBJECT_POOL_LIST { get { return objectPoolList; } }
}
