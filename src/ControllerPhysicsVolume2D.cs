/*
 * Holds serializable 2D controller settings (jump rules, velocity cap, slope limit, gravity and
 * jump timing), plus a MonoBehaviour that exposes one such set in the Inspector.
 */
using UnityEngine;


[System.Serializable]
public class ControllerParameter2D
{
    public enum JumpBehavior
    {
        CanJumpOnGround,
        CanJumpAnywhere,
        CantJump
    }

    public JumpBehavior JumpRestrictions;

    public Vector2 MaxVelocity = new Vector2(float.MaxValue, float.MaxValue);

    [Range(0, 90)]
    public float slopeLimit = 45;

    public float gravity = -20;
    public float jumpFrequency = .5f;
    public float jumpMagnitude = 11;

}

public class ControllerPhysicsVolume2D : MonoBehaviour
{
    public ControllerParameter2D Parameters;
}
