// The game's tests, in one class: the engine's state is static.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance per test. Each test therefore starts with empty prefs
	/// (PlayerPrefs.txt can hold earlier runs'), the clock at 0 and the host's scene builder.
	/// </summary>
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		Time.time = 0;
		SceneManager.buildScene = Program.BuildScene;
	}

	/// <summary>
	/// Loads the menu and plays one frame so each behaviour's Start has run, then returns this
	/// build's panel.
	/// </summary>
	static Transform Menu ()
	{
		SceneManager.LoadScene (0);
		MonoBehaviour.PlayFrame (0.1f);
		return Program.panel;
	}

	static ShopMinion Item (string name)
	{
		return Program.panel.Find (name).GetComponent <ShopMinion> ();
	}

	[Fact]
	public void MenuPulse ()
	{
		// With the clock reset to 0, the frames put Time.time at 1 s, when img is red and img2
		// black, then at 2 s, when img is white.
		SceneManager.LoadScene (0);
		var menu = Object.FindObjectOfType <MenuViewPresenter> ();
		MonoBehaviour.PlayFrame (1);
		Assert.Equal (Color.red, menu.img.color);
		Assert.Equal (Color.black, menu.img2.color);
		MonoBehaviour.PlayFrame (1);
		Assert.Equal (Color.white, menu.img.color);
	}

	[Fact]
	public void PlayASkin ()
	{
		Menu ();
		Object.FindObjectOfType <MenuViewPresenter> ().PressToPlay ("1");
		Assert.Equal (1, AppModel.Instance.scenePrefsIndex);
		Assert.NotNull (Object.FindObjectOfType <GameViewPresenter> ());
	}

	[Fact]
	public void GameScreen ()
	{
		Menu ();
		Program.Tap ("skin1");
		var game = Object.FindObjectOfType <GameViewPresenter> ();
		Assert.Same (game.MyMaterials [1], game.TargetGo.GetComponent <MeshRenderer> ().material);
		// shownCount is static and earlier tests may have shown ads, so only the rise is checked.
		// Frames of 0.4 and 0.5 s reach 0.9 s, when one ad has shown and blinkImage is red, and
		// the next frame reaches 1.9 s.
		var shown = Advertisement.shownCount;
		MonoBehaviour.PlayFrame (0.4f);
		MonoBehaviour.PlayFrame (0.5f);
		Assert.Equal (shown + 1, Advertisement.shownCount);
		Assert.Equal (Color.red, game.blinkImage.color);
		MonoBehaviour.PlayFrame (1);
		Assert.Equal (Color.white, game.blinkImage.color);
		game.LoadHome ();
		Assert.NotNull (Object.FindObjectOfType <MenuViewPresenter> ());
		Assert.Null (Object.FindObjectOfType <GameViewPresenter> ());
	}

	[Fact]
	public void ShopLockState ()
	{
		var panel = Menu ();
		var overlay = panel.Find ("lockButton");
		Assert.Same (Object.FindObjectOfType <ShopComponent> ().lockedSprite, overlay.GetComponent <UnityEngine.UI.Image> ().sprite);
		Assert.Single (panel.Cast <Transform> (), t => t.gameObject.name == "lockButton");
		// With empty prefs the menu stores skin0 as unlocked (1), and the reload below reads the
		// flipped values.
		Assert.Equal (1, PlayerPrefs.GetInt ("skin0"));
		PlayerPrefs.SetInt ("skin0", 0);
		PlayerPrefs.SetInt ("skin1", 1);
		Menu ();
		Assert.False (Item ("skin0").isUnlocked);
		Assert.True (Item ("skin1").isUnlocked);
	}

	[Fact]
	public void UnlockPrompt ()
	{
		var panel = Menu ();
		Item ("skin1").transform.position = new Vector3 (50, 0, 0);
		Program.Tap ("lockButton");
		var prompt = panel.Find ("bgImage");
		// Screen.height 1136 × 1.5 = 1704, so the prompt starts above the screen, and three 0.1 s
		// frames bring it to local 0, 0, 0.
		Assert.Equal (Screen.height * 1.5f, prompt.localPosition.y);
		for (int i = 0; i < 3; i++)
			MonoBehaviour.PlayFrame (0.1f);
		Assert.Equal (new Vector3 (0, 0, 0), prompt.localPosition);
		Program.Tap ("bgImage/window/NOButton");
		Assert.Null (panel.Find ("bgImage"));
		Program.Tap ("lockButton");
		// A second tap while the prompt is open must not add another prompt.
		Program.Tap ("lockButton");
		Assert.Single (panel.Cast <Transform> (), t => t.gameObject.name == "bgImage");
		// Tapping the background closes the prompt, and pressing the unlocked skin0 opens none.
		Program.Tap ("bgImage");
		Assert.Null (panel.Find ("bgImage"));
		Item ("skin0").PressTheButton ();
		Assert.Null (panel.Find ("bgImage"));
	}

	[Fact]
	public void Unlock ()
	{
		var panel = Menu ();
		Program.Tap ("lockButton");
		Program.Tap ("bgImage/window/yesButton");
		Assert.Null (panel.Find ("bgImage"));
		Assert.Equal (1, PlayerPrefs.GetInt ("skin1"));
		Assert.False (panel.Find ("lockButton").gameObject.activeSelf);
		panel = Menu ();
		Assert.True (Item ("skin1").isUnlocked);
		Assert.Null (panel.Find ("lockButton"));
	}

	static Camera GameCamera ()
	{
		// The game scene holds one camera, with a red background, and Camera.main returns it.
		SceneManager.LoadScene (1);
		return Camera.main;
	}

	[Fact]
	public void Screenshot ()
	{
		GameCamera ();
		// Arguments 4 and 3 give 8 × 6 pixels, all the camera's red, while a 0 gives no texture.
		var texture = new TakeScreenshot ().TakeMyScreenshot (4, 3, null);
		Assert.Equal ((8, 6), (texture.width, texture.height));
		Assert.All (texture.GetPixels (0, 0, 8, 6), c => Assert.Equal (Color.red, c));
		Assert.Null (new TakeScreenshot ().TakeMyScreenshot (0, 3, null));
	}

	[Fact]
	public void CroppedScreenshot ()
	{
		// The camera draws only the bottom half, red; the top half stays clear.
		GameCamera ().rect = new Rect (0, 0, 1, 0.5f);
		var fromBottom = new TakeScreenshot ().TakeMyScreenshot (2, null, true, 4, 4);
		Assert.Equal ((8, 4), (fromBottom.width, fromBottom.height));
		Assert.All (fromBottom.GetPixels (0, 0, 8, 4), c => Assert.Equal (default (Color), c));
		var fromTop = new TakeScreenshot ().TakeMyScreenshot (2, null, false, 4, 4);
		Assert.All (fromTop.GetPixels (0, 0, 8, 4), c => Assert.Equal (Color.red, c));
	}

	static TakeScreenshot Saver ()
	{
		GameCamera ();
		// Each call gets a fresh temp folder, so files from other tests or runs never enter the
		// counts.
		return new TakeScreenshot { myPath = Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ()) + "/" };
	}

	[Fact]
	public void SaveScreenshot ()
	{
		var screenshot = Saver ();
		var console = new StringWriter ();
		// Captures the OpenURL line that the Application stub writes.
		Console.SetOut (console);
		screenshot.SaveMyScreenshot (screenshot.TakeMyScreenshot (4, 4, null));
		screenshot.SaveMyScreenshot (screenshot.TakeMyScreenshot (4, 4, null));
		// Prefs start empty, so the second save leaves Number at 2 and names its file from 2 and
		// today's date. Every JPEG starts with 0xFF 0xD8.
		var second = screenshot.myPath + "/2" + DateTime.Now.ToString ("__yyyy-MM-dd") + "pic.jpg";
		Assert.Equal (new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes (second).Take (2));
		Assert.Equal (2, Directory.GetFiles (screenshot.myPath).Length);
		Assert.Equal (2, PlayerPrefs.GetInt ("Number"));
		Assert.Contains ("OpenURL: " + second, console.ToString ());
	}

	static string Upload (int width, string fieldName, string extension)
	{
		var form = new WWWForm ();
		Saver ().AddScreenshotToForm (width, 4, null, form, fieldName, extension);
		// Latin1 maps each byte to one char, so image signature bytes can be searched for as text.
		return Encoding.Latin1.GetString (form.data);
	}

	[Fact]
	public void UploadForm ()
	{
		var jpg = Upload (4, "shot", "JPG");
		Assert.Contains ("filename=shot.JPG", jpg);
		Assert.Contains ("Content-Type: image/jpeg", jpg);
		Assert.Contains ("\xFF\xD8", jpg);
		var png = Upload (4, "shot", "png");
		Assert.Contains ("Content-Type: image/png", png);
		Assert.Contains ("\x89PNG", png);
		// A width of 0 or a null field name must add no part, and a null form must not throw.
		Assert.DoesNotContain ("Content-Disposition", Upload (0, "shot", "jpg") + Upload (4, null, "jpg"));
		new TakeScreenshot ().AddScreenshotToForm (4, 4, null, null, "shot", "jpg");
	}

	[Fact]
	public void PushToGallery ()
	{
		var screenshot = Saver ();
		screenshot.SaveMyScreenshot (screenshot.TakeMyScreenshot (4, 4, null));
		var saved = Directory.GetFiles (screenshot.myPath).Single ();
		iOS_PhotoPluginController.pushMyImageToiOSGallery (saved);
		// The copy in the PhotoLibrary folder must match the saved file byte for byte.
		Assert.Equal (File.ReadAllBytes (saved), File.ReadAllBytes (Path.Combine ("PhotoLibrary", Path.GetFileName (saved))));
	}
}
