using UnityEngine;

/// <summary>
/// The player's controller: taps click IClickable objects within reach, the joystick moves the
/// player along the way it faces, and a drag elsewhere turns the player and tilts the camera.
/// </summary>
public class TapController : MonoBehaviour
{
    private const float MaxPitch = 80f;

    public tk2dUIItem AvoidButton;
    public Joystick MoveJoystick;

    /// <summary>
    /// The camera child that tilts up and down; the main camera's when left unset.
    /// </summary>
    public Transform CameraTransform;

    /// <summary>
    /// Degrees per pixel dragged, before PlayerInformation's LookSens.
    /// </summary>
    public float RotationSpeed = 0.2f;

    /// <summary>
    /// Units per second at full joystick.
    /// </summary>
    public float Speed = 2f;

    public float ClickDistance = 3f;

    /// <summary>
    /// Distance of the AvoidButton from the middle, to the right or left, while it is shown.
    /// </summary>
    public float AvoidButtonOffset = 2f;

    /// <summary>
    /// Velocity of the last frame in units per second; read by StepSoundController.
    /// </summary>
    public Vector3 _moveDirection;

    private bool _blocked;
    private float _runTime;

    private void Start()
    {
        if (CameraTransform == null && Camera.main != null)
        {
            CameraTransform = Camera.main.transform;
        }
    }

    private void Update()
    {
        var running = _runTime > 0;
        _runTime -= Time.deltaTime;

        if (_blocked)
        {
            _moveDirection = Vector3.zero;
            return;
        }

        foreach (var touch in Input.touches)
        {
            // No touch clicks or turns while paused, nor the joystick's own touch from its press on.
            if (TimeExtension.Paused || MoveJoystick.IsPressed && touch.fingerId == MoveJoystick.uiItem.Touch.fingerId)
            {
                continue;
            }

            if (touch.phase == TouchPhase.Began)
            {
                Click(touch.position);
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                Turn(touch.deltaPosition);
            }
        }

        // While running the player goes forward at double speed.
        var input = running ? new Vector2(0f, 2f) : MoveJoystick.GetPosition();
        _moveDirection = (transform.forward * input.y + transform.right * input.x) * Speed;
        transform.position += _moveDirection * Time.deltaTime;
    }

    private void Click(Vector2 screenPosition)
    {
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPosition), out hit, ClickDistance))
        {
            foreach (var component in hit.collider.gameObject.GetComponents(typeof(IClickable)))
            {
                ((IClickable)component).Click();
            }
        }
    }

    private void Turn(Vector2 delta)
    {
        var scale = RotationSpeed * PlayerInformation.SharedInformation.LookSens;

        var yaw = transform.eulerAngles;
        yaw.y += delta.x * scale;
        transform.eulerAngles = yaw;

        // Dragging up looks up (a smaller pitch) unless the look is inverted.
        var pitch = CameraTransform.localEulerAngles.x;
        if (pitch > 180f)
        {
            pitch -= 360f;
        }
        pitch += (PlayerInformation.SharedInformation.InvertLook ? 1f : -1f) * delta.y * scale;
        pitch = Mathf.Clamp(pitch, -MaxPitch, MaxPitch);
        CameraTransform.localEulerAngles = new Vector3(pitch, 0f, 0f);
    }

    /// <summary>
    /// While blocked the player neither moves, turns nor clicks.
    /// </summary>
    public void Block(bool block)
    {
        _blocked = block;
        if (block)
        {
            _moveDirection = Vector3.zero;
        }
    }

    /// <summary>
    /// With avoid, hides the joystick and shows the AvoidButton on the right or left; without,
    /// shows the joystick and hides the AvoidButton.
    /// </summary>
    public void JoystickState(bool avoid, bool right)
    {
        MoveJoystick.gameObject.SetActive(!avoid);
        AvoidButton.gameObject.SetActive(avoid);

        if (avoid)
        {
            var position = AvoidButton.transform.localPosition;
            position.x = right ? AvoidButtonOffset : -AvoidButtonOffset;
            AvoidButton.transform.localPosition = position;
        }
    }

    /// <summary>
    /// Runs the player forward at double speed for the given seconds.
    /// </summary>
    public void Run(float time)
    {
        _runTime = time;
    }
}
