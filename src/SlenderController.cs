/*
 * Runs an enemy encounter: once spawned, the figure yaws to face the camera each frame while a
 * coroutine watches whether the player sees it. A sighting damages the player over time and starts
 * a wrench coroutine that blocks control and drags player yaw and camera pitch toward the figure;
 * enough taps on the avoid button buy a timed turn away. Looking away ends the wrench, which then
 * swings the player away, sets a five-second sighting cooldown and makes the player run. Hide
 * moves the figure away and ends the loops.
 */
using System;
using System.Collections;
using UnityEngine;

public class SlenderController : MonoBehaviour, IUniversalAction, IGameAction<SpawnSlenderParameter>
{
    private Transform _cachedTransform;
    public Transform VisibleTarget;
    private Camera _mainCamera;
    private Transform _cameraTransform;
    private Transform _playerTransform;
    public TapController Player;
    public Renderer MainMesh;
    private bool _needVisibilityCheck;
    public bool Visible;
    public LayerMask VisibleMask;
    private Animator _animator;
    /// <summary>
    /// True while a wrench runs; LookRotation loops on it and clearing it ends the grip.
    /// </summary>
    private bool _startBlock;
    public PlayerHealthController PlayerHealth;

    /// <summary>
    /// With the default 4, the fifth tap opens a turn-away window and resets the counter.
    /// </summary>
    public int TapCount = 4;
    public float TapTime = 0.17f;
    public float TapForce = 0.7f;
    public float MaxCurveDistance = 5f;
    public float MinCurveDistance = 1;
    /// <summary>
    /// Maps 0..1 of player-to-target distance, between MinCurveDistance and MaxCurveDistance, to
    /// seconds of turn-away time.
    /// </summary>
    public AnimationCurve TapTimeCurve;
    public tk2dSprite BlackSprite;
    public Quaternion _startCameraRotation;
    public Quaternion _startPlayerRotation;
    /// <summary>
    /// Seconds before CheckVisible may report a sighting again; set to 5 after a wrench and counted
    /// down in Update while spawned.
    /// </summary>
    private float _coolDown;

    private void Start()
    {
        _cachedTransform = transform;
        _mainCamera = Camera.main;
        _animator = GetComponent<Animator>();
        _cameraTransform = _mainCamera.transform;
        _playerTransform = Player.transform;
        Player.AvoidButton.OnDown += AvoidButton_OnDown;
    }

    private float _pressTime;
    private float _force;

    private void AvoidButton_OnDown()
    {
        if (_startBlock)
        {
            _counter++;
            if (_counter > TapCount)
            {
                _counter = 0;
                // Distance is clamped into the curve's 0..1 input; e.g. Min 1, Max 5 and distance
                // 3 give (3-1)/(5-1) = 0.5, while 0.4 gives 0 and 7 gives 1.
                var dir = VisibleTarget.position - _playerTransform.position;
                var distance = dir.magnitude;
                if (distance < MinCurveDistance)
                {
                    _pressTime = TapTimeCurve.Evaluate(0);
                }
                else if (distance > MaxCurveDistance)
                {
                    _pressTime = TapTimeCurve.Evaluate(1);
                }
                else
                {
                    _pressTime = TapTimeCurve.Evaluate((distance - MinCurveDistance) / (MaxCurveDistance - MinCurveDistance));
                }
                // Sets how fast LookRotation moves the real player and camera toward their
                // targets; 0.7 by default against the 10 the wrench starts with.
                _force = TapForce;
            }
        }
    }

    private void Update()
    {
        if(!_spawned)
            return;

        var lookPos = _cameraTransform.position - _cachedTransform.position;
        // Flattening the vector keeps the figure upright, turning it only around the vertical
        // axis.
        lookPos.y = 0;
        var tr = Quaternion.LookRotation(lookPos);
        _cachedTransform.rotation = tr;
        _coolDown -= Time.deltaTime;
    }

