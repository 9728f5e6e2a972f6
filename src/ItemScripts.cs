/*
 * Drives one item on the board. A press marks the item selected and hands it to the gameplay
 * controller. The item can also replay fade and scale tweens, blink three times, or replace itself
 * with a short-lived effect when destroyed. SetPos stores its board position and GetPos reads it
 * back.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// item scripts.
/// </summary>
public class ItemScripts : MonoBehaviour {
		/// <summary>
		/// Seconds for each half of a blink. The sprite is hidden for this long, then shown until
		/// twice this long.
		/// </summary>
		private const float TIMEBLINKMAX = 0.3f;
		public GameObject selectedObj;
		public GameObject effectPrefab;
		public TweenAlpha tAlpha;
		public TweenScale tScale;
		private Vector2     pos;
		private bool isBlink;
		private float timeBlink;
		private int countBlink;
		private UISprite sprite;
		private bool isPressed;
		// Use this for initialization
		void Start ()
		{
				sprite = this.gameObject.GetComponent<UISprite> ();
		}

		public void SetPos (Vector2 p)
		{
				pos = p;
		}

		public Vector2 GetPos ()
		{
				return pos;
		}

		/// handle on press.
		void OnPress ()
		{
				// NGUI sends OnPress on both press and release. isPressed stops the release from
				// selecting the item again, and the release clears it.
				if (isPressed) {
						isPressed = false;
						return;
				}
				isPressed = true;
				ToggleSelected (true);
				AnimalGamePlayControl.instance._SelectOneItem (this.gameObject);
		}

		void OnClick ()
		{
				// Clearing the flag here as well means the next OnPress counts as a new press.
				isPressed = false;
		}

		public void ToggleSelected (bool isShowSelected)
		{
				selectedObj.SetActive (isShowSelected);
		}

		public void DestroyMe ()
		{
				GameObject efct = Instantiate (effectPrefab, this.transform.position, Quaternion.identity) as GameObject;
				efct.transform.parent = this.transform.parent;
				// The effect sits under the same parent, offset by -1 on z from the item. The
				// effect is destroyed after one second, and the item is destroyed at once.
				efct.transform.localPosition = this.transform.localPosition + new Vector3 (0, 0, -1f);
				Destroy (efct, 1);
				Destroy (this.gameObject);
		}

		public void ShowEffects ()
		{
				// Each tween is enabled, rewound and played from the start, so a repeated call
				// restarts the effect. TurnOffEffects disables both tweens two seconds later.
				tAlpha.enabled = true;
				tAlpha.ResetToBeginning ();
				tAlpha.PlayForward ();
				tScale.enabled = true;
				tScale.ResetToBeginning ();
				tScale.PlayForward ();
				StartCoroutine (TurnOffEffects ());

		}

		private IEnumerator TurnOffEffects ()
		{
				yield return new WaitForSeconds (2f);
				tAlpha.enabled = false;
				tScale.enabled = false;
		}

		public void StartBlink ()
		{
				// Resetting the timer and the count makes every call start a full run of three
				// blinks, beginning hidden.
				isBlink = true;
				timeBlink = 0f;
				countBlink = 0;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (isBlink) {
						timeBlink += Time.deltaTime;
						// The sprite is hidden while timeBlink is below 0.3 and shown from 0.3 to
						// 0.6. Past 0.6 the timer resets and one blink is counted. After three
						// counts, about 1.8 s, blinking stops with the sprite visible.
						if (timeBlink < TIMEBLINKMAX) {
								sprite.enabled = false;
						} else if (timeBlink > TIMEBLINKMAX * 2) {
								timeBlink = 0;
								countBlink++;
						} else
								sprite.enabled = true;
						if (countBlink >= 3) {
								isBlink = false;
								timeBlink = 0;
								sprite.enabled = true;
								countBlink = 0;
						}
				}
		}
}
