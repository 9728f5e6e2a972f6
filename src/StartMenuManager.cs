/*
 * Runs the start menu. Continue is shown only when a saved PassLevel exists. Sound defaults to on,
 * the setting is applied to the child audio sources, and the banner is shown. Play stores the
 * mode, clears the saved run and loads the next scene, while Continue loads it with the saved data
 * kept. The help and high score panels swap with the main window.
 */
using UnityEngine;

/// <summary>
/// start menu manager.
/// </summary>
public class StartMenuManager : MonoBehaviour {
		public GameObject btnContinue;
		public GameObject SoundLock;
		public GameObject gameWindow;
		public GameObject helpWindow;
		public HightScore highScore;
		// Use this for initialization
		void Start () {
				if (PlayerPrefs.HasKey ("PassLevel")) {
						btnContinue.SetActive (true);
				} else {
						btnContinue.SetActive (false);
				}
				// LockSound 1 means sound on and 0 means muted. A missing key is set to 1, so the
				// first launch has sound.
				if (!PlayerPrefs.HasKey ("LockSound")) {
						PlayerPrefs.SetInt ("LockSound", 1);
				}
				TurnOnOffSound ();
				GoogleMobileAdsScript.ShowBanner ();
		}

		// Update is called once per frame
		void Update ()
		{
				if (Input.GetKeyUp (KeyCode.Escape))
						BtnClickExit ();
		}

		public void BtnClickPlay (GameObject typeObj)
		{
				// The button's GameObject name must parse as an integer, or int.Parse throws. A
				// name of 0 selects mode 0 and any other number selects mode 1.
				int type = int.Parse (typeObj.name);
				if (type == 0)
						PlayerPrefs.SetInt ("Mode", 0);
				else
						PlayerPrefs.SetInt ("Mode", 1);
				// Removing these keys also removes PassLevel, so Continue is hidden the next time
				// the menu starts.
				DeleteKeyLatest ();
				Application.LoadLevel (Application.loadedLevel + 1);
		}
		public void BtnClickContinue(){
				Application.LoadLevel (Application.loadedLevel + 1);
		}
		public void BtnClickHelp(){
				gameWindow.SetActive (false);
				helpWindow.SetActive (true);
		}
		public void BtnClickHighScore(){
				gameWindow.SetActive (false);
				highScore.highScoreWindow.SetActive (true);
				// GetInt returns 0 for a missing key, so after a cleared run this shows Level:0
				// and Score:0.
				highScore.lblLatestLevel.text = "Level:" + PlayerPrefs.GetInt ("PassLevel");
				highScore.lblLatestScore.text = "Score:" + PlayerPrefs.GetInt ("Score");
				highScore.lblBestLevel.text = "Level:" + PlayerPrefs.GetInt ("BestPassLevel");
				highScore.lblBestScore.text = "Score:" + PlayerPrefs.GetInt ("BestScore");
		}
		public void BtnCloseHelp(){
				gameWindow.SetActive (true);
				helpWindow.SetActive (false);
				// Also closes the high score panel, so one close handler serves both panels.
				highScore.highScoreWindow.SetActive (false);
		}
		public void BtnClickExit(){
				Application.Quit ();
		}
		public void BtnClickSound(){
				// Flips LockSound between 1 and 0. TurnOnOffSound then applies the new volume and
				// sets SoundLock again from the stored value.
				int sound = PlayerPrefs.GetInt ("LockSound");
				if (sound == 1) {
						sound = 0;
						SoundLock.SetActive (true);
				} else {
						sound = 1;
						SoundLock.SetActive (false);
				}
				PlayerPrefs.SetInt ("LockSound", sound);
				TurnOnOffSound ();
		}
		private void DeleteKeyLatest(){
				PlayerPrefs.DeleteKey ("PassLevel");
				PlayerPrefs.DeleteKey ("Score");
				PlayerPrefs.DeleteKey ("Search");
				PlayerPrefs.DeleteKey ("Swap");
				PlayerPrefs.DeleteKey ("DataMap");
				PlayerPrefs.DeleteKey ("CurTimeLevel");
		}
		private void TurnOnOffSound(){
				int sound = PlayerPrefs.GetInt ("LockSound");
				if (sound == 1) {
						TurnOnOrOffAudioSource (1f);
						SoundLock.SetActive (false);
				} else {
						TurnOnOrOffAudioSource (0f);
						SoundLock.SetActive (true);
				}

		}
		private void TurnOnOrOffAudioSource(float volum){
				// Only active audio sources on this object and its children are set, each to
				// volume 1 or 0.
				AudioSource[] sounds = this.gameObject.GetComponentsInChildren<AudioSource> ();
				foreach (AudioSource s in sounds) {
						s.volume = volum;
				}
		}
}
/// <summary>
/// Labels of the high score panel, filled by BtnClickHighScore.
/// </summary>
[System.Serializable]
public class HightScore{
		public GameObject highScoreWindow;
		public UILabel lblLatestLevel;
		public UILabel lblLatestScore;
		public UILabel lblBestLevel;
		public UILabel lblBestScore;
}
