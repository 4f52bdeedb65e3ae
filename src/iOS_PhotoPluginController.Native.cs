using System.Runtime.InteropServices;

public partial class iOS_PhotoPluginController
{
	/// <summary>
	/// The iOS native plugin: puts the image at path into the photo library.
	/// </summary>
	[DllImport ("__Internal")]
	static extern void SaveImageToGallery (string path);
}
