/*
 * Displays one reward resource as an icon and a "+amount" label, and keeps its resource ID so a
 * list panel can look the item up again. Setup applies all three at once; each setter updates a
 * single part later.
 */
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.Reward
{
    public class ResourceItem : UIViewBase
{
        #region Inspector variables

        [SerializeField] private Image _resourceIconImage;
        [SerializeField] private Text _resourceAmountText;

        #endregion


        #region Private variables

        private string _resourceItemID;

        #endregion


        #region Public properties

        public string ProductItemID => _resourceItemID;    
        #endregion


        #region Public methods

        #region Setup
        
        public void Setup(string resourceID, Sprite iconSprite, int amount)
        {
           SetID(resourceID);
            SetIcon(iconSprite);
            SetResourceAmount(amount);
        }
        

        #endregion
        

        #region Set methods

        public void SetID(string resourceID)
        {
            _resourceItemID = resourceID;
        }

        public void SetIcon(Sprite iconSprite)
        {
            _resourceIconImage.sprite = iconSprite;
            // Sizes the image to the sprite's own pixel dimensions, so the layout follows each
            // icon.
            _resourceIconImage.SetNativeSize();
        }

        public void SetResourceAmount(int amount)
        {
            // Amounts of zero or less hide the label. The text is still written, clamped to zero,
            // so 25 shows "+25" and -4 leaves a hidden "+0".
            _resourceAmountText.gameObject.SetActive(amount > 0);
            _resourceAmountText.text = "+" + (amount < 0 ? 0 : amount);
        }

        #endregion

        #endregion
    }
}
