/*
 * Opens the Android share sheet with a fixed subject and text about the game. RateUs opens a store
 * page through a market link.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShareAndRate : MonoBehaviour
{
    string subject = "Police Car Simulator 2020";
    string body = "Police Car Simulator 2020" + "\n" +
      "Link: https://play.google.com/store/apps/details?id=com.example.policecar" + "\n" +
      "Top" + " " + "Developed Game. Download & Play Now";

    public void OnAndroidTextSharingClick()
    {
        StartCoroutine(ShareAndroidText());
    }

    /// <summary>
    /// Builds a text/plain ACTION_SEND intent through the Java bridge, wraps it in a chooser titled
    /// Share Via and starts it from the current Unity activity. It uses Android classes, so it
    /// works only in an Android build.
    /// </summary>
    private IEnumerator ShareAndroidText()
    {
        // The intent is built only after the current frame has finished rendering.
        yield return new WaitForEndOfFrame();
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", chooser);
    }

    public void OniOSTextSharingClick()
    {
    }
    public void RateUs()
    {
        Application.OpenURL("market://details?id=YOUR_ID");
    }
}
