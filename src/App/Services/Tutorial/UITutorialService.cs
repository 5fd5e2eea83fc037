/*
 * Reacts to UI tutorial signals by toggling the model's IsUITutorialEnabled flag and showing or
 * hiding the tutorial popup's arrow. When a UI tutorial ends while the game tutorial is still
 * enabled, it re-shows the popup and masker and advances the game tutorial a step. Setup and Clear
 * add and remove the same four listeners.
 */
using Modules.App.Services.Base;
using Modules.App.View.UI.Panels.PopupsPanels.Tutorial;
using Modules.App.View.UI.Popups;
using Modules.App.View.UI.Windows;
using UnityEngine;

namespace Modules.App.Services.Tutorial
{
    public class UITutorialService : ServiceBase
    {
        private InGameWindow _inGameWindow;
        private TutorialPopup _tutorialPopup;

        public UITutorialService() { }

        public void Setup()
        {
            _inGameWindow = _appInject.UIService.InGameWindow;
            _tutorialPopup = _appInject.UIService.TutorialPopup;
            _appInject.UITutorialStartedSignal.AddListener(UITutorial_Started);
            _appInject.UITutorialEndedSignal.AddListener(UITutorial_Ended);
            _appInject.UITutorialPositioningArrowSignal.AddListener(UITutorial_PositioningArrow);
            _appInject.UITutorialHideArrowSignal.AddListener(UITutorial_HideArrow);
        }

        public void Clear()
        {
            _appInject.UITutorialStartedSignal.RemoveListener(UITutorial_Started);
            _appInject.UITutorialEndedSignal.RemoveListener(UITutorial_Ended);
            _appInject.UITutorialPositioningArrowSignal.RemoveListener(UITutorial_PositioningArrow);
            _appInject.UITutorialHideArrowSignal.RemoveListener(UITutorial_HideArrow);
            _tutorialPopup = null;
            _inGameWindow = null;
        }

        /// <summary>
        /// Clears the popup arrow, dialog and masker so the UI tutorial runs without the game
        /// tutorial overlay.
        /// </summary>
        private void UITutorial_Started()
        {
            _appInject.TutorialModel.IsUITutorialEnabled = true;
            _tutorialPopup.SetArrowActive(false);
            _tutorialPopup.SetDialogActive(false);
            _appInject.CatCharacterController.gameObject.SetActive(true);
            _inGameWindow.ShowMasker(false);
        }

        private void UITutorial_Ended()
        {
            _appInject.TutorialModel.IsUITutorialEnabled = false;
            _tutorialPopup.SetArrowActive(false);
            // Resumes an interrupted game tutorial: the popup and masker come back and the game
            // moves to the next tutorial step.
            if (_appInject.TutorialModel.IsGameTutorialEnabled)
            {
                _appInject.UIService.Show(_tutorialPopup);
                _inGameWindow.ShowMasker(true);
                _appInject.GameController.ChangeTutorialStep();
            }
        }

        /// <summary>
        /// Setting the flag here marks a UI tutorial as active even without a started signal;
        /// hiding the arrow clears it again.
        /// </summary>
        private void UITutorial_PositioningArrow(float secondsDealy, ArrowPositioningType arrowPositioningType, RectTransform arrowTarget, float spacing)
        {
            _appInject.TutorialModel.IsUITutorialEnabled = true;
            _appContext.StartCoroutine(_tutorialPopup.DelayedPositioningArrow(secondsDealy, arrowPositioningType, arrowTarget, spacing));
        }

        private void UITutorial_HideArrow()
        {
            _appInject.TutorialModel.IsUITutorialEnabled = false;
            _tutorialPopup.SetArrowActive(false);
        }

        /// <summary>
        /// Reads the popup directly, so it needs Setup to have run and Clear not yet called.
        /// </summary>
        public bool IsUITutorialArrowVisible()
        {
            return _tutorialPopup.IsArrowVisible();
        }
    }
}
