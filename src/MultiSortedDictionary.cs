/*
 * Maps each key to a list of values, kept in key order by the default or the given comparer.
 * Adding under an existing key appends to that key's list.
 */
using System.Collections;
using System.Collections.Generic;

public class MultiSortedDictionary<Key, T> 
{
	protected SortedDictionary<Key, List<T>> dic_;
	
	public MultiSortedDictionary()
	{
		dic_	 = new SortedDictionary<Key, List<T>>(); ;
	}
	
	public MultiSortedDictionary(IComparer<Key> comparer)
	{
		dic_ = new SortedDictionary<Key, List<T>>(comparer);
	}

	public void Add(Key key, T value)
	{
		List<T> list = null;
		if (dic_.TryGetValue(key, out list))
		{
			list.Add(value);
		}
		else
		{
			list = new List<T>();
			list.Add(value);
			dic_.Add(key, list);
		}
	}

	public void Clear()
	{
		dic_.Clear();
	}

	/// <summary>
	/// Counts keys, not values.
	/// </summary>
	public int Count()
	{
		return dic_.Count;
	}

	public bool ContainsKey(Key key)
	{
		return dic_.ContainsKey(key);
	}
	/// <summary>
	/// Reading a missing key inserts an empty list, which raises Count and makes ContainsKey true.
	/// </summary>
	public List<T> this[Key key]
	{
		get
		{
			List<T> list = null;
			if (!dic_.TryGetValue(key, out list))
			{
				list = new List<T>();
				dic_.Add(key, list);
			}
			return list;
		}
	}

	public IEnumerable<Key> keys
	{
		get
		{
			return dic_.Keys;
		}
	}
	
	//툴 에서만 사용할 것
	public SortedDictionary<Key, List<T>>	GetListAllForTool()
	{
		// Returns the internal dictionary itself, so changes made through it change this
		// collection.
		return dic_;
	}
	
	public SortedDictionary<Key, List<T>>.Enumerator GetEnumerator()
	{
		return dic_.GetEnumerator();
	}
}
