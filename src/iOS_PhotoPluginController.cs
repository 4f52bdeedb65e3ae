/*
 * Exposes a static entry point that hands an image path to SaveImageToGallery.
 */
using UnityEngine;


public partial class iOS_PhotoPluginController : MonoBehaviour {

	/// <summary>
	/// Static, so callers need no instance of this component.
	/// </summary>
	public static void pushMyImageToiOSGallery(string pathToImage){
		SaveImageToGallery(pathToImage);
	}

}
