using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShareImage : MonoBehaviour
{
    bool isProcessing = false;

    byte[] dataToSave;

    string shareText = "Dragon X.Talk,feed,grow\n";
    string gameLink = "Download the game on play store at \nhttps://play.google.com/store/apps/details?id=com.RenriLix.MyDragonX";
    string subject = "Dragon X Subject";
    string mimeType;

    /// <summary>
    /// While a share is pending, this call starts no new coroutine. It still replaces the bytes,
    /// and the pending share writes those.
    /// </summary>
    public void Share(byte[] _data, string _mimeType = "image/png")
    {
        mimeType = _mimeType;
        dataToSave = _data;
        if (!isProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }
    }
    IEnumerator ShareScreenshot()
	{
		isProcessing = true;
		// The bytes are read only after this yield, so the most recent Share call wins.
		yield return new WaitForEndOfFrame();

		// The name has one-second resolution, so two shares in the same second write to the same
		// file.
		string destination = Path.Combine(Application.persistentDataPath,DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        Debug.Log(destination);
		File.WriteAllBytes(destination, dataToSave);

		// In the editor the file is still written, but no Android intent is sent.
		if (!Application.isEditor)
		{
			// block to open the file and share it ------------START
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
			
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			// A file:// uri can't leave the app: the provider in Plugins/Android lends a content:// one.
			AndroidJavaClass uriClass = new AndroidJavaClass ("androidx.core.content.FileProvider");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("getUriForFile", currentActivity, Application.identifier + ".fileprovider", new AndroidJavaObject ("java.io.File", destination));
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("addFlags", 1); // FLAG_GRANT_READ_URI_PERMISSION
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), shareText + gameLink);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            // The MIME type comes from the caller. It defaults to image/png, as the file is named.
            intentObject.Call<AndroidJavaObject>("setType", mimeType);
			
			// startActivity returns once the chooser is launched, so the flag clears before the
			// user finishes sharing.
			currentActivity.Call ("startActivity", intentObject);
			// block to open the file and share it ------------END
		}

        isProcessing = false;
	}
}
