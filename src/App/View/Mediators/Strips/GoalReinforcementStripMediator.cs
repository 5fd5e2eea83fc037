/*
 * Fills a goal reminder strip from the current core's target: it picks the goal panel from the
 * target type, adds goal elements or a score with their remaining counts, and sets a localized
 * title and message. Setup runs on every show, so the strip reflects progress at that moment.
 * Hiding plays the close sound, and tapping the fader hides the strip.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;
using Modules.App.Helpers;
using Modules.App.Services.Const;
using Modules.App.View.UI.Panels;
using Modules.App.View.UI.Strips;

namespace Modules.App.View.Mediators.Strips
{
	public class GoalReinforcementStripMediator : Base.PopupViewMediator
	{
		private GoalReinforcementStrip _goalReinforcementStrip;

		protected override void Activation()
		{
			_goalReinforcementStrip = (GoalReinforcementStrip)_view;

			_goalReinforcementStrip.Showing += GoalReinforcementStrip_Showing;
			_goalReinforcementStrip.Hiding += GoalReinforcementStrip_Hiding;
			_goalReinforcementStrip.FaderButtonClicked += GoalReinforcementStrip_FaderClicked;
		}

		protected override void Deactivation()
		{
			_goalReinforcementStrip.Showing -= GoalReinforcementStrip_Showing;
			_goalReinforcementStrip.Hiding -= GoalReinforcementStrip_Hiding;
			_goalReinforcementStrip.FaderButtonClicked -= GoalReinforcementStrip_FaderClicked;
			_goalReinforcementStrip = null;
		}

		private void GoalReinforcementStrip_Showing()
		{
			Setup();
		}

		private void Setup()
		{
			// The target is read from the game controller's core each time, so progress values are
			// current when the strip opens.
			ITarget target = _appInject.GameController.CoreConfigurator.core.target;

			string goalReinforcementTitleText = _appInject.LocalizationService.Get(AppTexts.GoalReinforcement_Title);
			// Stays empty for target types the switch doesn't handle, so those strips show only
			// the title and the goal panel.
			string goalReinforcementMessageText = string.Empty;

			List<TrSetting> configuration = target.configuration;
			TypeTarget typeTarget = target.type;

			// The goal panel is chosen before any elements are added to it.
			_goalReinforcementStrip.SetupGoalPanel(DomainTypeConverter.GetGoalPanelType(typeTarget));

			switch (typeTarget)
			{
				case TypeTarget.CLEAR_FLOOR:

					goalReinforcementMessageText = _appInject.LocalizationService.Get(AppTexts.GoalReinforcement_ClearFloor);

					// Uses the first FLOOR setting; its left count and completion flag drive the
					// single floor element.
					TrSetting floorSettings = configuration.Find(settings => settings.type == TypeTrSetting.FLOOR);
					_goalReinforcementStrip.SetupGoalElement(GoalElementType.FloorElement, floorSettings.leftOfCollected, floorSettings.complete);
					break;


				case TypeTarget.RECIPE:
				case TypeTarget.RECIPE_SPECIAL:

					// RECIPE_SPECIAL uses the bottom-row text, and plain RECIPE uses the recipe
					// text.
					string levelTargetGoalRecipeText = typeTarget == TypeTarget.RECIPE_SPECIAL ? AppTexts.LevelTargetGoal_BottomRow : AppTexts.LevelTargetGoal_Recipe;

					goalReinforcementMessageText = _appInject.LocalizationService.Get(levelTargetGoalRecipeText);

					// Only required element settings become goal elements, one per setting in
					// configuration order; optional ones are skipped.
					List<TrSetting> elementSettingsList = configuration.FindAll(setting => setting.type == TypeTrSetting.ELEMENT && setting.optional == false);

					for (int i = 0, icount = elementSettingsList.Count; i < icount; i++)
					{
						TrSetting elementSetting = elementSettingsList[i];
						GoalElementType goalElementType = DomainTypeConverter.GetGoalElementType(elementSetting.component);
						_goalReinforcementStrip.SetupGoalElement(goalElementType, elementSetting.leftOfCollected, elementSetting.complete);
					}
							
					break;
						

				case TypeTarget.HIGHT_SCORE:

					goalReinforcementMessageText = _appInject.LocalizationService.Get(AppTexts.GoalReinforcement_HighScore);

					// Only the remaining value of the first SCORE setting is shown; no goal
					// elements are added for this type.
					TrSetting scoreSettings = configuration.Find(settings => settings.type == TypeTrSetting.SCORE);
					_goalReinforcementStrip.SetGoalScoreTextValue(scoreSettings.leftOfCollected);
					break;
			}

			// Text is applied last, after the panel and its elements are set.
			_goalReinforcementStrip.Setup(goalReinforcementTitleText, goalReinforcementMessageText);
		}

		private void GoalReinforcementStrip_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void GoalReinforcementStrip_FaderClicked()
		{
			_appInject.UIService.Hide(_goalReinforcementStrip);
		}
	}
}
