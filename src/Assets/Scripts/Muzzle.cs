/*
 * Runs one level of play. Start reads the level's settings from PlayerPrefs, fills the target,
 * current and time texts, and spawns both dino prefabs at random points. Update then counts the
 * timer down and checks for a win, a collision or time running out, and it opens the pause menu.
 * Pausing sets Time.timeScale to 0 and enables PauseScript on the pause button, and PauseScript
 * later clears isGamePaused here. A replay is signalled back through the isreplayed PlayerPrefs
 * flag.
 */
using UnityEngine;
using System.Collections;

public class Muzzle : MonoBehaviour {
	public GameObject dino,dino2;
	public GUITexture gamePauseButton;
	public bool isGamePaused;
	public AudioClip dinoInjuredSound;
	public int dinosKilled=0;
	public int type1Dinos;
	public int type2Dinos;
	private int totaldinos;
	public float healthLossPerShot;
	public GUIText target;
	public GUIText current;
	public float timer;
	public GUIText timeText;
	public bool userCollidedWithDino;
	public AudioClip failedSound;
	public AudioClip completedSound;
	/// <summary>
	/// Update does nothing while this is false: it stays false until Start has spawned the dinos,
	/// and it goes back to false once the level is won.
	/// </summary>
	bool isgameStarted=false;

	void Awake(){
	}                                                
	void Start () {

		userCollidedWithDino = false;
		// Resets the pause flag PauseScript stores, so each level starts with it at 0.
		PlayerPrefs.SetInt("isGamePausedNow", 0);
		PlayerPrefs.Save ();

		Time.timeScale = 1;//free to play the game.
		
		type1Dinos = PlayerPrefs.GetInt("type1Dinos");
		type2Dinos = PlayerPrefs.GetInt("type2Dinos");
		healthLossPerShot=PlayerPrefs.GetFloat ("healthLoss");
		timer=PlayerPrefs.GetFloat ("maxTime");
		timeText.text = timer.ToString ();
		totaldinos = type1Dinos + type2Dinos;
		target.text="TARGET: "+totaldinos;
		current.text="CURRENT: 0";
		isGamePaused=false;
		// The bound is type1Dinos+1, so with type1Dinos 2 the loop runs for i = 1, 2, 3 and spawns
		// three instances; the dino2 loop works the same way.
		for(int i=1;i<=type1Dinos+1;i++){
			CreateDinos();
		}
		for(int i=1;i<=type2Dinos+1;i++)
		{
			CreateDinos2();
		}
		isgameStarted = true;
	}
	void Update() {
		if (!isgameStarted) {
			return;
		}
		// Escape opens the same pause menu as the touch path below, without the ads. It is checked
		// before the isGamePaused return, so it works at any time after Start.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			isGamePaused = true;
			Time.timeScale = 0;
			gamePauseButton.GetComponent<PauseScript>().enabled=true;
			gamePauseButton.GetComponent<PauseScript>().resumeButtonTexture.GetComponent<GUITexture>().enabled=true;
			gamePauseButton.GetComponent<PauseScript>().replayButtonTexture.GetComponent<GUITexture>().enabled=true;
			gamePauseButton.GetComponent<PauseScript>().mainMenuButtonTexture.GetComponent<GUITexture>().enabled=true;
			gamePauseButton.GetComponent<PauseScript>().logoTexture.GetComponent<GUITexture>().enabled=true;
			gamePauseButton.GetComponent<PauseScript>().bgContainerTexture.GetComponent<GUITexture>().enabled=true;
			GameObject.Find ("PauseButton").GetComponent<GUITexture> ().enabled = false;
			gamePauseButton.GetComponent<PauseScript>().enabled=true;
		
		}
		// This comes before the pause return, so a collision loads scene 5 even while paused, the
		// same scene as running out of time.
		if (userCollidedWithDino) {
			Application.LoadLevel (5);
			gameObject.GetComponent<AudioSource> ().clip = failedSound;
			gameObject.GetComponent<AudioSource> ().Play ();
		}
		if (isGamePaused)
			return;
		
		
		timer = timer - Time.deltaTime;
		timeText.text =timer.ToString ();
		if (timer <= 0) {

			Application.LoadLevel (5);
			gameObject.GetComponent<AudioSource> ().clip = failedSound;
			gameObject.GetComponent<AudioSource> ().Play ();

		}
		
		// The coroutine waits two seconds before loading scene 4. Clearing isgameStarted keeps
		// Update from starting it again on every frame of that wait.
		if (dinosKilled >= totaldinos) {
			StartCoroutine(showCompleted());
			isgameStarted = false;//the level is won: no more frames of play before it loads.
			gameObject.GetComponent<AudioSource>().clip=completedSound;
			gameObject.GetComponent<AudioSource>().Play();
		
		}
		
		// PauseScript's replay button sets this before reloading scene 2. This block undoes the
		// pause state and resets the flag so it acts once per replay.
		if (PlayerPrefs.GetInt ("isreplayed") == 1) {
			gamePauseButton.GetComponent<PauseScript>().enabled=false;//for repeated pause problem
			Time.timeScale = 1;
			GameObject.Find ("PauseButton").GetComponent<GUITexture>().enabled=true;
			isGamePaused=false;
			PlayerPrefs.SetInt ("isreplayed", 0);
			PlayerPrefs.Save ();
		}

		
		
		if (Input.touchCount > 0) {
			foreach(Touch touch in Input.touches) {
				// Only a touch that ends on the pause button pauses the game; it also shows an
				// interstitial and a video ad.
				if (gamePauseButton.HitTest(touch.position) && touch.phase == TouchPhase.Ended) {
					isGamePaused=true;
					Time.timeScale=0;
					GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
					GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showVideoAd();
					gamePauseButton.GetComponent<PauseScript>().enabled=true;
					gamePauseButton.GetComponent<PauseScript>().resumeButtonTexture.GetComponent<GUITexture>().enabled=true;
					gamePauseButton.GetComponent<PauseScript>().replayButtonTexture.GetComponent<GUITexture>().enabled=true;
					gamePauseButton.GetComponent<PauseScript>().mainMenuButtonTexture.GetComponent<GUITexture>().enabled=true;
					gamePauseButton.GetComponent<PauseScript>().logoTexture.GetComponent<GUITexture>().enabled=true;
					gamePauseButton.GetComponent<PauseScript>().bgContainerTexture.GetComponent<GUITexture>().enabled=true;
					GameObject.Find ("PauseButton").GetComponent<GUITexture> ().enabled = false;
					gamePauseButton.GetComponent<PauseScript>().enabled=true;
				}
			}
		}
		
		
	}
	void CreateDinos() {
		Instantiate (dino, GeneratedPosition (), Quaternion.identity);
	}
	void CreateDinos2() {
		Instantiate (dino2, GeneratedPosition (), Quaternion.identity);
	}
	Vector3 GeneratedPosition() {
		// Random.Range with ints excludes the maximum, so x and z fall in 90..249 and y is always
		// 10.
		int randomWidth = Random.Range (90,250);
		int height = 10;
		int randomLength = Random.Range (90,250);
		return new Vector3 (randomWidth, height, randomLength);
	}
	
	IEnumerator showCompleted(){
		yield return new WaitForSeconds(2f);
		Application.LoadLevel (4);
	}
}
