using UnityEngine;

/// <summary>
/// Draws the mouse screen position in a small text box at the top-left on each GUI pass.
/// </summary>
public class ShowMouseScreenCoords : MonoBehaviour {

    void OnGUI()
    {
        GUI.TextArea(new Rect(5, 5, 200, 20), "Mouse Pos: " + Input.mousePosition.ToString());
    }
}
