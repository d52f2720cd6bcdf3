/*
 * Drives a scarecrow that spots the camera inside a narrow cone and hurts the player while it sees
 * it. FixedUpdate checks sight each physics step and deals damage. Update turns the scarecrow
 * toward the target while it is alerted, and otherwise plays a turning animation every 30 seconds.
 * Entering a trigger with a matching layer alerts it without dealing damage.
 */
using UnityEngine;

public class ScarecowController : MonoBehaviour {

    public Transform Head;
    private Transform _target;
    public LayerMask VisibleMask;
    public LayerMask TriggerMask;
    public bool PlayerVisible;
    private float _visibleTime;
    private Animator _animator;

    public PlayerHealthController PlayerHealth;
    public float Damage = 10f;

    public AudioClip Idle;
    public AudioClip SeePlayer;
    private MasterAudioSource _audioSource;


    public float Distance = 7f;

    // Use this for initialization
    void Start () {
        _target = Camera.main.transform;
        PlayerVisible = false;
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<MasterAudioSource>();
        if(Idle != null)
            _audioSource.Play(Idle);
	}

    public bool Rotating = true;

    void FixedUpdate()
    {
        if (CheckVisible())
        {
            
            if(SeePlayer != null)
                _audioSource.Play(SeePlayer);
            PlayerVisible = true;
            _visibleTime = Time.timeSinceLevelLoad;
            // Scaling by fixedDeltaTime makes Damage a rate per second: with 10, one second of
            // being seen costs 10 health.
            PlayerHealth.Damage(Damage * Time.fixedDeltaTime);
        }
    }

    private float _rotationCooldown = 30f;

    // Update is called once per frame
    void Update () {
        if (PlayerVisible && Rotating)
        {
            // The alert ends 5 seconds after the last sighting or trigger, but the head keeps
            // turning for this last frame.
            if (Time.timeSinceLevelLoad - _visibleTime > 5)
            {
                if (Idle != null)
                    _audioSource.Play(Idle);
                PlayerVisible = false;
            }
            var v = _target.position;
            v.y = transform.position.y;
            // The look direction points from the target to the scarecrow on its own height plane,
            // then is turned 90 degrees about Y.
            Quaternion rotation = Quaternion.LookRotation(transform.position - v);
            rotation *= Quaternion.Euler(0,90,0);
            // A factor of deltaTime*10 closes about a sixth of the gap per frame at 60 fps.
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 10);
        }
        else
        {
            // The countdown runs even when Rotating is false, but RotateLeft fires only while it
            // is true.
            _rotationCooldown -= Time.deltaTime;
            if (_rotationCooldown <= 0f && Rotating)
            {
                _animator.SetTrigger("RotateLeft");
                _rotationCooldown = 30f;
            }
        }
    }

    public bool CheckVisible()
    {
        // A squared distance of 600 is about 24.5 units. The ray below is also limited to Distance
        // (7 by default), so the smaller of the two sets the range.
        if ((_target.position - Head.position).sqrMagnitude > 600)
            return false;
        float angle = Vector3.Angle(Head.forward, _target.position - Head.position);
        // The target must lie within 30 degrees of the head's forward axis.
        if (angle < 30)
        {
            var ray = new Ray(Head.position, _target.position - Head.position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Distance, VisibleMask.value))
            {
                // The first collider hit on VisibleMask must be tagged Player; anything in between
                // blocks sight.
                if (hit.collider.gameObject.tag == "Player")
                {
                    Debug.DrawLine(ray.origin, hit.point, Color.green);
                    return true;
                }
                else
                    Debug.DrawLine(ray.origin, hit.point, Color.red);
            }
        }
        return false;
    }

    void OnTriggerEnter(Collider other)
    {
        // Turns the layer index into its bit, for example layer 8 into 256, to test it against
        // TriggerMask.
        int layerMask = 1 << other.gameObject.layer;
        if ((TriggerMask.value & layerMask)!=0)
        {
            if (SeePlayer != null)
                _audioSource.Play(SeePlayer);
            PlayerVisible = true;
            _visibleTime = Time.timeSinceLevelLoad;
        }
    }
}
