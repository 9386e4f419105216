/*
 * Contract for placing floating GUI text by adjusting the passed position by reference.
 */
using UnityEngine;

public interface IFloatingTextPositioner {

	bool GetPosition(ref Vector2 position, GUIContent content, Vector2 size);

}
