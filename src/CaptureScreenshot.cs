using UnityEngine;
using System.Collections;

public class CaptureScreenshot : SingletonBehaviour<CaptureScreenshot> {

    public Texture2D Screenshot { get; private set; }
    public Camera m_screenshotCamera;

    private void Start()
    {
        m_screenshotCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs as a coroutine so the screenshot camera stays active until the capture has read the
    /// frame.
    /// </summary>
    public void TakeScreenshot()
    {
        StartCoroutine(ScreenshotRoutine());
    }

    IEnumerator ScreenshotRoutine()
    {
        m_screenshotCamera.gameObject.SetActive(true);
        // Keeps the screenshot camera enabled until the capture coroutine has read the pixels.
        yield return Capture();
        m_screenshotCamera.gameObject.SetActive(false);
    }

    private Coroutine Capture()
    {
        return StartCoroutine(Capture(new Rect(0, 0, Screen.width, Screen.height), 0, 0));
    }

    /// <summary>
    /// Pixels must be read after rendering finishes, hence the end-of-frame wait before ReadPixels.
    /// </summary>
    IEnumerator Capture(Rect source, int destX, int destY)
    {
        yield return new WaitForEndOfFrame();

        // Texture size covers the destination offset plus the source size; with offsets 0 it
        // equals the screen size.
        int texWidth = destX + Mathf.RoundToInt(source.width);
        int texHeight = destY + Mathf.RoundToInt(source.height);

        // Make a new texture if we don't already have one
        if (Screenshot == null)
        {
            Screenshot = new Texture2D(texWidth, texHeight, TextureFormat.ARGB32, false);

            // Otherwise, check if the texture we have is the correct size
        }
        else if (Screenshot.width != texWidth || Screenshot.height != texHeight)
        {
            Screenshot.Resize(texWidth, texHeight);
        }

        yield return new WaitForEndOfFrame();

        Screenshot.ReadPixels(source, destX, destY, false);
        Screenshot.Apply();
    }
}
