/*
 * Drives the in-game pause panel and a shared, counted time pause. Start wires the Pause, Resume
 * and Exit buttons and launches a self-restarting coroutine that toggles the panel on each Escape
 * press. Show brings the panel into view, fills it with items, task text and a collected tally
 * from PlayerPrefs, then pauses. Hide moves the panel off-screen and resumes; TimeExtension needs
 * matching resumes for nested pauses.
 */
using UnityEngine;
using System.Collections;

public class GameplayPauseController : MonoBehaviour
{
    public tk2dUIUpDownButton Pause;
    public tk2dUIUpDownButton Resume;
    public tk2dUIUpDownButton Exit;

    public ItemsRenderer Renderer;
    public tk2dTextMesh Header;
    public tk2dTextMesh CollectableCount;
    public string[] CollectableItemsId;

    public bool Hidden = true;

    void Start()
    {
        Pause.uiItem.OnClick += () => Show();
        Resume.uiItem.OnClick += () => Hide(); 
        Exit.uiItem.OnClick += () =>
        {
            // Clears every pause level, not just this panel's, so the next scene runs at normal
            // speed; the Escape loop can be stopped by name because it was started by name.
            TimeExtension.ForceResume();
            StopCoroutine("CheckBackButton");
            LevelLoader.LoadLevel("Menu");
        };
        // With the counter at 0, this first Resume keeps it at 0 and sets timeScale to 1.
        Hide();
        StartCoroutine("CheckBackButton");
    }

    public void Show()
    {
        transform.localPosition = new Vector3(0, 0, 0);
        Resume.gameObject.SetActive(true);
        Exit.gameObject.SetActive(true);
        Pause.gameObject.SetActive(false);
        Hidden = false;
        Renderer.Render();
        Header.text = GlobalChanceController.CurrentTask;

        TimeExtension.Pause();
        var count = 0;
        var max = CollectableItemsId.Length;
        for (var i = 0; i < max; i++)
        {
            // An item counts only when its key holds exactly 1; e.g. ids a, b, c with a and c
            // stored as 1 show "2/3".
            if (PlayerPrefs.GetInt("CollectableItem_" + CollectableItemsId[i], 0) == 1)
                count++;
        }
        CollectableCount.text = count + "/" + max;
    }

    public void Hide()
    {
        transform.localPosition = new Vector3(1000, 1000, 1000);
        Resume.gameObject.SetActive(false);
        Exit.gameObject.SetActive(false);
        Pause.gameObject.SetActive(true);
        Hidden = true;
        TimeExtension.Resume();
    }

    IEnumerator CheckBackButton()
    {
        yield return null;
        yield return StartCoroutine(WaitForKeyDown(KeyCode.Escape));

        if (Hidden)
        {
            Show();
        }
        else
        {
            Hide();
        }
        // Restarts itself, and the one-frame wait at its top keeps the same Escape press from
        // being read twice.
        StartCoroutine("CheckBackButton");
    }

    IEnumerator WaitForKeyDown(KeyCode keyCode)
    {
        while (!Input.GetKeyDown(keyCode))
        {
            yield return null;
        }
    }

	void Update ()
	{
	}
}

public static class TimeExtension
{
    public static int PauseCount = 0;
    /// <summary>
    /// Each call adds a level; e.g. two Pause calls need two Resume calls before timeScale returns
    /// to 1.
    /// </summary>
    public static void Pause()
    {
        PauseCount++;
        if (PauseCount > 0)
        {
            Time.timeScale = 0;
            SoundManager.PauseEffects();
        }
    }

    public static void Resume()
    {
        if (PauseCount > 0)
            PauseCount--;
        if (PauseCount < 1)
        {
            Time.timeScale = 1;
            SoundManager.ResumeEffects();
        }
    }

    public static void ForceResume()
    {
        PauseCount = 0;
        Time.timeScale = 1;
        SoundManager.ResumeEffects();
    }

    public static bool Paused { get { return PauseCount > 0; } }
}
