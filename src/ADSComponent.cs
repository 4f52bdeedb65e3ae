/*
 * A lazily created MonoBehaviour on its own GameObject, kept across scene loads, that shows an
 * interstitial ad on request.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ADSComponent:MonoBehaviour
{
	static ADSComponent instance;

	public static ADSComponent Instance {
		get {
			if (instance == null) {
				var go = new GameObject ("ADSComponent");
				DontDestroyOnLoad (go);
				instance = go.AddComponent <ADSComponent> ();
			}
			return instance;
		}
	}

	public void PressForInterstitial ()
	{
		Advertisement.Show ();
	}
}
