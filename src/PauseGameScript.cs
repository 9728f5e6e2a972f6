using System;
using UnityEngine;

/// <summary>
/// pause game script.
/// </summary>
[Serializable]
public class PauseGameScript {
		/// <summary>
		/// Groups the pause window's widgets so they can be wired in the Inspector.
		/// </summary>
		public GameObject pausedWindow;
		public UILabel txtlevel;
		public UILabel txtScore;
}
