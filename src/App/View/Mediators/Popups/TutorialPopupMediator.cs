/*
 * Plays sound effects for a tutorial popup: the open and close sounds on show and hide, and a
 * click sound on the next button. Handlers are attached in Activation and detached in
 * Deactivation, which also drops the cast view.
 */
using Modules.App.Services.Const;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
	public class TutorialPopupMediator : Base.PopupViewMediator
	{          
		private TutorialPopup _tutorialPopup;

		protected override void Activation()
		{
			_tutorialPopup = (TutorialPopup) _view;

			_tutorialPopup.Showing += TutorialPopup_Showing;
			_tutorialPopup.Hiding += TutorialPopup_Hiding;
			_tutorialPopup.NextButtonClicked += TutorialPopup_NextClicked;
		}

		protected override void Deactivation()
		{
			_tutorialPopup.Showing -= TutorialPopup_Showing;
			_tutorialPopup.Hiding -= TutorialPopup_Hiding;
			_tutorialPopup.NextButtonClicked -= TutorialPopup_NextClicked;
			_tutorialPopup = null;
		}

		private void TutorialPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();
		}

		private void TutorialPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void TutorialPopup_NextClicked()
		{
			_appInject.SoundService.PlayClickSfx();
		}
	}
}
