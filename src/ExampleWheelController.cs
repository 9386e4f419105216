/*
 * Spins a Rigidbody wheel with torque from the up and down arrow keys. Each frame it feeds the
 * wheel's spin rate, scaled and clamped, to a material's _MotionAmount property.
 */
using UnityEngine;

/// <summary>
/// This is a simple example of a wheel controller to showcase motion vectors integration.
/// </summary>
public class ExampleWheelController : MonoBehaviour
{
    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration;
    public Renderer motionVectorRenderer;

    private Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises Unity's default angular speed cap so the wheel can spin much faster.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // Dividing by 100 maps the raised cap to 1, and the clamp then limits the value. For
        // example, an x spin of -30 rad/s gives 0.3, which is clamped to 0.25.
        float motionAmount = -m_Rigidbody.angularVelocity.x/100f;
        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
        }
    }
}
