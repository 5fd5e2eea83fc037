/*
 * Tutorial text panel with a Next button. It sets the message, shows or hides the button, exposes
 * the button's RectTransform, and raises NextButtonClicked when OnNextButtonClicked is called.
 */
namespace Modules.App.View.UI.Panels.PopupsPanels.Tutorial
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using Modules.App.View.UI.Base;

    public class ContentPanel : UIPanelView
    {
        [SerializeField] private Text          _messageText;
        [SerializeField] private RectTransform _nextButtonRectTransform;
        
        public event Action NextButtonClicked;
        
        /// <summary>
        /// The same RectTransform is used for visibility in SetNextButtonActive, so hiding the
        /// button hides this rect's GameObject.
        /// </summary>
        public RectTransform NextButtonRectTransform => _nextButtonRectTransform;
        
        public void SetMessage(string message)
        {
            _messageText.text = message;
        }

        public void SetNextButtonActive(bool isActive)
        {
            _nextButtonRectTransform.gameObject.SetActive(isActive);
        }
        
        /// <summary>
        /// This method is public, takes no parameters and returns nothing, so it can serve as a UI
        /// event target. It raises the event through the private OnNextClicked.
        /// </summary>
        public void OnNextButtonClicked()
        {
            OnNextClicked();
        }
        
        private void OnNextClicked()
        {
            NextButtonClicked?.Invoke();
        }
    }
}
