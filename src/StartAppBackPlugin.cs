using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {

		// Use this for initialization
		void Start () {
				StartApp.StartAppWrapper.loadAd();
		}
	
		// Update is called once per frame
		void Update () {
				if (Input.GetKeyUp (KeyCode.Escape)) {
						// The StartApp wrapper handles Back first. The app quits only when it
						// returns false.
						if (!StartApp.StartAppWrapper.onBackPressed(gameObject.name)) {
								exit();
						}
				}
		}

		private void exit()
		{
				Application.Quit();
		}
}
