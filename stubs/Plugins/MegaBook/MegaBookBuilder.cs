// Stand-in for MegaBookBuilder of MegaFiers (the page-turning book for Unity): only the page state. "page"
// is the page to show and "Flip" the page shown, which turns toward it each frame; a page's object is the
// book's child "Page<n>", made the first time the page is asked for (the book's pages are scene content).
using System;
using System.Collections.Generic;
using UnityEngine;

public class MegaBookPage
{
	public GameObject obj;
}

public class MegaBookPageList
{
	private readonly MegaBookBuilder book;
	private readonly List<MegaBookPage> list = new List<MegaBookPage>();

	public MegaBookPageList(MegaBookBuilder book)
	{
		this.book = book;
	}

	public int Count
	{
		get { return list.Count; }
	}

	public MegaBookPage this[int index]
	{
		get
		{
			while (list.Count <= index)
			{
				string name = "Page" + list.Count;
				Transform child = book.transform.Find(name);
				if (child == null)
				{
					child = new GameObject(name, typeof(MeshRenderer)).transform;
					child.SetParent(book.transform, false);
				}
				MegaBookPage added = new MegaBookPage();
				added.obj = child.gameObject;
				list.Add(added);
			}
			return list[index];
		}
	}
}

public class MegaBookBuilder : MonoBehaviour
{
	// Pages turned per second while Flip catches up with page.
	private const float TurnSpeed = 2f;

	public float page;
	public float Flip;
	public MegaBookPageList pages;

	public MegaBookBuilder()
	{
		pages = new MegaBookPageList(this);
	}

	public int GetCurrentPage()
	{
		return (int)Math.Round(Flip);
	}

	public void SetPage(float val, bool force)
	{
		page = val;
		if (force)
			Flip = val;
	}

	private void Update()
	{
		float step = TurnSpeed * Time.deltaTime;
		if (Math.Abs(page - Flip) <= step)
			Flip = page;
		else
			Flip += Math.Sign(page - Flip) * step;
	}
}
