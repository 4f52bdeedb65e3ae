/* Stand-in for the iOS photo library, reached by the game's DllImport ("__Internal"):
   SaveImageToGallery copies the image into the folder PhotoLibrary of the working folder. */
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>

void SaveImageToGallery (const char *path)
{
	const char *name = strrchr (path, '/');
	char dest[4096], buf[8192];
	size_t n;
	mkdir ("PhotoLibrary", 0755);
	snprintf (dest, sizeof dest, "PhotoLibrary/%s", name ? name + 1 : path);
	FILE *in = fopen (path, "rb");
	FILE *out = in ? fopen (dest, "wb") : NULL;
	while (out && (n = fread (buf, 1, sizeof buf, in)) > 0)
		fwrite (buf, 1, n, out);
	if (out)
		fclose (out);
	if (in)
		fclose (in);
}
