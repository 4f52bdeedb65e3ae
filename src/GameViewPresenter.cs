/*
 * Skins the target mesh with the material at AppModel's scene index on wake, requests an
 * interstitial on start, pulses an image and can return to scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameViewPresenter:BaseViewPresenter
{
	public Material[] MyMaterials;
	public GameObject TargetGo;
	public Image blinkImage;
	void Awake ()
	{
		SetPrefs ();
	}

	void Start ()
	{
		ADSComponent.Instance.PressForInterstitial ();
	}

	void SetPrefs ()
	{
		TargetGo.GetComponent<MeshRenderer> ().material = MyMaterials [AppModel.Instance.scenePrefsIndex];
	}

	void Update () {
		// PingPong over Time.time swings the blend 0→1→0 every two seconds.
		blinkImage.color = Color.Lerp (Color.white, Color.red, Mathf.PingPong (Time.time, 1));
	}

	public void LoadHome ()
	{
		SceneManager.LoadScene (0);
	}
}
