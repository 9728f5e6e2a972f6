/*
 * Serializable HUD state: level, search, swap and score counters with their labels, a time slider,
 * two floating score texts and the mode label.
 */
using System;
using UnityEngine;

/// <summary>
/// hud game script.
/// </summary>
[Serializable]
public class HUDGameScript
{
	public GameObject hudWindow;
	public UILabel txtlevel;
	public int search = 5;
	public UILabel txtsearch;
	public int swap = 5;
	public UILabel txtswap;
	public int score = 0;
	public UILabel txtscore;
	public UISlider timeLine;
	public ScoreText lblNameItem;
	public ScoreText scoreText;
	public int mode;
	public UILabel lblMode;
}
