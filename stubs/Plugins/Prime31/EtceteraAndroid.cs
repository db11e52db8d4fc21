// Stand-in for Prime31's EtceteraAndroid (Android native plug-in, not in the repo): an alert is logged and kept in
// LastAlert instead of opening a device dialog (the host presses a button through EtceteraAndroidManager), and
// saveImageToGallery copies the image into a Gallery folder under Application.persistentDataPath.
using System.IO;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		// The last alert shown; negativeButton is null for a one-button alert.
		public static (string title, string message, string positiveButton, string negativeButton) LastAlert;

		public static string GalleryPath
		{
			get { return Path.Combine(Application.persistentDataPath, "Gallery"); }
		}

		public static void showAlert(string title, string message, string positiveButton)
		{
			showAlert(title, message, positiveButton, null);
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			LastAlert = (title, message, positiveButton, negativeButton);
			Debug.Log("Alert \"" + title + "\": " + message + " [" + positiveButton + (negativeButton != null ? "] [" + negativeButton : "") + "]");
		}

		// Copies the image file into the gallery folder under the given title; false when there is no such file.
		public static bool saveImageToGallery(string pathToPhoto, string title)
		{
			if (!File.Exists(pathToPhoto))
			{
				Debug.LogError("saveImageToGallery: no file at " + pathToPhoto);
				return false;
			}
			Directory.CreateDirectory(GalleryPath);
			File.Copy(pathToPhoto, Path.Combine(GalleryPath, title), true);
			return true;
		}
	}
}
