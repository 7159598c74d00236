/*
 * Level select screen. Start marks level 1 as cleared, draws lock sprites over levels not yet open
 * and shows an interstitial ad. levelClicked opens a level only when its levelNCleared key is 1:
 * it stores currentLevel and that level's settings for Muzzle.Start, then loads scene 2. When the
 * key is missing it shows a Locked dialog instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevel : MonoBehaviour {
	public Sprite lockImage;
	public Image lvl1;
	public Image lvl2;
	public Image lvl3;
	public Image lvl4;
	public Image lvl5;
	public Image lvl6;
	public Image lvl7;
	public Image lvl8;
	public Image lvl9;
	public Image lvl10;
	
	// Use this for initialization
	void Start () {
		// Level 1 has no earlier level, so its key is set to 1 on every visit; this also lets the
		// HasKey check in levelClicked pass for it.
		PlayerPrefs.SetInt ("level1Cleared", 1);
		PlayerPrefs.Save ();
		checkForLevelLocked ();
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel(0);
		}
	}
	/// <summary>
	/// If the key exists but holds a value other than 1, neither branch acts: no level loads and no
	/// dialog is shown.
	/// </summary>
	public void levelClicked(int number){
		GameObject.Find ("SoundManager").GetComponent<AudioSource> ().Play ();
		if (PlayerPrefs.HasKey ("level" + number +"Cleared")) {
			
			if (PlayerPrefs.GetInt ("level" + number +"Cleared") == 1) {
				PlayerPrefs.SetInt ("currentLevel", number);
				PlayerPrefs.Save ();
				setPrefsForLevels(number);
				Application.LoadLevel(2);
			}                                   

		} else {
			// The callback does nothing with the result, so closing the dialog leaves the player
			// on this screen.
			DialogManager.Instance.ShowSubmitDialog ("Locked", "This Level is Locked! Complete Previous Levels to Unlock this.",
			                                         (bool result) => {
				return;
			});
		}
	}
	public void backClicked(){
		GameObject.Find ("SoundManager").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion> ().showCPIcon ();
		Application.LoadLevel (0);
	}
	/// <summary>
	/// Writes the four keys Muzzle.Start reads. For example, level 4 gives 2 + 3 = 5 dinos to kill
	/// within 135 seconds. A number outside 1..10 writes nothing, so whatever values are already
	/// stored stay in place.
	/// </summary>
	void setPrefsForLevels(int levelNumber){
		if (levelNumber == 1) {
			PlayerPrefs.SetInt("type1Dinos",2);
			PlayerPrefs.SetInt("type2Dinos",2);
			PlayerPrefs.SetFloat("maxTime",100f);
			PlayerPrefs.SetFloat("healthLoss",100f);
			PlayerPrefs.Save();
		}
		
		else if (levelNumber == 2) {
			PlayerPrefs.SetInt("type1Dinos",2);
			PlayerPrefs.SetInt("type2Dinos",2);
			PlayerPrefs.SetFloat("maxTime",110f);
			PlayerPrefs.SetFloat("healthLoss",50f);
			PlayerPrefs.Save();
		}
		else if (levelNumber == 3) {
			PlayerPrefs.SetInt("type1Dinos",2);
			PlayerPrefs.SetInt("type2Dinos",3);
			PlayerPrefs.SetFloat("maxTime",110f);
			PlayerPrefs.SetFloat("healthLoss",100f);
			PlayerPrefs.Save();
		}
		else if (levelNumber == 4) {
			PlayerPrefs.SetInt("type1Dinos",2);
			PlayerPrefs.SetInt("type2Dinos",3);
			PlayerPrefs.SetFloat("maxTime",135f);
			PlayerPrefs.SetFloat("healthLoss",50f);
			PlayerPrefs.Save();
		}
		else if (levelNumber == 5) {
			PlayerPrefs.SetInt("type1Dinos",2);
			PlayerPrefs.SetInt("type2Dinos",3);
			PlayerPrefs.SetFloat("maxTime",100f);
			PlayerPrefs.SetFloat("healthLoss",25f);
			PlayerPrefs.Save();
		}
		else if (levelNumber == 6) {
			PlayerPrefs.SetInt("type1Dinos",2);
			PlayerPrefs.SetInt("type2Dinos",2);
			PlayerPrefs.SetFloat("maxTime",100f);
			PlayerPrefs.SetFloat("healthLoss",20f);
			PlayerPrefs.Save();
		}
		else if (levelNumber == 7) {
			PlayerPrefs.SetInt("type1Dinos",3);
			PlayerPrefs.SetInt("type2Dinos",3);
			PlayerPrefs.SetFloat("maxTime",200f);
			PlayerPrefs.SetFloat("healthLoss",50f);
			PlayerPrefs.Save();
		}
		else if (levelNumber == 8) {
			PlayerPrefs.SetInt("type1Dinos",4);
			PlayerPrefs.SetInt("type2Dinos",4);
			PlayerPrefs.SetFloat("maxTime",210f);
			PlayerPrefs.SetFloat("healthLoss",100f);
			PlayerPrefs.Save();
		}else if (levelNumber == 9) {
			PlayerPrefs.SetInt("type1Dinos",4);
			PlayerPrefs.SetInt("type2Dinos",3);
			PlayerPrefs.SetFloat("maxTime",210f);
			PlayerPrefs.SetFloat("healthLoss",50f);
			PlayerPrefs.Save();
		}else if (levelNumber == 10) {
			PlayerPrefs.SetInt("type1Dinos",4);
			PlayerPrefs.SetInt("type2Dinos",3);
			PlayerPrefs.SetFloat("maxTime",250f);
			PlayerPrefs.SetFloat("healthLoss",20f);
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// Checks levels 2 to 10 in order and stops at the first whose levelNCleared key is not 1,
	/// locking that level and every later one. For example, with levels 2 and 3 cleared but not 4,
	/// lvl4 to lvl10 get lockImage while lvl1 to lvl3 keep their sprites. GetInt returns 0 for a
	/// missing key, so an unset level counts as not cleared.
	/// </summary>
	void checkForLevelLocked(){
		//for 2levels
		if (PlayerPrefs.GetInt ("level2Cleared") == 1) {
			//donothing
		}else {
			lvl2.sprite=lockImage;
			lvl3.sprite=lockImage;
			lvl4.sprite=lockImage;
			lvl5.sprite=lockImage;
			lvl6.sprite=lockImage;
			lvl7.sprite = lockImage;
			lvl8.sprite = lockImage;
			lvl9.sprite = lockImage;
			lvl10.sprite=lockImage;
			return;
		}
		if (PlayerPrefs.GetInt ("level3Cleared") == 1) {
			//donothing
		}else {
			lvl3.sprite=lockImage;
			lvl4.sprite=lockImage;
			lvl5.sprite=lockImage;
			lvl6.sprite=lockImage;
			lvl7.sprite = lockImage;
			lvl8.sprite = lockImage;
			lvl9.sprite = lockImage;
			lvl10.sprite=lockImage;
			return;
		}
		if (PlayerPrefs.GetInt ("level4Cleared") == 1) {
			//donothing
		}else {
			lvl4.sprite=lockImage;
			lvl5.sprite=lockImage;
			lvl6.sprite=lockImage;
			lvl7.sprite = lockImage;
			lvl8.sprite = lockImage;
			lvl9.sprite = lockImage;
			lvl10.sprite=lockImage;
			return;
		}
		if (PlayerPrefs.GetInt ("level5Cleared") == 1) {
			//donothing
		}else {

			lvl5.sprite=lockImage;
			lvl6.sprite=lockImage;
			lvl7.sprite = lockImage;
			lvl8.sprite = lockImage;
			lvl9.sprite = lockImage;
			lvl10.sprite=lockImage;
			return;
		}
		if (PlayerPrefs.GetInt ("level6Cleared") == 1) {
			//donothing
		}else {
			lvl6.sprite=lockImage;
			lvl7.sprite = lockImage;
			lvl8.sprite = lockImage;
			lvl9.sprite = lockImage;
			lvl10.sprite=lockImage;
			return;
		}
		if (PlayerPrefs.GetInt ("level7Cleared") == 1) {
			//donothing
		}else {
			lvl7.sprite = lockImage;
			lvl8.sprite = lockImage;
			lvl9.sprite = lockImage;
			lvl10.sprite=lockImage;
			return;
		}
		if (PlayerPrefs.GetInt ("level8Cleared") == 1) {
			//donothing
		}else {
			lvl8.sprite = lockImage;
			lvl9.sprite = lockImage;
			lvl10.sprite=lockImage;
			return;
		}
		if (PlayerPrefs.GetInt ("level9Cleared") == 1) {
			//donothing
		}else {
			lvl9.sprite = lockImage;
			lvl10.sprite=lockImage;
			return;
		}
		// This is the last check; when level 10 is cleared, every button keeps its own sprite.
		if (PlayerPrefs.GetInt ("level10Cleared") == 1) {
			//donothing
		}else {
			lvl10.sprite=lockImage;
			return;
		}
	}
}