    public IEnumerator CheckVisibility(bool force)
    {

        Debug.Log("Start CheckVisibility");
        // ForceLook lowers the first hide-check value from 60 to 10.
        StartHideCheck(force ? 10 : 60);
        while (_needVisibilityCheck)
        {
            var visible = CheckVisible();
            if (visible)
            {
                // A real sighting clears force, so later frames need the frustum test, not the
                // bare raycast.
                force = false;
                // 10 health per second, scaled by frame time.
                PlayerHealth.Damage(10 * Time.deltaTime);
            }
            else if(!force)
            {
                // Losing sight ends the wrench; while force holds, the grip stays even when the
                // figure is off-screen.
                _startBlock = false;
            }

            // With force, an unobstructed line within 15 units is enough even outside the camera
            // view.
            if (visible || (force && CheckRaycast()))
            {
                if (!Visible && !_startBlock)
                {
                    // Range(0, 2) on ints returns 0 or 1, a coin flip for which side the escape
                    // turn skews to.
                    var right = Convert.ToBoolean(UnityEngine.Random.Range(0, 2));
                    Visible = true;
                    _startBlock = true;
                    _startCameraRotation = _cameraTransform.rotation;
                    _startPlayerRotation = _playerTransform.rotation;
                    StartCoroutine(LookRotation(right));
                    Player.JoystickState(true, right);
                }
                Visible = true;
                yield return new WaitForEndOfFrame();
            }
            else
            {
                Visible = false;
            }
            yield return null;
        }
        Debug.Log("Stop CheckVisibility");
    }

    private void StartHideCheck(int cooldown)
    {
        // Hands CoroutineHelper Hide, the given cooldown, a condition true while the mesh is in
        // the camera frustum or checking has stopped, and a fallback that re-arms the check with
        // 5.
        StartCoroutine(CoroutineHelper.PauseDo(Hide, cooldown, () => IsVisibleFrom(MainMesh, _mainCamera) || !_needVisibilityCheck, () => StartHideCheck(5)));
    }

