using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _Game_Menu_GameOver_2_snsSharing : MonoBehaviour
{
    bool isProcessing = false;
    string ScreenshotName 
        = "GoodCircle_DodgeArrow_ScreenShot.png";

    public void _Sharing()
    {
        if (isProcessing == true)
        {
            return;
        }
        
        StopCoroutine("Coroutione_Sharing_Android");
        StartCoroutine("Coroutione_Sharing_Android");
    }

    IEnumerator Coroutione_Sharing_Android()
    {
        isProcessing = true;


        yield return new WaitForEndOfFrame();

        string screenShotPath 
            = Application.persistentDataPath + "/" + ScreenshotName;

        // The file name is relative; on device Unity writes it under persistentDataPath, which
        // matches screenShotPath.
        ScreenCapture.CaptureScreenshot(ScreenshotName);

        // Real-time waits are needed because the game-over menu sets timeScale to 0; the second
        // gives the capture time to be written.
        yield return new WaitForSecondsRealtime(1);

        // In the editor no intent is sent, and only the capture runs.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + screenShotPath);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your result");
            currentActivity.Call("startActivity", chooser);

            yield return new WaitForSecondsRealtime(1);
        }

        isProcessing = false;
    }
}
