/*
 * Draws a text label with IMGUI, styled from the GameSkin resource, at a position that an
 * IFloatingTextPositioner supplies on each OnGUI call. Show creates the host GameObject and sets
 * the style, positioner and content. The object destroys itself once the positioner returns false.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour
{
    private static readonly GUISkin skin = Resources.Load<GUISkin>("GameSkin");

    private GUIContent content;
    public string Text { get { return content.text; } set { content.text = value; } }
    public GUIStyle Style { get; set; }

    private IFloatingTextPositioner positioner;

    private void OnGUI()
    {
        Vector2 textPos = new Vector2();
        // The size is measured first so the positioner can centre the label by it.
        Vector2 size = Style.CalcSize(content);
        if(!positioner.GetPosition(ref textPos, content, size))
        {
            Destroy(gameObject);
            return;
        }

        GUI.Label(new Rect(textPos.x, textPos.y, size.x, size.y), content, Style);
    }

    public static FloatingText Show(string text, string style, IFloatingTextPositioner positioner)
    {
        GameObject go = new GameObject("Floating Text");
        FloatingText instance = go.AddComponent<FloatingText>();
        instance.Style = skin.GetStyle(style);
        instance.positioner = positioner;
        instance.content = new GUIContent(text);

        return instance;
    }
}
