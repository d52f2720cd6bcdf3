/*
 * The loader scene that starts the target level loading in the background and shows an animated
 * "Loading" text. For a save load it takes the level name from PlayerPrefs and returns to the menu
 * if none is stored. Three named coroutines share state: load begins the async load with
 * activation held back, UnloadAssets frees unused assets and then allows activation, and Point
 * animates the text until both operations finish. Unless a chapter purchase is owned, an AdColony
 * video is shown when loading an intro level after the first launch.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class TargetSceneLoader : MonoBehaviour
{
    public tk2dTextMesh text;
    private int _points;
    
    string localString;

    AsyncOperation async, unload;

    readonly StringBuilder _builder = new StringBuilder();

    private void Start()
    {
        Application.backgroundLoadingPriority = ThreadPriority.High;

        // Destroys an existing object named "tk2dUIManager", if present, on entering this scene.
        if (GameObject.Find("tk2dUIManager") != null)
        {
            Destroy(GameObject.Find("tk2dUIManager"));
        }
        this.localString = "Loading";
        if (!TemporaryInformation.LoadSave)
        {
            StartLoading();
        }
        else
        {
            TemporaryInformation.TargetLevelName = PlayerPrefs.GetString("SaveGameLevel", string.Empty);
            if (TemporaryInformation.TargetLevelName == string.Empty)
            {
                // Returning here also skips the ad check below.
                Application.LoadLevel("Menu");
                return;
            }
            StartLoading();
        }

        // Owning either chapter purchase skips ads entirely.
        if (Unibiller.GetPurchaseCount("com.cysanex.horror.chapter1") == 1 ||
            Unibiller.GetPurchaseCount("com.cysanex.horror.chapter2") == 1)
        {
            return;
        }

        if (!PlayerInformation.SharedInformation.FirstLaunch &&
            TemporaryInformation.TargetLevelName.ToLower().Contains("intro"))
        {
            AdColony.ShowVideoAd();
        }
    }

    public void StartLoading()
    {
        // StartCoroutine runs each body up to its first yield, so unload and async are both
        // assigned before Point first reads them.
        StartCoroutine("UnloadAssets");
        StartCoroutine("load");
        StartCoroutine("Point");
    }
    
    IEnumerator load()
    {
        Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
        async = Application.LoadLevelAsync(TemporaryInformation.TargetLevelName);
        // Holding activation keeps the new scene from replacing this one until ActivateScene runs
        // after the asset unload ends.
        async.allowSceneActivation = false;
        yield return async;
    }

    public void ActivateScene() {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        async.allowSceneActivation = true;
    }

    IEnumerator UnloadAssets() {
		System.GC.Collect();
		unload = Resources.UnloadUnusedAssets();
		while(!unload.isDone) {
			Debug.Log("Unload: " + unload.progress);
			yield return null;
		}
		Debug.Log("Activate scene");
		ActivateScene();
	}
    
    IEnumerator Point()
    {
        while ( !async.isDone || !unload.isDone )
        {
			Debug.Log("Load: " + async.progress);
            this._builder.Length = 0;
            this._builder.Insert(0, this.localString);
            // The dot count cycles 1, 2, 3, 4, 5, 0, so the text goes from "Loading." to
            // "Loading....." and then back to bare "Loading".
            this._points++;
            if (this._points > 5)
            {
                this._points = 0;
            }
            this._builder.Append('.', this._points);

            this.text.text = this._builder.ToString();
            this.text.Commit();
            yield return new WaitForSeconds(.5f);
        }
    }
}
