/// <summary>
/// What the CharacterController2D found on its last move.
/// </summary>
public class ControllerState2D
{
    public bool IsGrounded { get; set; }
}
