using UnityEngine;

/// <summary>
/// A text label drawn by the TextMesh on the same object.
/// </summary>
public class OLabel : MonoBehaviour
{
    public void UpdateLabel(string text)
    {
        GetComponent<TextMesh>().text = text;
    }
}
