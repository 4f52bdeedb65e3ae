/*
 * Starts a level from a prefs string and pulses two images toward the first two colors of
 * colorArray.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuViewPresenter:ExtendedBaseViewMoveScreens
{ 
	public Image img;
	public Image img2;
	public Color[] colorArray;

	public void PressToPlay(string prefs)
	{
		SceneManagerBro.Instance.LoadMyLevelWithPrefs (prefs);
	}

	void Update () {
		// colorArray needs at least two entries.
		img.color = Color.Lerp (Color.white, colorArray [0], Mathf.PingPong (Time.time, 1));
		img2.color = Color.Lerp (Color.white, colorArray [1], Mathf.PingPong (Time.time, 1));
	}
}
