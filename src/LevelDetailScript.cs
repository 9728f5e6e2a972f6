/*
 * Serializable settings for one level: its number, the direction the animals move, the board map
 * and size, the unlock item count, and time limits.
 */
using System;
using UnityEngine;

/// <summary>
/// level detail script.
/// </summary>
[Serializable]
public class LevelDetailScript
{
		 public enum DirectionMove
		 {	
				None,
				BotToTop,
				TopToBot,
				BotTopToMid,
				MidToBotTop,
				LeftToRight,
				RightToLeft,
				LeftRightToMid,
				MidToLeftRight,
				TopToLeft_BotToRight,
				TopToRight_BotToLeft,
				RightToTop_LeftToBot,
				RightToBot_LeftToTop,
				Mid_To_LeftRightBotTop,
				LeftRightBotTop_To_Mid
		 }

		 public int level;
		 public DirectionMove directionType; //direction of animals;
		 /// <summary>
		 /// The map, FIX_ROW and FIX_COL are hidden from the Inspector. Only row, col and the other
		 /// public fields are editable there.
		 /// </summary>
		 [HideInInspector]
		 public int[][] map;
		 public int row=8;
		 public int col=11;
		 [HideInInspector]
		 public int FIX_ROW = 6;
		 [HideInInspector]
		 public int FIX_COL = 11;
		 public int unlockItem = 20;
		 public float maxTime = 5;
		 public float bonnusTimes = 2;

}
