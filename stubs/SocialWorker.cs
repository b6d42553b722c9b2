// Stand-in for the share plug-in (SWorker.SocialWorker): no share sheet, it prints the text and
// the image file it would hand to one.
using UnityEngine;

namespace SWorker
{
    public static class SocialWorker
    {
        public static void CreateChooser(string message, string imagePath, System.Action onResult)
        {
            long size = System.IO.File.Exists(imagePath) ? new System.IO.FileInfo(imagePath).Length : 0;
            Debug.Log("share: \"" + message + "\" with image " + imagePath + " (" + size + " bytes)");
            if (onResult != null) onResult();
        }
    }
}
