/*
 * Drives a crow that plays idle sounds at random intervals until it is triggered, then flies off
 * in a straight line and deactivates itself. Start works out the flight direction and starts the
 * idle loop. Invoke starts Fly, which sets _startFly after half a second, ending the idle loop and
 * letting Update move the crow.
 */
using System;
using System.Collections;
using UnityEngine;

public class CrowController : MonoBehaviour, IUniversalAction, IGameAction<EmptyParameter> {
    public float Angle = 30;
    public float Speed = 1;
    public AudioClip IdleSound;
    public AudioClip FlySound;

    private Vector3 _direction;
    private bool _startFly = false;
    private Animator _animator;
    private float _enableTimer;
    private MasterAudioSource _audio;

    private void Start () {
        _audio = GetComponent<MasterAudioSource>();
        _animator = GetComponent<Animator>();
        // Rotating forward by -Angle degrees about the local right axis gives a heading Angle
        // degrees off forward.
        var rot = Quaternion.AngleAxis(-Angle, transform.right);
        _direction = rot*transform.forward;
        StartCoroutine(Sound());
    }

    public IEnumerator Sound() {
        while (!_startFly) {
            // The int overload of Random.Range excludes its maximum, so each wait is 4 to 9 whole
            // seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(4, 10));
            _audio.Play(IdleSound);
        }
    }

    public IEnumerator Fly() {
        _animator.SetTrigger("Fly");
        _audio.Play(FlySound);
        yield return new WaitForSeconds(0.5f);
        _audio.Source.loop = true;
        _startFly = true;
        // Update counts this down and hides the crow after 5 seconds of flight.
        _enableTimer = 5f;
    }

    private void Update () {
        if (!_startFly)
            return;
        gameObject.transform.position += _direction * Time.deltaTime * Speed;
        _enableTimer -= Time.deltaTime;
        if (_enableTimer <= 0) {
            gameObject.SetActive(false);
        }
    }

    #region IUniversalAction Impelementation
    public void Invoke(ITriggerParameter<EmptyParameter> parameter)
    {
        StartCoroutine(Fly());
    }

    public Type ActionType
    {
        get { return typeof(EmptyParameter); }
    }
    #endregion
}
