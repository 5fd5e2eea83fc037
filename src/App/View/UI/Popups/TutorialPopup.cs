/*
 * Runs a tutorial overlay made of an image, a message panel with a next button, and a pointing
 * arrow. Message text and the next button go to the content panel, and arrow placement goes to the
 * arrow control. The content panel's next-button click is passed on as NextButtonClicked. The
 * Delayed methods only return the arrow control's enumerators without starting them, so the caller
 * has to run them, for example with StartCoroutine.
 */
namespace Modules.App.View.UI.Popups
{
    using Modules.App.View.UI.Base;
    using System.Collections;
    using Modules.App.View.UI.Panels.PopupsPanels.Tutorial;
    using UnityEngine;
    using UnityEngine.UI;

    public class TutorialPopup : UIPopupView
    {
        [SerializeField]
        private Image _catImage;

        [SerializeField]
        private ContentPanel _contentPanel;

        [SerializeField]
        private ArrowControl _arrowControl;

        public event System.Action NextButtonClicked;

        protected override void Initialize ()
        {
            base.Initialize ();

            this._contentPanel.NextButtonClicked += this.OnNextClicked;
        }

        protected override void Release ()
        {
            this._contentPanel.NextButtonClicked -= this.OnNextClicked;

            base.Release ();
        }

        /// <summary>
        /// Shows or hides the image and the message panel together and leaves the arrow as it is,
        /// so the arrow can stay on screen while the dialog is hidden.
        /// </summary>
        public void SetDialogActive (bool isActive)
        {
            this._catImage.gameObject.SetActive (isActive);
            this._contentPanel.SetVisible (isActive);
        }

        /// <summary>
        /// Exposes the next button's rect so it can be passed as the target of a PositioningArrow
        /// or DelayedPositioningArrow overload that takes a RectTransform.
        /// </summary>
        public RectTransform NextButtonRectTransform {
            get {
                return this._contentPanel.NextButtonRectTransform;
            }
        }

        public void SetMessage (string message)
        {
            this._contentPanel.SetMessage (message);
        }

        public void SetNextButtonActive (bool isActive)
        {
            this._contentPanel.SetNextButtonActive (isActive);
        }

        public void SetArrowActive (bool isActive)
        {
            this._arrowControl.SetVisible (isActive);
        }

        public bool IsArrowVisible ()
        {
            return this._arrowControl.IsVisible ();
        }

        /// <summary>
        /// This overload places the arrow at a fixed position; the one below places it relative to
        /// a target rect, with a spacing value.
        /// </summary>
        public void PositioningArrow (ArrowPositioningType arrowPositioningType, Vector3 position)
        {
            this._arrowControl.PositioningArrow (arrowPositioningType, position);
        }

        public void PositioningArrow (ArrowPositioningType arrowPositioningType, RectTransform centralRectTransform, float spacing)
        {
            this._arrowControl.PositioningArrow (arrowPositioningType, centralRectTransform, spacing);
        }

        public IEnumerator DelayedPositioningArrow (ArrowPositioningType arrowPositioningType, Vector3 position)
        {
            return this._arrowControl.DelayedPositioningArrow (arrowPositioningType, position);
        }

        public IEnumerator DelayedPositioningArrow (ArrowPositioningType arrowPositioningType, RectTransform centralRectTransform, float spacing)
        {
            return this._arrowControl.DelayedPositioningArrow (arrowPositioningType, centralRectTransform, spacing);
        }

        /// <summary>
        /// The frame-delay and second-delay overloads differ only in the type of the delay
        /// parameter. Passing 2 selects the int overload and waits frames, while 2f selects the
        /// float overload and waits seconds, so the type of the literal decides the unit.
        /// </summary>
        public IEnumerator DelayedPositioningArrow (int framesDelay, ArrowPositioningType arrowPositioningType, RectTransform targetRectTransform, float spacing)
        {
            return this._arrowControl.DelayedPositioningArrow (framesDelay, arrowPositioningType, targetRectTransform, spacing);
        }

        public IEnumerator DelayedPositioningArrow (int framesDelay, ArrowPositioningType arrowPositioningType, Vector3 position)
        {
            return this._arrowControl.DelayedPositioningArrow (framesDelay, arrowPositioningType, position);
        }

        public IEnumerator DelayedPositioningArrow (float secondsDelay, ArrowPositioningType arrowPositioningType, RectTransform targetRectTransform, float spacing)
        {
            return this._arrowControl.DelayedPositioningArrow (secondsDelay, arrowPositioningType, targetRectTransform, spacing);
        }

        public IEnumerator DelayedPositioningArrow (float secondsDelay, ArrowPositioningType arrowPositioningType, Vector3 position)
        {
            return this._arrowControl.DelayedPositioningArrow (secondsDelay, arrowPositioningType, position);
        }

        private void OnNextClicked ()
        {
            if (this.NextButtonClicked != null) {
                this.NextButtonClicked ();
            }
        }
    }
}
