// Stand-in for TextMesh Pro: text holders that keep the text and colours set on them. Nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public static class ShaderUtilities
    {
        public static int ID_UnderlayColor = Shader.PropertyToID("_UnderlayColor");
    }

    public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        Material _sharedMaterial;
        public string text { get; set; } = "";
        public float alpha { get { return color.a; } set { var c = color; c.a = value; color = c; } }
        public Color32 faceColor { get; set; }
        public Color32 outlineColor { get; set; }
        public Material fontSharedMaterial { get { return _sharedMaterial ?? (_sharedMaterial = new Material((Shader)null)); } set { _sharedMaterial = value; } }
        public void SetText(string value) { text = value; }
    }

    public class TextMeshPro : TMP_Text { }
}