    private bool CheckVisible()
    {
        // A sighting needs bounds in the camera frustum, an expired cooldown, and a ray from the
        // camera whose first hit within 15 units on VisibleMask is this object's own collider.
        if (IsVisibleFrom(MainMesh,_mainCamera) && _coolDown <= 0 )
        {
            var dir = VisibleTarget.position - _cameraTransform.position;
            var ray = new Ray(_cameraTransform.position, dir);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 15f, VisibleMask.value))
            {
                Debug.DrawLine(ray.origin, hit.point, Color.red);
                if (hit.collider == GetComponent<Collider>())
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Line-of-sight half of CheckVisible alone, with no frustum or cooldown gate.
    /// </summary>
    private bool CheckRaycast()
    {
        var dir = VisibleTarget.position - _cameraTransform.position;
        var ray = new Ray(_cameraTransform.position, dir);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 15f, VisibleMask.value))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.red);
            if (hit.collider == GetComponent<Collider>())
            {
                return true;
            }
        }
        return false;
    }

    private bool _started;

    private IEnumerator LookRotation(bool right)
    {
        // Guards against two wrenches at once; cleared when the grip loop exits.
        if (_started)
            yield break;
        _started = true;
        yield return null;

        Debug.Log("Start "+Time.timeSinceLevelLoad);

        var proDir = VisibleTarget.position - _playerTransform.position;
        var completePlayer = Quaternion.LookRotation(proDir);
        var proRotation = completePlayer.eulerAngles;
        // Yaw points away from the figure with a 10 degree skew: facing it at 30, right gives
        // 30-190 = -160 (200), left gives 30-170 = -140 (220).
        proRotation.y -= 180 + (right ? 10 : -10);
        proRotation.x = 0;
        proRotation.z = 0;
        completePlayer = Quaternion.Euler(proRotation);


        var proDirc = VisibleTarget.position - _cameraTransform.position;
        var completeCamera = Quaternion.LookRotation(proDirc);
        proRotation = completeCamera.eulerAngles;
        proRotation.y = 0;
        proRotation.z = 0;
        completeCamera = Quaternion.Euler(proRotation);

        var currentPlayerRotation = _playerTransform.rotation;
        var currentCameraRotation = _cameraTransform.localRotation;
        // Starts with a fast chase rate and no turn-away time, so the pull toward the figure wins
        // until taps buy time.
        _force = 10;
        _pressTime = 0; 
        Player.Block(true);

        while (_startBlock)
        {
            // During turn-away time the targets ease toward the away-facing rotations at rate 3;
            // when it runs out the chase rate drops to 4.
            if (_pressTime > 0)
            {
                currentPlayerRotation = Quaternion.Lerp(currentPlayerRotation, completePlayer, Time.deltaTime*3);
                currentPlayerRotation = Quaternion.Euler(new Vector3(0,currentPlayerRotation.eulerAngles.y,0));
                currentCameraRotation = Quaternion.Lerp(currentCameraRotation, completeCamera, Time.deltaTime*3);
                currentCameraRotation = Quaternion.Euler(new Vector3(currentCameraRotation.eulerAngles.x,0,0));
                _pressTime -= Time.deltaTime;
                if (_pressTime <= 0)
                {
                    _force = 4;
                }
            }
            else
            {
                // Otherwise the targets ease toward facing the figure at rate 2, the pull the
                // player must tap against.
                var dir = VisibleTarget.position - _playerTransform.position;
                var rot = Quaternion.LookRotation(dir);
                var rotation = rot.eulerAngles;
                rotation.x = 0;
                rotation.z = 0;
                rot = Quaternion.Euler(rotation);
                currentPlayerRotation = Quaternion.Lerp(currentPlayerRotation, rot, 2*Time.deltaTime);
                currentPlayerRotation = Quaternion.Euler(new Vector3(0, currentPlayerRotation.eulerAngles.y, 0));

                var dirc = VisibleTarget.position - _cameraTransform.position;
                var rotc = Quaternion.LookRotation(dirc, _cachedTransform.up);
                rotation = rotc.eulerAngles;
                rotation.y = 0;
                rotation.z = 0;
                rotc = Quaternion.Euler(rotation);
                currentCameraRotation = Quaternion.Lerp(currentCameraRotation, rotc, 2 * Time.deltaTime);
                currentCameraRotation = Quaternion.Euler(new Vector3(currentCameraRotation.eulerAngles.x, 0, 0));
            }

            yield return null;
            // After the frame, the real rotations chase the targets by _force times deltaTime,
            // stripped to yaw for the player and pitch for the camera.
            _playerTransform.rotation = Quaternion.Lerp(_playerTransform.rotation, currentPlayerRotation, _force*Time.deltaTime);
            _playerTransform.rotation = Quaternion.Euler(new Vector3(0, _playerTransform.rotation.eulerAngles.y, 0));
            _cameraTransform.localRotation = Quaternion.Lerp(_cameraTransform.localRotation, currentCameraRotation, _force * Time.deltaTime);
            _cameraTransform.localRotation = Quaternion.Euler(new Vector3(_cameraTransform.localRotation.eulerAngles.x, 0, 0));
        }
        _started = false;

        yield return null;
        _pressTime = 0;
        var backTime = 2f;
        // Blocks new sightings for 5 seconds so the figure cannot re-grab at once while the player
        // turns.
        _coolDown = 5;
        while (backTime > 0)
        {
            // Blend factor 1 - backTime/2 grows from 0 to 1 over the 2 seconds; e.g. at backTime 1
            // it is 0.5.
            _playerTransform.rotation = Quaternion.Lerp(_playerTransform.rotation, completePlayer, 1f - backTime/2);
            _playerTransform.rotation = Quaternion.Euler(new Vector3(0, _playerTransform.rotation.eulerAngles.y, 0));
            _cameraTransform.localRotation = Quaternion.Lerp(_cameraTransform.localRotation, completeCamera, 1f - backTime / 2);
            _cameraTransform.localRotation = Quaternion.Euler(new Vector3(_cameraTransform.localRotation.eulerAngles.x, 0, 0));
            backTime -= Time.deltaTime;
            // Within 10 degrees of the away yaw, control and joystick are handed back early.
            if (Quaternion.Angle(_playerTransform.rotation, completePlayer) < 10)
            {
                Player.Block(false);
                Player.JoystickState(false, false);
                break;
            }
            yield return null;
        }
        Player.Run(1.5f);
        Player.Block(false);

        yield return null;
    }

    public void Invoke(ITriggerParameter<SpawnSlenderParameter> parameter)
    {
        Spawn(parameter.Parameter.Position.position, parameter.Parameter.ForceLook);
    }

    public void Spawn(Vector3 position, bool force)
    {
        if (Visible || _spawned)
            return;
        // Set before the coroutine starts so a second call in the same frame is refused.
        _spawned = true;
        StartCoroutine(CoroutinedSpawn(position, force));
    }

    IEnumerator CoroutinedSpawn(Vector3 position, bool force)
    {
        _cachedTransform.position = position;
        // Waits one frame after moving before testing whether the player can already see the spawn
        // point.
        yield return null;
        // Spawning in plain view flashes BlackSprite: its alpha is driven through InvokeWithStep
        // with 0.5 to 0.95, then 0.95 to 0, and the last callback deactivates it.
        if (IsVisibleFrom(MainMesh, _mainCamera) && CheckRaycast())
        {
            BlackSprite.gameObject.SetActive(true);
            StartCoroutine(
                CoroutineHelper.InvokeWithStep(
                    f =>
                    {
                        BlackSprite.color = new Color(1, 1, 1, f);
                    }, 0.5f, 0.95f, 0.3f, () =>
                    {
                        StartCoroutine(
                             CoroutineHelper.InvokeWithStep(
                                 f =>
                                 {
                                     BlackSprite.color = new Color(1, 1, 1, f);

                                 }, 0.95f, 0f, 0.3f, () =>
                                 {
                                     BlackSprite.gameObject.SetActive(false);
                                 }));
                    }));
        }
        _needVisibilityCheck = true;
        StartCoroutine(CheckVisibility(force));
        _animator.SetTrigger("Spawn");
    }

    public void Hide()
    {
        // Moved far away rather than disabled, so the coroutines on this object keep running; a
        // wrench still running ends and hands control back.
        _cachedTransform.position = new Vector3(-1000, -1000, -1000);
        // Ends CheckVisibility's loop and satisfies the hide check's condition.
        _needVisibilityCheck = false;
        _startBlock = false;
        Visible = false;
        // Lets Spawn run again and stops Update's facing and cooldown countdown.
        _spawned = false;
    }

    public Type ActionType
    {
        get { return typeof(SpawnSlenderParameter); }
    }

    bool _spawned = false;

    private int _counter;
    /// <summary>
    /// Cheap view test: false beyond 100 units from the player, else true when the renderer's
    /// bounding box touches the camera frustum, even behind walls, which is why sightings add a
    /// raycast.
    /// </summary>
    public bool IsVisibleFrom(Renderer renderer, Camera camera)
    {
        var delta = _cachedTransform.position - _playerTransform.position;
        var instantiatedPlanes = GeometryUtility.CalculateFrustumPlanes(camera);
        if (delta.magnitude >100)
        {
            return false;
        }
        return GeometryUtility.TestPlanesAABB(instantiatedPlanes, renderer.bounds);
    }
}

/// <summary>
/// Trigger-set spawn settings: ForceLook lets a bare line of sight start the wrench, Position is
/// the spawn transform, and Parameter returns the object itself.
/// </summary>
public class SpawnSlenderParameter : BaseObject<SpawnSlenderParameter>
{
    [SerializeField]
    public bool ForceLook;
    [SerializeField]
    public Transform Position;


    public override SpawnSlenderParameter Parameter
    {
        get { return this; }
    }
}
