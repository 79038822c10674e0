/*
 * Takes a screenshot with a promo overlay and shares it. The overlay is turned on, the frame is
 * read after rendering and the overlay is hidden again. The image is saved as a PNG under
 * persistent data, and its path is passed to an Android send intent.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class ShareImage : MonoBehaviour
{
	public GameObject promos;
	
	public void takeScreenShotAndShare() 
	{
		StartCoroutine(takeScreenshotAndSave());
	}
	private IEnumerator takeScreenshotAndSave()
	{
		string destination = "";
		promos.SetActive(true);
		// ReadPixels reads the current render target, so waiting for the end of the frame lets the
		// overlay be drawn before the capture.
		yield return new WaitForEndOfFrame();
		promos.SetActive(true);
		Texture2D ss = new Texture2D(Screen.width, Screen.height);
		ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		ss.Apply();
		promos.SetActive(false);
		byte[] dataToSave = ss.EncodeToPNG();
		// CreateDirectory does nothing if the folder exists, and WriteAllBytes overwrites, so each
		// share replaces the one saved image.
		Directory.CreateDirectory(Application.persistentDataPath + "/ZENLALIO");
		destination = Application.persistentDataPath + "/ZENLALIO/GamePromo.png";
		File.WriteAllBytes(destination, dataToSave);
		StartCoroutine(shareScreenshot(destination));
	}
	private IEnumerator shareScreenshot(string destination)
	{
		string subject = "CARZY PRADO OFFROAD DRIVING";
		string desc = "Link: "+ "\nhttps://play.google.com/store/apps/details?id=com.example.suvdrive";
		string descr = "Download and play top game from PlayStore.";
		Debug.Log(destination);
		
		// The intent uses Android classes, so it is skipped in the editor, where only the path is
		// logged.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), descr + desc);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}
		yield return null;
	}
}
