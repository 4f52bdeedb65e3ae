/// <summary>
/// Game state kept across scene loads: the skin chosen in the menu.
/// </summary>
public class AppModel
{
	static AppModel instance;

	public static AppModel Instance {
		get { return instance ?? (instance = new AppModel ()); }
	}

	public int scenePrefsIndex;
}
