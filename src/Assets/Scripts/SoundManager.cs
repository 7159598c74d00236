/*
 * Keeps a single SoundManager across scene loads: the first instance persists, later ones destroy
 * their own object at once, and OnDestroy frees the slot.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public AudioClip clickSound;
	private static SoundManager instance = null;
	void Awake()
	{

		if (instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}
	void Start () {
		DontDestroyOnLoad(this.gameObject);
	}
	

	void Update () {
	
	}
	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
	public void playSound(AudioClip clip){
		GetComponent<AudioSource>().Play();
	}

}
