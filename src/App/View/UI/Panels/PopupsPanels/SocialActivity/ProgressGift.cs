/*
 * Holds two inspector-set boundary values for other code to read, and displays how many social
 * points are still needed.
 */
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.SocialActivity
{
    public class ProgressGift : UIViewBase
    {
        #region Inspector Variables

        [SerializeField] private float _leftBoundary;
        [SerializeField] private float _rightBoundary;
        
        [SerializeField] private Text _needSocialPointsAmountText;
        
        #endregion

        private int _needSPAmount;


        #region Public properties

        public float LeftBoundary => _leftBoundary;
        public float RightBoundary => _rightBoundary;
        public int NeedSocialPointsAmount
        {
            get => _needSPAmount;
            set
            {
                // Negative values are stored and shown as 0, so -3 displays "0", and the getter
                // returns the clamped value.
                _needSPAmount = value < 0 ? 0 : value;
                _needSocialPointsAmountText.text = _needSPAmount.ToString();
            }
        }

        #endregion
        
        
    }
}
