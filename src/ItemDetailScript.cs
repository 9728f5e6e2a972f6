using System;
using UnityEngine;

/// <summary>
/// item detail script.
/// </summary>
[Serializable]
public class ItemDetailScript
{
	public GameObject itemPrefab;
	public Material lineRenderMat;
	public string[]  listNames;
	/// <summary>
	/// Defaults to 36, but a value set in the Inspector replaces this initializer.
	/// </summary>
	public int totalItem = 36;
}
