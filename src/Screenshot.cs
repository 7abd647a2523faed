/*
 * Captures square images of the camera's view and saves them as PNG files. DoScreenshot hides the
 * overlay and sets a fixed lighting time, then runs TakeScreeny, which saves a 256-pixel image
 * named after the current graveyard. SaveSnapshot saves a 1024-pixel image to the user's Pictures
 * folder under the first unused numbered name. Both go through GetTextureFromScreenshot, which
 * renders the camera into the render texture matching the size and reads it back.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

public class Screenshot : MonoBehaviour
{
    public RenderTexture rendTexSmall;
    public RenderTexture rendTexLarge;
    public RenderTexture rendTexHuge;
    public Camera cam;
    public SunMoon sunMoon;
    public GameObject overlayParent;

    public void DoScreenshot()
    {
        // Without the overlay nothing is captured, so the lighting is left as it was.
        if (!overlayParent)
            return;

        // Set up sun/moon (and hence color grade)
        if (sunMoon)
            sunMoon.UpdateForTime(0.2f);

        // TakeScreeny never yields before it finishes, so StartCoroutine runs all of it before
        // returning, and the capture happens while the overlay is hidden.
        overlayParent.SetActiveRecursively(false);
        StartCoroutine(TakeScreeny());
        overlayParent.SetActiveRecursively(true);
        overlayParent.active = true;

        // Revert sun/moon
        if (sunMoon)
            sunMoon.UpdateForTime(0.0f);
    }

    /// <summary>
    /// Uses the same file name for each graveyard, so a later capture replaces the earlier one.
    /// </summary>
    IEnumerator TakeScreeny()
    {
        Texture2D texture = GetTextureFromScreenshot(256);
        byte[] bytes = texture.EncodeToPNG();
        // The PNG bytes already hold the image, so the texture is destroyed at once instead of
        // being left in memory.
        Destroy(texture);

        // Make savegame directory if we need to
        DirectoryInfo saveInfo = new DirectoryInfo(Profile.saveDirectoryPrefix + "/" + "Save Screenshots/");
        if (!saveInfo.Exists)
            saveInfo.Create();

        // Finally, write to file
        File.WriteAllBytes(Profile.saveDirectoryPrefix + "/" + "Save Screenshots/" + Profile.currentGraveyard + ".png", bytes);
        yield break;
    }

    public void SaveSnapshot()
    {
        Debug.Log("Taking Snapshot...");
        Texture2D texture = GetTextureFromScreenshot(1024);
        byte[] bytes = texture.EncodeToPNG();
        Destroy(texture);

        // Make screenshot directory if we need to
        DirectoryInfo saveInfo = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
        if (!saveInfo.Exists)
            saveInfo.Create();

        // Find filename
        string path = "";
        string title = (Localization.Language == Languages.French) ? "Pas de Repos pour Jojo" : "Graveyard Shift";
        int counter = 0;
        // The empty path forces at least one pass; the first candidate is "<title> 0.png", then 1,
        // 2 and so on until a name does not exist.
        while (File.Exists(path) || path == "")
        {
            path = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "/" + title + " " + counter + ".png";

            counter++;
        }

        // Finally, write to file
        File.WriteAllBytes(path, bytes);
    }

    /// <summary>
    /// Get a texture from a rectangle-shaped screenshot of the specified size.
    /// </summary>
    public Texture2D GetTextureFromScreenshot(int size)
    {
        // Without a camera nothing is rendered here, and the pixels come from whatever render
        // target is already active.
        if (cam)
        {
            RenderTexture rt;
            switch (size)
            {
                case 256:
                    rt = rendTexSmall;
                    cam.targetTexture = rt;
                    RenderTexture.active = rt;
                    break;
                case 512:
                    rt = rendTexLarge;
                    cam.targetTexture = rt;
                    RenderTexture.active = rt;
                    break;
                case 1024:
                    rt = rendTexHuge;
                    cam.targetTexture = rt;
                    RenderTexture.active = rt;
                    break;
                // No render texture is picked, so the camera renders to its current target while
                // the texture below still uses the requested size.
                default:
                    Debug.LogError("Wrong screenshot size: " + size);
                    break;
            }
            cam.Render();
        }

        Texture2D screenShot = new Texture2D(size, size, TextureFormat.RGB24, false);
        // ReadPixels copies from RenderTexture.active, starting at the bottom-left corner.
        screenShot.ReadPixels(new Rect(0, 0, size, size), 0, 0, false);
        screenShot.Apply(false);
        // Clears the active target so later rendering is not read from the capture texture.
        RenderTexture.active = null;
        return screenShot;
    }
}
