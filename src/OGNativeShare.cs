/*
 * Captures the screen to a PNG in the app's persistent data folder and hands an image plus text to
 * an Android Java object for sharing. Each public call starts a coroutine that waits for the end
 * of the frame before reading pixels or calling out. Sharing always passes through
 * ShareCustomImage, which checks the file and the message and then starts one more end-of-frame
 * wait. The screenshot path is fixed, so each capture overwrites the previous one. In the editor
 * the Java object is never created and the native share call is skipped.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class OGNativeShare : Singleton<OGNativeShare>, IOGNativeShare
{
    /// <summary>
    /// Set once in Awake outside the editor; it stays null in the editor, where
    /// ShareCustomImageImplement never touches it.
    /// </summary>
    static AndroidJavaObject jo;

    private string screenshotFilePath { get { return Application.persistentDataPath + "/Screenshot.png"; } }

    void Awake()
    {
        if (!Application.isEditor)
        {
            jo = new AndroidJavaObject("com.rentelor.NativeShare");
        }
    }

    public void TakeScreenshot()
    {
        StartCoroutine(TakeScreenshotCoroutine());
    }

    public void ShareWithLastScreenshot(string msg, string link)
    {
        StartCoroutine(ShareWithLastScreenshotCoroutine(msg, link));
    }

    public void TakeScreenshotAndShare(string msg, string link)
    {
        StartCoroutine(TakeScreenshotAndShareCoroutine(msg, link));
    }

    public void ShareCustomImage(string msg, string link, string imageFilePath)
    {
        if (!File.Exists(imageFilePath))
        {
            if (OG.NativeHelper.LogEnabled)
                Debug.LogError("Image file not found: " + imageFilePath + ", Share Terminated");
            return;
        }

        if (msg == null)
        {
            if (OG.NativeHelper.LogEnabled)
                Debug.LogError("No message found,  Share Terminated");
            return;
        }

        StartCoroutine(ShareCustomImageCoroutine(msg, link, imageFilePath));
    }

    private IEnumerator TakeScreenshotCoroutine()
    {
        // ReadPixels copies from the current render target, so the capture waits until the frame
        // has finished rendering.
        yield return new WaitForEndOfFrame();
        TakeScreenshotImplement();
    }

    private IEnumerator ShareWithLastScreenshotCoroutine(string msg, string link)
    {
        yield return new WaitForEndOfFrame();

        // Reuses the last saved capture if one exists; a new capture is taken in this same
        // end-of-frame step only when none does.
        if (!File.Exists(screenshotFilePath))
        {
            TakeScreenshotImplement();
        }

        // ShareCustomImage repeats the file and message checks and then waits for one more end of
        // frame before the native call.
        ShareCustomImage(msg, link, screenshotFilePath);
    }

    private IEnumerator TakeScreenshotAndShareCoroutine(string msg, string link)
    {
        yield return new WaitForEndOfFrame();

        TakeScreenshotImplement();

        ShareCustomImage(msg, link, screenshotFilePath);
    }

    private IEnumerator ShareCustomImageCoroutine(string msg, string link, string imageFilePath)
    {
        yield return new WaitForEndOfFrame();
        ShareCustomImageImplement(msg, link, imageFilePath);
    }

    private void TakeScreenshotImplement()
    {
        // The texture matches the full screen size; ReadPixels copies the whole screen rectangle
        // into it at the origin, and Apply commits the pixels before encoding.
        var texture = new Texture2D(Screen.width, Screen.height);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        var bytes = texture.EncodeToPNG();
        // Destroyed right after encoding, because only the PNG bytes are kept.
        Destroy(texture);

        File.WriteAllBytes(screenshotFilePath, bytes);

        if (OG.NativeHelper.LogEnabled)
            Debug.Log("capture screenshot at path: " + screenshotFilePath);
    }

    private void ShareCustomImageImplement(string msg, string link, string imageFilePath)
    {
        if (!Application.isEditor)
        {
            // Message and link become one string split by a newline; a null link leaves the second
            // line empty.
            string shareMessage = msg + "\n" + link;
            jo.Call("shareMsgAndPhoto", shareMessage, imageFilePath);
        }
    }

    public void _TakeScreenshot()
    {
        // The status is sent as soon as the coroutine starts, before its end-of-frame capture has
        // run.
        TakeScreenshot();

        OGUtil.SendStatusToBackdoor("Screenshot Taken");
    }

    public void _Share()
    {
        ShareWithLastScreenshot("Think you can do better? Download Toughest Game Ever 2! #Games", "http://bit.ly/H2iPhone");

        OGUtil.SendStatusToBackdoor("Shared");
    }

    public void _TakeScreenshotAndShare()
    {
        TakeScreenshotAndShare("Think you can do better? Download Toughest Game Ever 2! #Games", "http://bit.ly/H2iPhone");

        OGUtil.SendStatusToBackdoor("Screenshot Taken and Shared");
    }
}
