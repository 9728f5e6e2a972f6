/*
 * Floating score label. ShowEffect places the label, sets its text and replays its fade and scale
 * tweens. Update then raises it one unit per frame until timeLife passes, and then hides it.
 * curTime doubles as the running flag, with 0 meaning idle.
 */
using UnityEngine;

public class ScoreText : MonoBehaviour {
	public TweenAlpha tweenAl;
	public TweenScale tweenScale;
	private UILabel lblText;
	public float timeLife = 3f;
	private float curTime;
	private Vector3 startLocation;
	// Use this for initialization
	void Start () {
			lblText = this.gameObject.GetComponent<UILabel>();
			this.gameObject.SetActive(false);
			// Both tweens last as long as the text lives, so they finish as the label hides.
			tweenAl.duration = timeLife;
			tweenScale.duration = timeLife;
			startLocation = this.transform.localPosition;
	}
	public void ShowEffect(string score, Vector3 pos){
			// A zero vector means no position was given, so the label returns to where it started.
			if(pos.magnitude>0)
					this.transform.localPosition = pos;
			else {
					this.transform.localPosition = startLocation;
			}
			lblText.text = score;
			// A start value above zero marks the label as running for Update.
			curTime = 0.01f;
			this.gameObject.SetActive (true);
			tweenAl.ResetToBeginning ();
			tweenAl.PlayForward ();
			tweenScale.ResetToBeginning ();
			tweenScale.PlayForward ();
	}
	// Update is called once per frame
	void Update () {
			if(curTime>0)
			{
				curTime +=Time.deltaTime;
				this.transform.localPosition +=new Vector3(0,1f,0);
			}
			if(curTime > timeLife)
				{
				curTime = 0;
				this.gameObject.SetActive (false);
			}
	}
}
