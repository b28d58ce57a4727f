/*
 * Draws a texture in the immediate-mode GUI, rotated by angle degrees about its centre, which is
 * taken from the local x and y position.
 */
using UnityEngine;

public class RotatableGuiItem : MonoBehaviour
{ 
    public Texture2D texture;
    public Vector2 size = new Vector2(128, 128);
    public float angle = 0;

    private Vector2 pos = new Vector2(0, 0);
    private Rect rect;
    private Vector2 pivot;

    /// Use this for initialization
    void Start()
    {
        UpdateSettings();
    }

    void UpdateSettings()
    {
        pos = new Vector2(transform.localPosition.x, transform.localPosition.y);
        // For example, size 128 at position (200, 100) gives a rect at (136, 36) and a pivot at
        // (200, 100).
        rect = new Rect(pos.x - size.x * 0.5f, pos.y - size.y * 0.5f, size.x, size.y);
        pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
    }

    void OnGUI()
    {
        if (Application.isEditor)
            UpdateSettings();
        Matrix4x4 matrixBackup = GUI.matrix;
        GUIUtility.RotateAroundPivot(angle, pivot);
        GUI.DrawTexture(rect, texture);
        GUI.matrix = matrixBackup;
    }
}
