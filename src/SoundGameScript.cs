/*
 * Serializable set of game sound clips, plus one audio source for action sounds and one for level
 * sounds.
 */
using System;
using UnityEngine;

/// <summary>
/// sound game script.
/// </summary>
[Serializable]
public class SoundGameScript
{
	public AudioClip clipSelection;
	public AudioClip clipCorrect;
	public AudioClip clipWrong;
	public AudioClip clipLevelCompleted;
	public AudioClip clipLevelLoaded;
	public AudioClip clipLevelSwap;
	public AudioClip clipTrue;
	public AudioSource actionSound;
	public AudioSource levelSound;
}
