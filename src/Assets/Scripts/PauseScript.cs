/*
 * Drives the pause menu while the component is enabled. Each frame it hides the player object,
 * shows the other object and stores isGamePausedNow = 1, then checks touches on resume, main menu
 * and replay. Muzzle enables it on pause, and resumeGame reverses all of this and disables it
 * again.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
public GUITexture resumeButtonTexture;
	public GUITexture replayButtonTexture;
	public GUITexture mainMenuButtonTexture;
	public GUITexture logoTexture;
	public GUITexture bgContainerTexture;
	public GameObject player;
	public GameObject anotherObject;
	
	void Update () {
		player.SetActive (false);
		anotherObject.SetActive (true);
		PlayerPrefs.SetInt("isGamePausedNow", 1);
		PlayerPrefs.Save ();

		if(Input.touchCount>0){
			foreach(Touch touch in Input.touches) {
				// Any touch phase counts, and the else-if chain lets one touch act on at most one
				// button.
				if (resumeButtonTexture.HitTest(touch.position) ){
					gameObject.GetComponent<AudioSource>().Play();
					resumeGame();
				}
				
				else if(mainMenuButtonTexture.HitTest(touch.position) ){
					gameObject.GetComponent<AudioSource>().Play();
					Application.LoadLevel(0);
				}
				
				else if(replayButtonTexture.HitTest(touch.position)  ){
					gameObject.GetComponent<AudioSource>().Play();
					// Muzzle reads isreplayed in the reloaded scene and sets it back to 0 after
					// clearing the pause state.
					PlayerPrefs.SetInt ("isreplayed", 1);
					PlayerPrefs.Save ();
					PlayerPrefs.SetInt("isGamePausedNow", 0);
					PlayerPrefs.Save ();
					Application.LoadLevel(2);
				}
			}
		}
		
	}
	
	void resumeGame(){
		player.SetActive (true);
		anotherObject.SetActive (false);
		PlayerPrefs.SetInt("isGamePausedNow", 0);
		PlayerPrefs.Save ();
		resumeButtonTexture.GetComponent<GUITexture>().enabled=false;
		replayButtonTexture.GetComponent<GUITexture>().enabled=false;
		mainMenuButtonTexture.GetComponent<GUITexture>().enabled=false;
		logoTexture.GetComponent<GUITexture>().enabled=false;
		bgContainerTexture.GetComponent<GUITexture>().enabled=false;
		this.GetComponent<PauseScript>().enabled=false;
		Time.timeScale=1;
		// Clears Muzzle's pause flag so its timer and touch checks run again.
		GameObject.Find ("DetectiveGameObject").GetComponent<Muzzle> ().isGamePaused = false;
		GameObject.Find ("PauseButton").GetComponent<GUITexture> ().enabled = true;
		this.gameObject.GetComponent<PauseScript> ().enabled = false;
	}
}
