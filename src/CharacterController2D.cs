using UnityEngine;

/// <summary>
/// Moves a box-shaped character by its velocity and gravity, stopping on the non-trigger boxes
/// around it while HandleCollisions is on. Inside a ControllerPhysicsVolume2D that volume's
/// Parameters rule instead of the character's own.
/// </summary>
public class CharacterController2D : MonoBehaviour
{
    // Keeps the box a hair inside the faces it slides along, so a floor does not stop a run.
    private const float SkinWidth = .02f;

    public ControllerParameter2D DefaultParameters = new ControllerParameter2D();

    public ControllerState2D State { get; private set; }
    public Vector2 Velocity { get { return _velocity; } }
    public bool HandleCollisions { get; set; }

    public ControllerParameter2D Parameters { get { return _overrideParameters ?? DefaultParameters; } }

    public bool CanJump
    {
        get
        {
            if (Parameters.JumpRestrictions == ControllerParameter2D.JumpBehavior.CantJump || _jumpIn > 0)
                return false;

            return Parameters.JumpRestrictions == ControllerParameter2D.JumpBehavior.CanJumpAnywhere || State.IsGrounded;
        }
    }

    private Vector2 _velocity;
    private BoxCollider2D _boxCollider;
    private ControllerParameter2D _overrideParameters;
    // Seconds left before the next jump is allowed.
    private float _jumpIn;

    void Awake()
    {
        HandleCollisions = true;
        State = new ControllerState2D();
        _boxCollider = GetComponent<BoxCollider2D>();
    }

    public void AddForce(Vector2 force)
    {
        _velocity += force;
    }

    public void SetHorizontalForce(float x)
    {
        _velocity.x = x;
    }

    public void Jump()
    {
        _velocity.y = Parameters.jumpMagnitude;
        _jumpIn = Parameters.jumpFrequency;
    }

    void LateUpdate()
    {
        // A frozen frame (timeScale 0) moves nothing and leaves the state as it was.
        if (Time.deltaTime == 0)
            return;

        _jumpIn -= Time.deltaTime;
        _velocity.y += Parameters.gravity * Time.deltaTime;
        _velocity.x = Mathf.Clamp(_velocity.x, -Parameters.MaxVelocity.x, Parameters.MaxVelocity.x);
        _velocity.y = Mathf.Clamp(_velocity.y, -Parameters.MaxVelocity.y, Parameters.MaxVelocity.y);
        Move(_velocity * Time.deltaTime);
    }

    private void Move(Vector2 deltaMovement)
    {
        State.IsGrounded = false;

        float x = Clip(deltaMovement.x, true);
        if (x != deltaMovement.x)
            _velocity.x = 0;
        transform.Translate(new Vector2(x, 0));

        float y = Clip(deltaMovement.y, false);
        if (y != deltaMovement.y)
        {
            State.IsGrounded = deltaMovement.y < 0;
            _velocity.y = 0;
        }
        transform.Translate(new Vector2(0, y));
    }

    /// <summary>
    /// Shortens a move along one axis so that the box stops against the first solid box in its way.
    /// </summary>
    private float Clip(float distance, bool horizontal)
    {
        if (!HandleCollisions || distance == 0)
            return distance;

        Bounds box = _boxCollider.bounds;
        Vector2 centre = horizontal ? new Vector2(box.center.x + distance, box.center.y) : new Vector2(box.center.x, box.center.y + distance);
        Vector2 size = horizontal ? new Vector2(box.size.x, box.size.y - 2 * SkinWidth) : new Vector2(box.size.x - 2 * SkinWidth, box.size.y);
        foreach (Collider2D other in Physics2D.OverlapBoxAll(centre, size, 0))
        {
            if (other.isTrigger || other.transform.root == transform.root)
                continue;

            Bounds solid = other.bounds;
            if (horizontal)
                distance = distance > 0 ? Mathf.Min(distance, solid.min.x - box.max.x) : Mathf.Max(distance, solid.max.x - box.min.x);
            else
                distance = distance > 0 ? Mathf.Min(distance, solid.min.y - box.max.y) : Mathf.Max(distance, solid.max.y - box.min.y);
        }
        return distance;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        ControllerPhysicsVolume2D volume = other.gameObject.GetComponent<ControllerPhysicsVolume2D>();
        if (volume != null)
            _overrideParameters = volume.Parameters;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        ControllerPhysicsVolume2D volume = other.gameObject.GetComponent<ControllerPhysicsVolume2D>();
        if (volume != null && volume.Parameters == _overrideParameters)
            _overrideParameters = null;
    }
}
