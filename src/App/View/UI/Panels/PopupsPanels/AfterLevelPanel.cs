/*
 * Fills the after-level popup's view with a message, a formatted score and one of two character
 * images, chosen by LevelTargetPopupType.
 */
using Modules.App.View.UI.Popups;
using UnityEngine;
using UnityEngine.UI;

using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels
{
    public class AfterLevelPanel : UIViewBase
    {
        [SerializeField] Text _messageText;
        [SerializeField] Image _winCharacter;
        [SerializeField] Image _loseCharacter;

        [SerializeField] Text _resultScoreText;

        public void SetMessageText(string message)
        {
            _messageText.text = message;
        }

        public void SetResultScoreValue(int score)
        {
            // "n0" adds the current culture's group separators and no decimals, so 1234567 becomes
            // "1,234,567" under en-US.
            _resultScoreText.text = string.Format("{0:n0}", score);
        }

        public void SetCharacterActive(LevelTargetPopupType levelTargetPopupType)
        {
            // PreLevel also shows the win character; a type that is none of the three named here
            // hides both images.
            _winCharacter.gameObject.SetActive(levelTargetPopupType == LevelTargetPopupType.AfterLevelWin || levelTargetPopupType == LevelTargetPopupType.PreLevel);
            _loseCharacter.gameObject.SetActive(levelTargetPopupType == LevelTargetPopupType.AfterLevelLose);
        }
    }
}
