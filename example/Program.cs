// The host: plays Unity's part. It builds what each scene would hold, plays frames and taps
// buttons as a player would, and prints what the game's objects show.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
	/// <summary>
	/// The shop panel of the latest menu build, holding the items skin0 and skin1. Tap and the
	/// tests find buttons and prompts under it by name, and each build of scene 0 replaces it.
	/// </summary>
	public static Transform panel;

	/// <summary>Builds scene 0, the menu, or scene 1, the game screen, inspector values before Awake.</summary>
	public static void BuildScene (int scene)
	{
		var root = new GameObject (scene == 0 ? "menu" : "game");
		// The engine sends Awake and OnEnable from AddComponent only to active objects, so these
		// components first wake at SetActive (true) below, after every field is set.
		root.SetActive (false);
		if (scene == 0) {
			var menu = root.AddComponent <MenuViewPresenter> ();
			menu.img = new GameObject ("img").AddComponent <Image> ();
			menu.img2 = new GameObject ("img2").AddComponent <Image> ();
			menu.colorArray = new [] { Color.red, Color.black };
			root.AddComponent <ShopComponent> ().lockedSprite = new Sprite { name = "locked" };
			panel = new GameObject ("panel").transform;
			// skin0 starts unlocked and skin1 locked. Each button gets its own index string in
			// prefs, because a lambda that captured i would see its final value, 2.
			for (int i = 0; i < 2; i++) {
				var item = new GameObject ("skin" + i);
				item.transform.SetParent (panel);
				item.AddComponent <Image> ();
				var prefs = i.ToString ();
				item.AddComponent <Button> ().onClick.AddListener (() => menu.PressToPlay (prefs));
				item.AddComponent <ShopMinion> ().isUnlocked = i == 0;
			}
		} else {
			var game = root.AddComponent <GameViewPresenter> ();
			// Material i belongs to skin i, and the GameScreen test checks that skin1 gets
			// MyMaterials [1].
			game.MyMaterials = new [] { new Material { name = "skin0" }, new Material { name = "skin1" } };
			game.TargetGo = new GameObject ("TargetGo");
			game.TargetGo.AddComponent <MeshRenderer> ();
			game.blinkImage = new GameObject ("blinkImage").AddComponent <Image> ();
			// The game scene's only camera, and its red background is what the screenshots below
			// hold.
			new GameObject ("Main Camera").AddComponent <Camera> ().backgroundColor = Color.red;
		}
		root.SetActive (true);
	}

	/// <summary>
	/// Path is slash-separated under panel, and a missing child or Button throws a
	/// NullReferenceException.
	/// </summary>
	public static void Tap (string path)
	{
		panel.Find (path).GetComponent <Button> ().onClick.Invoke ();
	}

	static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			MonoBehaviour.PlayFrame (0.25f);
	}

	static void Main ()
	{
		// This must be set before the first LoadScene, which calls it.
		SceneManager.buildScene = BuildScene;
		SceneManager.LoadScene (0);
		// Four frames of 0.25 s bring Time.time to 1 s before the colors are read.
		Frames (4);
		var menu = Object.FindObjectOfType <MenuViewPresenter> ();
		Debug.Log ("menu at " + Time.time + " s: img " + menu.img.color + ", img2 " + menu.img2.color);
		Debug.Log ("skin1 " + (panel.Find ("lockButton") == null ? "unlocked, no lock overlay" : "locked, lock overlay shown"));
		// PlayerPrefs are written to a file at process exit, so after a run that unlocked skin1
		// there is no overlay and these steps are skipped.
		if (panel.Find ("lockButton") != null) {
			Tap ("lockButton");
			var prompt = panel.Find ("bgImage");
			var from = prompt.localPosition.y;
			Frames (2);
			Debug.Log ("prompt \"" + prompt.Find ("window/windowText").GetComponent <Text> ().text + "\" slid from y " + from + " to y " + prompt.localPosition.y);
			Tap ("bgImage/window/NOButton");
			Debug.Log ("NO: prompt " + (panel.Find ("bgImage") == null ? "closed" : "open"));
			Tap ("lockButton");
			Tap ("bgImage/window/yesButton");
			Debug.Log ("YES: prompt " + (panel.Find ("bgImage") == null ? "closed" : "open") + ", skin1 stored " + PlayerPrefs.GetInt ("skin1") + ", lock overlay active " + panel.Find ("lockButton").gameObject.activeSelf);
		}
		// This plays skin1, so the game scene replaces the menu, and the six frames add 1.5 s.
		Tap ("skin1");
		Frames (6);
		var game = Object.FindObjectOfType <GameViewPresenter> ();
		Debug.Log ("game: skin " + AppModel.Instance.scenePrefsIndex + ", TargetGo material " + game.TargetGo.GetComponent <MeshRenderer> ().material.name + ", blinkImage " + game.blinkImage.color);

		var screenshot = new TakeScreenshot { myPath = "Screenshots/" };
		var texture = screenshot.TakeMyScreenshot (50, null, true, 313, 556);
		Debug.Log ("cropped screenshot " + texture.width + "x" + texture.height);
		screenshot.SaveMyScreenshot (texture);
		// Screenshots/ keeps files from earlier runs, so the newest by write time is the one just
		// saved.
		var saved = new DirectoryInfo (screenshot.myPath).GetFiles ().OrderBy (f => f.LastWriteTime).Last ();
		iOS_PhotoPluginController.pushMyImageToiOSGallery (saved.FullName);
		Debug.Log ("saved " + saved.FullName + ", in the photo library: " + File.Exists (Path.Combine ("PhotoLibrary", saved.Name)));
		var form = new WWWForm ();
		screenshot.AddScreenshotToForm (100, 100, null, form, "screenshot", "jpg");
		Debug.Log ("upload form: " + form.data.Length + " bytes");

		// This returns to scene 0, where FindObjectOfType finds the rebuilt menu.
		game.LoadHome ();
		Debug.Log ("home: menu " + (Object.FindObjectOfType <MenuViewPresenter> () != null ? "built" : "missing"));
	}
}
