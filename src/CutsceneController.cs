/*
 * Runs camera-path cutscenes behind a black-sprite fade. Invoke or StartCutscene covers the view,
 * swaps the player camera for the cutscene camera, blocks player input and plays the path, then
 * uncovers it. CompleteCutscene reverses the swap under the same fade and finally fires the
 * trigger stored by Invoke. The static Running flag lets other code ask whether a cutscene is in
 * progress.
 */
using UnityEngine;
using System;

public class CutsceneController : MonoBehaviour, IUniversalAction, IGameAction<CameraPathAnimatorParameter>
{
    public GameObject PlayerCamera;
    public GameObject CutsceneCamera;

    public TapController PlayerController;

    public tk2dSprite BlackSprite;

    private bool _running;
    /// <summary>
    /// Reads the most recently awoken instance; false before any instance has run Awake.
    /// </summary>
    public static bool Running
    {
        get
        {
            if (_instance == null)
            {
                return false;
            }
            return _instance._running;
        }
    }

    private static CutsceneController _instance;
    private GameTrigger _onComplete;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Ignored while a cutscene is running. The camera swap, input block and path start happen only
    /// in the callback of the first fade, so they take place while the sprite covers the view.
    /// </summary>
    public void StartCutscene(CameraPathAnimator path)
    {
        if (_running)
        {
            return;
        }
        _running = true;

        BlackSprite.gameObject.SetActive(true);

        StartCoroutine(CoroutineHelper.InvokeWithStep((f) =>
        {
            BlackSprite.color = new Color(1, 1, 1, f);
        }, .5f, .95f, .7f, () =>
        {
            PlayerCamera.SetActive(false);
            CutsceneCamera.SetActive(true);
            PlayerController.Block(true);
            path.Play();
            StartCoroutine(CoroutineHelper.InvokeWithStep((f) =>
            {
                BlackSprite.color = new Color(1, 1, 1, f);
            }, .95f, 0f, .7f, () =>
            {
                BlackSprite.gameObject.SetActive(false);
            }));
        }));
    }

    /// <summary>
    /// _running is cleared at once rather than after the fades, so a new cutscene can be started
    /// while this one is still fading out; the stored trigger fires only after the final fade ends.
    /// </summary>
    public void CompleteCutscene()
    {
        _running = false;

        BlackSprite.gameObject.SetActive(true);

        StartCoroutine(CoroutineHelper.InvokeWithStep((f) =>
        {
            BlackSprite.color = new Color(1, 1, 1, f);
        }, .5f, .95f, .7f, () =>
        {
            PlayerCamera.SetActive(true);
            CutsceneCamera.SetActive(false);
            PlayerController.Block(false);
            StartCoroutine(CoroutineHelper.InvokeWithStep((f) =>
            {
                BlackSprite.color = new Color(1, 1, 1, f);
            }, .95f, 0f, .7f, () =>
            {
                BlackSprite.gameObject.SetActive(false);
                if (this._onComplete != null)
                {
                    this._onComplete.Invoke();
                }
            }));
        }));
    }

    public void Invoke(ITriggerParameter<CameraPathAnimatorParameter> parameter)
    {
        // This check comes before _onComplete is replaced, so a call during a running cutscene
        // cannot swap the trigger that the current cutscene will fire.
        if (_running)
        {
            Debug.Log("Cutscene already running");
            return;
        }
        this._onComplete = parameter.Parameter.OnCompleteTrigger;
        StartCutscene(parameter.Parameter.Value);
    }

    public Type ActionType
    {
        get { return typeof(CameraPathAnimatorParameter); }
    }
}
