using UnityEngine.SceneManagement;

public class SceneManagerBro
{
	static SceneManagerBro instance;

	public static SceneManagerBro Instance {
		get { return instance ?? (instance = new SceneManagerBro ()); }
	}

	/// <summary>
	/// Keeps the skin number that prefs holds and loads scene 1, the game screen.
	/// </summary>
	public void LoadMyLevelWithPrefs (string prefs)
	{
		AppModel.Instance.scenePrefsIndex = int.Parse (prefs);
		SceneManager.LoadScene (1);
	}
}
