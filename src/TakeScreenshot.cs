/*
 * Renders a camera into a double-size RenderTexture and reads it back into a Texture2D, can crop a
 * strip off the top or bottom, and either saves the result as a numbered JPG under the product's
 * DCIM folder or attaches it to a WWWForm. Textures returned to the caller are not destroyed here.
 */
using System;
using System.IO;
using UnityEngine;

public class TakeScreenshot
{
	int screenshotCounter;

	public string myPath;

	public TakeScreenshot () {
		// Spaces in the product name become underscores.
		myPath = "/storage/emulated/0/DCIM/" + Application.productName.Replace (" ", "_") + "/";
	}

	//it takes screenshot to this below in parameters (will not check)
	public Texture2D TakeMyScreenshot (int width, int height, Camera screenshotCamera)
	{
		// Non-positive sizes give null instead of a texture.
		if (width <= 0 || height <= 0) {
			return null;
		}
		if (screenshotCamera == null) {
			// A null camera falls back to Camera.main.
			screenshotCamera = Camera.main;
		}
		//set texture pixels to ×2 for better rewiew;
		var texture = new Texture2D (2 * width, 2 * height, TextureFormat.RGB24, false);
		var rt = new RenderTexture (2 * width, 2 * height, 24);
		screenshotCamera.targetTexture = rt;
		screenshotCamera.Render ();
		// ReadPixels reads from the active RenderTexture, so it must be set after rendering; both
		// targets are cleared afterwards so the camera draws to the screen again.
		RenderTexture.active = rt;
		texture.ReadPixels (new Rect (0, 0, 2 * width, 2 * height), 0, 0, false);
		texture.Apply (false);
		screenshotCamera.targetTexture = null;
		RenderTexture.active = null;
		UnityEngine.Object.Destroy (rt);
		return texture;
	}

	//it cuts your screenshot
	public Texture2D TakeMyScreenshot (float space, Camera screenshotCamera, bool spaceFromBottom = true, int width = 313, int height = 556)
	{
		var originScreenshot = TakeMyScreenshot (width, height, screenshotCamera);
		Rect newSize = new Rect (0, 0, 0, 0);
		// Space is in unscaled pixels and doubled like the texture. Example: 313×556 with space 50
		// gives a 626×1012 region from y 100, dropping the bottom 100 rows because pixel rows
		// start at the bottom; otherwise the region starts at y 0 and the top rows are dropped.
		if (spaceFromBottom) {
			newSize = new Rect (0, 2 * space, 2 * width, 2 * (height - space));
		} else {
			newSize = new Rect (0, 0, 2 * width, 2 * (height - space));
		}
		var modifiedScreenshot = new Texture2D ((int)newSize.width, (int)newSize.height, TextureFormat.ARGB32, false);
		Color[] colors = originScreenshot.GetPixels ((int)newSize.x, (int)newSize.y, (int)newSize.width, (int)newSize.height);
		modifiedScreenshot.SetPixels (colors);
		modifiedScreenshot.Apply (false);
		UnityEngine.Object.Destroy (originScreenshot);
		return modifiedScreenshot;
	}

	public void SaveMyScreenshot (Texture2D screenshot)
	{
		// The first save stores 0; later saves load the stored count, and the increment below
		// makes the first file number 1.
		if (!PlayerPrefs.HasKey ("Number")) {
			PlayerPrefs.SetInt ("Number", screenshotCounter);
		} else
			screenshotCounter = PlayerPrefs.GetInt ("Number");
		Debug.Log (screenshotCounter);
		screenshotCounter = screenshotCounter + 1;
		PlayerPrefs.SetInt ("Number", screenshotCounter);
		var bytes = screenshot.EncodeToJPG ();
		// File name is the counter, the current date in __yyyy-MM-dd form, then pic.jpg.
		var name = "/" + screenshotCounter + DateTime.Now.ToString ("__yyyy-MM-dd") + "pic.jpg";

		if (!Directory.Exists (myPath))
			Directory.CreateDirectory (myPath);
		var totalPath = myPath + name;
		File.WriteAllBytes (totalPath, bytes);	
		Application.OpenURL (totalPath);
	}

	public void AddScreenshotToForm (int width, int height, Camera screenshotCamera, WWWForm uploadForm, string fieldName, string extension)
	{
		Texture2D screenshot = TakeMyScreenshot (width, height, screenshotCamera);
		if (screenshot != null && fieldName != null && uploadForm != null) {
			var bytes = new byte[]{ };
			string contentType = "";
			// Any extension other than jpg, in any case, is encoded as PNG, but the file name
			// keeps the extension as given.
			if (extension.ToLower () == "jpg") {
				bytes = screenshot.EncodeToJPG ();
				contentType = "image/jpeg";
			} else {
				bytes = screenshot.EncodeToPNG ();
				contentType = "image/png";
			}

			uploadForm.AddBinaryData (fieldName, bytes, fieldName + "." + extension, contentType);
			UnityEngine.Object.Destroy (screenshot);
		}
	}
}
