/*
 * Captures the screen with the garden's UI and the banner object hidden, then writes it as a PNG
 * into a folder under persistent data and shows a save dialog with the image. Awake builds two
 * folder paths, a private one and a gallery one taken from the Android helper, and both end in a
 * slash. TakeScreenShot sets fileName and lastImageName, which CopyScreenShot and DeleteScreenShot
 * use, so it must finish first. Copying moves the file into the gallery folder and asks Android to
 * rescan it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

/// <summary>
/// Used to grab the screen and save as a png to the gallery
/// </summary>
public class ScreenShot : MonoBehaviour {

    private Texture2D screenshot;

    public string directory;
    public string fileName;
    public string screenShotPath;
    public string albumPath;
    private string lastImageName;

    // Use this for initialization
    void Awake()
    {
        screenShotPath = Application.persistentDataPath + "/" + directory;

        // Off Android the gallery folder comes back as an empty string, so albumPath is just
        // directory.
        albumPath = ReturnGalleryFolder() + directory;

        // Any failure while creating the folders is swallowed, so Awake still finishes and adds
        // the trailing slashes.
        try
        {
            if (!System.IO.Directory.Exists(screenShotPath))
            {
                System.IO.Directory.CreateDirectory(screenShotPath);
            }

            if (!System.IO.Directory.Exists(albumPath))
            {
                System.IO.Directory.CreateDirectory(albumPath);
            }
        }
        catch (System.Exception)
        {
        }

        // The slashes are added only after the folders are created, so later code can append a
        // file name directly.
        screenShotPath = screenShotPath + "/";
        albumPath = albumPath + "/";
    }

    private string ReturnGalleryFolder()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject currentActivity;
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            // Hands the current Unity activity to a helper instance as its context, then returns
            // the gallery folder path the helper reports.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.zenvirix.androidutils.Utils"))
            {
                if (jc != null)
                {
                    AndroidJavaObject utilsClass = jc.CallStatic<AndroidJavaObject>("CreateInstance");
                    utilsClass.Call("setContext", currentActivity);
                    return utilsClass.Call<string>("returnGalleryFolder");
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// refreshs the gallery to show the folder of a new folder
    /// </summary>
    /// <param name="path">the path of the new folder that it should show</param>
    public void RefreshGalleryFolder(string path)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject currentActivity;
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.zenvirix.androidutils.Utils"))
            {
                if (jc != null)
                {
                    AndroidJavaObject utilsClass = jc.CallStatic<AndroidJavaObject>("CreateInstance");
                    utilsClass.Call("setContext", currentActivity);
                    // The gallery refresh is posted to the Android UI thread instead of running on
                    // Unity's thread.
                    currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                    {
                        utilsClass.Call("RefreshGallery", path);
                    }));
                }
            }
        }
    }

	public IEnumerator TakeScreenShot () {

        yield return new WaitForSeconds(0.2f);

        // Keeps the part before any space and joins the pieces with dashes. A time of 10:05:09 AM
        // becomes 10-05-09, and the date's slashes become dashes, so the file name has no path
        // separators.
        string[] time = System.DateTime.Now.ToLongTimeString().Split(' ')[0].Split(':');
		string[] date = System.DateTime.Now.ToShortDateString().Split(' ')[0].Split('/');
		
		string t = string.Join ("-", time);
		string d = string.Join("-", date);
		
		string dateTime = d + " " + t;

		if (screenshot != null)
			Destroy(screenshot);
		screenshot = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);

        GameObject.Find("Canvas").transform.Find("GardenDecoration/AnimationHolder/Body/UI").gameObject.SetActive(false);

        GameObject banner = GameObject.Find("ZenvirixBanner");
        if (banner != null)
        {
            banner.SetActive(false);
        }


        // ReadPixels must run after rendering ends, so that the captured frame is the one with the
        // UI hidden.
        yield return new WaitForEndOfFrame();

		screenshot.ReadPixels(new Rect(0,0,Screen.width, Screen.height), 0, 0);
		// Passing false skips mipmap generation when the pixels are uploaded.
		screenshot.Apply(false);

		yield return new WaitForEndOfFrame();

        // The UI and banner come back only after the pixels have been read.
        GameObject.Find("Canvas").transform.Find("GardenDecoration/AnimationHolder/Body/UI").gameObject.SetActive(true);
        if (banner != null)
        {
            banner.SetActive(true);
        }

        yield return new WaitForSeconds(0.2f);

        GameObject.Find("DialogSavePictureManager").GetComponent<DialogSavePictureManager>().ShowDialog("Save picture to gallery", screenshot);


        byte[] bytes = screenshot.EncodeToPNG();

        fileName = "Garden Decoration " + dateTime + ".png";

        // The file goes to the private folder first; only CopyScreenShot puts it into the gallery.
        File.WriteAllBytes(screenShotPath + fileName, bytes);
        lastImageName = screenShotPath + fileName;

        yield return new WaitForSeconds(0.2f);
    }

    public void ScreenShotStart()
    {
        StartCoroutine("TakeScreenShot");
    }

    public void CopyScreenShot()
    {
        if (!System.IO.Directory.Exists(screenShotPath)) { System.IO.Directory.CreateDirectory(screenShotPath); }
        if (!System.IO.Directory.Exists(albumPath)) { System.IO.Directory.CreateDirectory(albumPath); }

        Debug.Log("ALBUM PATH!!!!!      " + albumPath);

        // Move removes the private copy, and fileName must still be the one TakeScreenShot set.
        System.IO.File.Move(lastImageName, albumPath + fileName);
        // Asks Android to rescan the moved file so it appears in the gallery.
        RefreshGalleryFolder(albumPath + fileName);
    }

    public void DeleteScreenShot()
    {
        // Does nothing if the capture was already moved to the gallery or never written.
        if (System.IO.File.Exists(lastImageName))
            File.Delete(lastImageName);
    }

   public void CheckForPermission()
   {
	   Debug.Log ("C# CHECK FOR PERMISSION");
       try
       {
		   using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
           {
			   using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
               {
				   // Calls a method on the activity itself; any failure, including running off
				   // Android, is caught and only logged.
				   currentActivity.Call("checkPermissionAndRun");
               }
           }
       }
       catch
       {
           Debug.Log("Error Contacting Android!");
       }
   }
}
