using System;
using UnityEngine;

/// <summary>
/// failed game script.
/// </summary>
[Serializable]
public class FailedGameScript
{
	/// <summary>
	/// Groups the failed window's widgets so they can be wired in the Inspector.
	/// </summary>
	public GameObject failedWindow;
	public UILabel txtTitle;
	public UILabel txtScore;
	public UILabel txtDescription;
}
