/*
 * Serializable group for the level-completed window: its title, score and description labels and
 * its next button.
 */
using System;
using UnityEngine;

/// <summary>
/// completed game script.
/// </summary>
[Serializable]
public class CompletedGameScript
{
	public GameObject completedWindow;
	public UILabel txtTitle;
	public UILabel txtScore;
	public UILabel txtDescription;
	public GameObject btnNext;
}
