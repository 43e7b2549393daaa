using Firebase;
using Firebase.Storage;
using System;
using System.Collections;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class FireBaseHolder : MonoBehaviour
{
    public static FireBaseHolder instance = null;
    private static bool created = false;
    public PackButton ReturnObject;
    public HomeScreenController HomeScreenObject;
    private FirebaseStorage storage;
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
    public string Packname = "TestPack";

    /// <summary>
    /// Only the first instance is kept and carried across scene loads; later copies destroy
    /// themselves, so instance always refers to the first one.
    /// </summary>
    private void Awake()
    {
        if (!created)
        {
            DontDestroyOnLoad(gameObject);
            created = true;
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    private void Start()
    {
        // The continuation can run off the main thread; storage stays null if dependencies are
        // unavailable, and any download started before this completes has no storage to use.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available)
            {
                storage = FirebaseStorage.DefaultInstance;
            }
            else
            {
                Debug.LogError(
                  "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
    }

    /// <summary>
    /// The HomeScreenObject and ReturnObject fields pick which download to run, so callers must set
    /// one and clear the other before calling this.
    /// </summary>
    public void DownloadLockedPack()
    {
        //Called from HomeScreenController for download of daily calender pics
        if (HomeScreenObject != null)
        {
            StartCoroutine(DownloadDailyCalendar());
        }
        //Called from PackButton for download of locked pack
        else if (ReturnObject != null)
        {
            StartCoroutine(DownloadPack());
        }
    }

    //Download daily calender data from firebase
    private IEnumerator DownloadDailyCalendar()
    {
        // Create a reference to the file you want to download
        StorageReference Reference = storage.GetReferenceFromUrl("gs://YOUR_STORAGE_BUCKET/" + Packname + ".zip");

        // Fetch the download URL
        Task<Uri> task = Reference.GetDownloadUrlAsync();
        // Polls the Firebase task each frame so the coroutine can wait on it without blocking
        // Unity's main thread.
        yield return new WaitUntil(() => task.IsCompleted);

        //If download is failed
        if (task.IsFaulted || task.IsCanceled)
        {
            Debug.Log(task.Exception); // null when the task was cancelled
            HomeScreenObject.DownloadFailed();
        }
        else
        {
            // If all done
            Debug.Log("Download URL: " + task.Result);
            StartCoroutine(DownloadDailyCalendarData(task.Result.ToString()));
        }
    }

    //Download daily calender data from URL
    private IEnumerator DownloadDailyCalendarData(string URL)
    {
        if (!string.IsNullOrEmpty(URL))
        {
            using WWW W = new WWW(URL); // freed when this block ends
            #region
            while (!W.isDone)
            {
                // Progress is looked up by path on every frame, so the panel must exist at
                // Canvas/PanelDownloadingPack/Panel/Progress while downloading.
                GameObject.Find("Canvas").transform.Find("PanelDownloadingPack/Panel/Progress").GetComponent<Text>().text = Mathf.RoundToInt(W.progress * 100) + "%";
                yield return null;
            }
            #endregion

            if (string.IsNullOrEmpty(W.error))//Check if any arror occur during download
            {
                File.WriteAllBytes(Application.persistentDataPath + "/DailyData.zip", W.bytes); //Write the Recieved zip file in persistance data path
                // The zip is expected to unpack into a folder named after Packname; the subfolders
                // of that folder are then moved to "Daily".
                ZipUtil.Unzip(Application.persistentDataPath + "/DailyData.zip", Application.persistentDataPath); //Unzip it to same folder
                string[] FilePath = Directory.GetDirectories(string.Format("{0}/{1}", Application.persistentDataPath, Packname)); //Get the path of folder just created
                foreach (string f in FilePath) //Loop throug all the folders in the newly created file
                {
                    // Every subfolder is moved to the same Daily target, so this works only when
                    // there is exactly one, and Daily must not already exist.
                    Directory.Move(f, string.Format("{0}/{1}", Application.persistentDataPath, "Daily"));  //Change the name of folder to "Daily", which is our local storage folder
                }
                yield return new WaitForSeconds(1f);
                File.Delete(Application.persistentDataPath + "/DailyData.zip"); //Delete the zip file from persistance data path

                // Non-recursive delete: this only succeeds once the pack folder is empty after the
                // move.
                Directory.Delete(string.Format("{0}/{1}", Application.persistentDataPath, Packname));
                HomeScreenObject.DownloadFinished();
            }
            else
            {
                HomeScreenObject.DownloadFailed();//Call function of HomeScreenController if any error occoured
            }
        }
        else
        {
            HomeScreenObject.DownloadFailed(); //Call function of HomeScreenController if no url is found
        }
    }

    //Downlaod pack from firebase
    private IEnumerator DownloadPack()
    {
        // Create a reference to the file you want to download
        StorageReference Reference = storage.GetReferenceFromUrl("gs://YOUR_STORAGE_BUCKET/" + Packname + ".zip");

        // Fetch the download URL
        Task<Uri> task = Reference.GetDownloadUrlAsync();
        yield return new WaitUntil(() => task.IsCompleted);

        //If download is failed
        if (task.IsFaulted || task.IsCanceled)
        {
            Debug.Log(task.Exception); // null when the task was cancelled
            ReturnObject.DownloadFailed();
        }
        else
        {
            // If all done
            Debug.Log("Download URL: " + task.Result);
            StartCoroutine(DownloadPackData(task.Result.ToString()));
        }
    }

    //Download pack daata from url recieved from firebase
    private IEnumerator DownloadPackData(string URL)
    {
        if (!string.IsNullOrEmpty(URL))
        {
            using WWW W = new WWW(URL); // freed when this block ends
            #region
            while (!W.isDone)
            {
                GameObject.Find("Canvas").transform.Find("PanelDownloadingPack/Panel/Progress").GetComponent<Text>().text = Mathf.RoundToInt(W.progress * 100) + "%";
                yield return null;
            }
            #endregion

            if (string.IsNullOrEmpty(W.error))
            {
                // Strips the trailing separator so the same string works both as the pack folder
                // and as the base of the sibling .zip file name.
                string existingFolder = ConstVariables.PackStoragePath.Remove(ConstVariables.PackStoragePath.Length - 1); //Removing the final "/"
                print(existingFolder);

                if (!Directory.Exists(existingFolder))
                {
                    Directory.CreateDirectory(existingFolder);
                }
                File.WriteAllBytes(existingFolder + ".zip", W.bytes); //Write the zip file in persistence data path
                ZipUtil.Unzip(existingFolder + ".zip", existingFolder); //unzip it to same folder

                // The downloaded flag is saved before the zip is deleted and before the finished
                // callback, so PackButton sees the pack as present on its next Setup.
                PlayerPrefs.SetInt("PackDownloaded" + Packname, 1);
                PlayerPrefs.Save();
                yield return new WaitForSeconds(1f);
                File.Delete(existingFolder + ".zip"); //Delete the zip file from persistance data path
                ReturnObject.DownloadFinished(); //Call function of PackButton after download is completed
            }
            else
            {
                ReturnObject.DownloadFailed();
            }
        }
        else
        {
            ReturnObject.DownloadFailed();
        }
    }

    /// <summary>
    /// Removes the Words/1 to Words/N folders of the selected chapter for the levels played so far;
    /// a CurrentLevel of 0 or less deletes nothing, and missing folders are skipped.
    /// </summary>
    public void DeleteLevelTillNow(int CurrentLevel)
    {
        string FilePath = ConstVariables.PackStoragePath + ConstVariables.SelectedChapterName; //Path variable to store data path along with chapter name
        for (int i = 1; i <= CurrentLevel; i++) //Loop from 1 to given level number
        {
            var subdir = System.IO.Path.Combine(FilePath, System.IO.Path.Combine("Words", i.ToString())); //Joining the the previous path with "words" and words folder number

            print(subdir);
            if (Directory.Exists(subdir))//Check if that folder exits
                Directory.Delete(subdir, true); //Delete the entire directory with all files
        }
    }
}
