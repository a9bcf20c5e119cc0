// Stand-in for the photo gallery plug-in: writes the picture into "Gallery" under persistentDataPath.
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager {
    public static IEnumerator SaveExisting(byte[] bytes, string fileName, bool callRefresh) {
        yield return null;
        string folder = Path.Combine(Application.persistentDataPath, "Gallery");
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, fileName), bytes);
    }
}
