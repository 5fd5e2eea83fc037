/*
 * Floating text effect built on a child TextMeshPro component. The component is found in
 * Initialize and dropped in Release, so SetText and the colour setters only work between those two
 * calls.
 */
using TMPro;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.Text
{
    public class PowerText : Base.EffectActor
    {
        #region Power Text Fields

        protected TextMeshPro _textMesh;

        #endregion //================================================================= Power Text Fields


        #region Power Text Public Functions

        public void SetText(string text)
        {
            _textMesh.SetText(text);
        }

        public override void SetColor(Color color)
        {
            // The text colour is set here and the colour is also passed on to the base handling.
            _textMesh.color = color;
            base.SetColor(color);
        }

        public void SetFaceColor(Color faceColor)
        {
            _textMesh.faceColor = faceColor;
        }

        public void SetOutlineColor(Color outlineColor)
        {
            _textMesh.outlineColor = outlineColor;
        }

        public void SetUnderlayColor(Color underlayColor)
        {
            // This writes to fontSharedMaterial, so every text using this font material gets the
            // same underlay colour.
            _textMesh.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, underlayColor);
        }

        #endregion //=========================================================== Power Text Public Functions

        #region Initialization

        protected override void Initialize()
        {
            base.Initialize();
            // Passing true also finds a TextMeshPro on an inactive child.
            _textMesh = GetComponentInChildren<TextMeshPro>(true);
        }

        protected override void Release()
        {
            _textMesh = null;
            base.Release();
        }

        #endregion //========================================================================== Initialization
    }
}
