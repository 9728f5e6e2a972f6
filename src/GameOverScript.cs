using System;
using UnityEngine;
/// <summary>
/// game over script.
/// </summary>
[Serializable]
public class GameOverScript
{
	/// <summary>
	/// Groups the game-over window's widgets so they can be wired in the Inspector.
	/// </summary>
	public GameObject gameOverWindow;
	public UILabel txtlevel;
	public UILabel txtScore;
}
