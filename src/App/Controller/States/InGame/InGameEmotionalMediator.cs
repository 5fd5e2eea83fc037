/*
 * Shows short localized emotional messages, each with a sound, in response to game events.
 * Initialize caches the localization service, the sound service and the emo text controller, then
 * subscribes to the task-running and score-change signals. Release unsubscribes and clears every
 * reference. Each handler picks one text key or none, and ShowEmoText skips empty messages.
 */
using UnityEngine;
using Modules.App.Context.Inject;
using Modules.App.Services.Audio;
using Modules.App.Services.Audio.Const;
using Modules.App.Services.Const;
using Modules.App.Services.Localization;
using Modules.Game.Core.Context.Scope.Signals;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Setup;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;
using System.Collections.Generic;

namespace Modules.App.Controller.States.InGame
{
	public class InGameEmotionalMediator
	{
		#region Inner members

		private EventSignalScope _gameEventsScope;
		private LocalizationService _localizationService;
		private SoundService _soundService;
		private EmoTextController _emoTextController;
		#endregion

		#region Implementation

		public InGameEmotionalMediator () {}

		public void Initialize (AppContextInject appInject, EmoTextController emoTextController)
		{
			_localizationService = appInject.LocalizationService;
			_soundService = appInject.SoundService;
			_emoTextController = emoTextController;

			GameController gameController = appInject.GameController;
			_gameEventsScope = gameController.GameEventScope;
			if (_gameEventsScope != null)
			{
				_gameEventsScope.TaskRunningSignal.AddListener(Game_TaskRunning);
				_gameEventsScope.PlayerScoresCountChangedSignal.AddListener(Game_PlayerScoresCountChanged);
			}
		}

		public void Release ()
		{
			if (_gameEventsScope != null)
			{
				_gameEventsScope.TaskRunningSignal.RemoveListener(Game_TaskRunning);
				_gameEventsScope.PlayerScoresCountChangedSignal.RemoveListener(Game_PlayerScoresCountChanged);
			}

			_gameEventsScope = null;
			_emoTextController = null;
			_soundService = null;
			_localizationService = null;
		}
		#endregion

		#region Game Events

		/// <summary>
		/// The message stays empty for labels and iteration counts the switches do not match, and
		/// ShowEmoText treats an empty message as nothing to show.
		/// </summary>
		private void Game_TaskRunning (TaskBase task)
		{
			if (task == null) {return;}
			string message = string.Empty;
			bool isExtra = false;

			switch (task.Label)
			{
				case LabelType.LABEL_ACTION_PACKAGE_PASSIVE:
				case LabelType.LABEL_ACTION_PACKAGE_PASSIVE_LINE:
				case LabelType.LABEL_ACTION_PACKAGE_PASSIVE_GROUP:
				case LabelType.LABEL_ACTION_PACKAGE_PASSIVE_PATTERN:
				{
                    // The cast assumes passive package labels are only carried by
                    // ActionPackageTask instances; any other task type would throw
                    // InvalidCastException here.
                    var packageTask = (ActionPackageTask)task;
                    Package package = packageTask.Package;
                    int numberIteration = package.numberIteration;
                    // Only the fourth and eighth iterations get a message: 4 gives EmoText1, 8
                    // gives EmoText2, and a value such as 5 gives none.
                    switch (numberIteration)
                    {
                        case 4:
                            message = _localizationService.Get(AppTexts.EmoText1);
                            break;
                        case 8:
                            message = _localizationService.Get(AppTexts.EmoText2);
                            break;
                    }

                    break;
				}
                // The SS paired-group label is the only task message here that is flagged as
                // extra.
                case LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_SS:
                    message = _localizationService.Get(AppTexts.EmoText3);
                    isExtra = true;
                    break;
                case LabelType.LABEL_SHUFFLE:
                    message = _localizationService.Get(AppTexts.EmoText5);
                    break;
			}

			ShowEmoText(message, isExtra);
		}

        private void Game_PlayerScoresCountChanged (int scores, bool starsWasChecked, List<int> starsCheckedIndexes, bool starsSuccess)
        {
            // Expects a non-empty index list whenever a star was checked, since only the last
            // index is read. For example, with indexes [0, 1, 2] the value read is 2, so EmoText4
            // is shown as an extra message.
            if (!starsWasChecked) {return;}
            int checkedIndex = starsCheckedIndexes[starsCheckedIndexes.Count - 1];

            string message = string.Empty;
            switch (checkedIndex)
            {
                case 2:
                    message = _localizationService.Get(AppTexts.EmoText4);
                    break;
            }

            ShowEmoText(message, true);
        }

        private void ShowEmoText (string message, bool isExtra)
        {
            if (string.IsNullOrEmpty(message)) {return;}
            // The sound is passed to ShowMessage as a callback, so the emo text controller decides
            // when, or whether, it plays.
            _emoTextController.ShowMessage(message, isExtra, ()=>{
                _soundService.PlaySfx(AppSounds.EmotionalTextAppearance);
            });
        }
        #endregion
	}
}
