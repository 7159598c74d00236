// The start: Unity's scene files are not in this code, so it builds in code just the objects and fields
// each scene's scripts look up or use, on the engine stand-in in stubs/. It loads level select, then reads
// commands from standard input, one a line, each followed by a frame of 0.1 s, and prints what the player sees.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Program {
	/// <summary>
	/// Set by BuildScene when its scene is built. After a scene change they still point at the old,
	/// destroyed objects.
	/// </summary>
	static SelectLevel select;
	static Muzzle muzzle;

	/// <summary>
	/// Runs until standard input ends. An empty line, a missing argument, an unreadable number or
	/// an unknown word prints the help line instead.
	/// </summary>
	static void Main () {
		Begin ();
		string line;
		while ((line = System.Console.ReadLine ()) != null) {
			try {
				Command (line);
			} catch (System.Exception e) when (e is System.FormatException || e is System.IndexOutOfRangeException) {
				System.Console.WriteLine ("Commands: click N, back, escape, touch X Y, wait S, kill, collide, load N");
			}
		}
	}

	/// <summary>
	/// The hook has to be in place before the first frame, because Frame calls it. LoadLevel only
	/// records the index, and the zero-length frame is what actually builds scene 1 and runs its
	/// Start methods before the first Show.
	/// </summary>
	public static void Begin () {
		Application.sceneBuilder = BuildScene;
		Application.LoadLevel (1);
		Application.Frame (0);
		Show ();
	}

	public static void Command (string line) {
		string[] words = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		// Both are read before any frame runs. The && means muzzle, which is null until a hunt has
		// been built, is only used while level 2 is loaded.
		bool inLevelSelect = Application.loadedLevel == 1, inHunt = Application.loadedLevel == 2 && muzzle.gameObject.activeSelf;
		switch (words[0]) {
		case "click":
			if (inLevelSelect)
				select.levelClicked (int.Parse (words[1]));
			break;
		case "back":
			if (inLevelSelect)
				select.backClicked ();
			break;
		case "escape":
			Input.keyDown = KeyCode.Escape;
			break;
		case "touch":
			Input.touches = new Touch[] { new Touch { position = new Vector2 (float.Parse (words[1]), float.Parse (words[2])), phase = TouchPhase.Ended } };
			break;
		case "wait":
			// "wait 2.5" gives 25 frames. Math.Round rounds halves to even, so "wait 0.25" gives
			// 2, and zero or a negative number gives none.
			frames = (int)System.Math.Round (float.Parse (words[1]) * 10);
			break;
		case "kill":
			// as the dinos' own scripts, which this code does not hold, would
			if (inHunt)
				muzzle.current.text = "CURRENT: " + ++muzzle.dinosKilled;
			break;
		case "collide":
			if (inHunt)
				muzzle.userCollidedWithDino = true;
			break;
		case "load":
			// Any index is accepted, but BuildScene builds objects only for 1 and 2; any other
			// scene holds just the objects kept across loads.
			Application.LoadLevel (int.Parse (words[1]));
			break;
		default:
			throw new System.FormatException ();
		}
		// Every command except wait gets exactly one frame. The first frame also clears any key or
		// touch set above.
		for (int i = 0; i < frames; i++)
			Application.Frame (0.1f);
		Show ();
	}

	static void Show () {
		if (Application.loadedLevel == 1)
			System.Console.WriteLine ("Locked:" + string.Concat (Enumerable.Range (1, 10).Where (n => ((Image)typeof (SelectLevel).GetField ("lvl" + n).GetValue (select)).sprite == select.lockImage).Select (n => " " + n)));
		if (Application.loadedLevel == 2)
			System.Console.WriteLine (muzzle.target.text + "  " + muzzle.current.text + "  TIME: " + muzzle.timeText.text + "  DINOS: " + GameObject.all.Count (g => g.name.StartsWith ("Dino") && g.activeSelf) + (muzzle.isGamePaused ? "  PAUSED" : ""));
	}

	static void BuildScene (int level) {
		System.Console.WriteLine ("Scene " + level);
		if (level == 1) {
			GameObject sound = new GameObject ("SoundManager");
			sound.AddComponent<AudioSource> ().clip = new AudioClip { name = "click" };
			sound.AddComponent<SoundManager> ();
			new GameObject ("AdsInAppManager").AddComponent<AdsInappManager> ();
			new GameObject ("CrossPromotion").AddComponent<CrossPromotion> ();
			select = new GameObject ("LevelSelect").AddComponent<SelectLevel> ();
			select.lockImage = new Sprite { name = "lock" };
			for (int n = 1; n <= 10; n++)
				typeof (SelectLevel).GetField ("lvl" + n).SetValue (select, new Image { sprite = new Sprite { name = "level" + n } });
		}
		if (level == 2) {
			new GameObject ("AdsInAppManager").AddComponent<AdsInappManager> ();
			GameObject player = new GameObject ("DetectiveGameObject");
			player.AddComponent<AudioSource> ();
			muzzle = player.AddComponent<Muzzle> ();
			muzzle.target = new GameObject ("Target").AddComponent<GUIText> ();
			muzzle.current = new GameObject ("Current").AddComponent<GUIText> ();
			muzzle.timeText = new GameObject ("Time").AddComponent<GUIText> ();
			// The templates are built inactive so that GameObject.Find and the DINOS count skip
			// them.
			muzzle.dino = Inactive ("Dino1");
			muzzle.dino2 = Inactive ("Dino2");
			muzzle.failedSound = new AudioClip { name = "failed" };
			muzzle.completedSound = new AudioClip { name = "completed" };
			muzzle.dinoInjuredSound = new AudioClip { name = "injured" };
			// The button covers x 880 to 940 and y 520 to 580, so "touch 910 550" hits it.
			muzzle.gamePauseButton = Texture ("PauseButton", new Rect (880, 520, 60, 60), true);
			GameObject button = muzzle.gamePauseButton.gameObject;
			button.AddComponent<AudioSource> ().clip = new AudioClip { name = "click" };
			PauseScript pause = button.AddComponent<PauseScript> ();
			// While disabled, Frame gives this script neither Start nor Update.
			pause.enabled = false;
			// The menu textures start hidden. Resume covers x 380 to 580 and y 340 to 400.
			pause.resumeButtonTexture = Texture ("Resume", new Rect (380, 340, 200, 60), false);
			pause.replayButtonTexture = Texture ("Replay", new Rect (380, 260, 200, 60), false);
			pause.mainMenuButtonTexture = Texture ("MainMenu", new Rect (380, 180, 200, 60), false);
			pause.logoTexture = Texture ("Logo", new Rect (330, 420, 300, 100), false);
			pause.bgContainerTexture = Texture ("Background", new Rect (280, 120, 400, 420), false);
			pause.player = player;
			pause.anotherObject = Inactive ("AnotherObject");
		}
	}

	static GameObject Inactive (string name) {
		GameObject inactive = new GameObject (name);
		inactive.SetActive (false);
		return inactive;
	}

	static GUITexture Texture (string name, Rect rect, bool enabled) {
		GUITexture texture = new GameObject (name).AddComponent<GUITexture> ();
		texture.pixelInset = rect;
		texture.enabled = enabled;
		return texture;
	}
}
