using UnityEngine;

public class CenteredTextPositioner : IFloatingTextPositioner
{
    private readonly float _speed;

    private float _textPosition;

    /// <summary>
    /// Speed is fixed at construction; _textPosition starts at zero.
    /// </summary>
    public CenteredTextPositioner(float speed)
    {
        _speed = speed;
    }

    /// <summary>
    /// Centred on screen, rising from the middle to the top at speed runs per second; false once
    /// the run is over.
    /// </summary>
    public bool GetPosition(ref Vector2 position, GUIContent content, Vector2 size)
    {
        _textPosition += Time.deltaTime * _speed;
        if (_textPosition > 1)
            return false;

        position = new Vector2(Screen.width / 2f - size.x / 2f, Mathf.Lerp(Screen.height / 2f - size.y / 2f, 0, _textPosition));
        return true;
    }
}
