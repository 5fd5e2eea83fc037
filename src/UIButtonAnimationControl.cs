using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives the image its own material copy at start, then each OnGUI call writes the stored base
/// color times highlight into "_Color". This lets animating highlight brighten or darken this
/// button alone.
/// </summary>
public class UIButtonAnimationControl : MonoBehaviour
{
    public Image _image;
    public Color _color;
    public float highlight;

    private void Start()
    {
        _image.material = Material.Instantiate(_image.material);
        _color = _image.material.color;

        // 1 reproduces the original color; multiplying a Color also scales its alpha.
        highlight = 1f;
    }

    private void OnGUI()
    {
        _image.material.SetColor("_Color", _color * highlight);
    }
}
