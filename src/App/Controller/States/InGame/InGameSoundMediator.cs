/*
 * Plays sound effects for game events. Initialize caches the sound service and subscribes two
 * handlers to the game event scope, and Release removes them and clears both references.
 * Game_TaskRunning maps a running task's label, and for some labels a field of the task, to one
 * sound name. Game_PlayerScoresCountChanged maps the newest checked star index to a star sound.
 * Each handler ends with one PlaySfx call, which receives an empty name when nothing matched.
 */
using UnityEngine;
using Modules.App.Context.Inject;
using Modules.App.Controller.Characters;
using Modules.App.Services.Audio;
using Modules.App.Services.Audio.Const;
using Modules.Game.Core.Context.Scope.Signals;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Hindrance;
using Modules.Game.Setup;
using m3core.v3.cmp;
using m3core.v3.type;
using System.Collections.Generic;

namespace Modules.App.Controller.States.InGame
{
	public class InGameSoundMediator
	{
		#region Inner members

		private EventSignalScope _gameEventsScope;
		private SoundService _soundService;
		#endregion

		#region Implementation

		public InGameSoundMediator () {}

		/// <summary>
		/// If the game has no event scope, nothing is subscribed, and the mediator only holds the
		/// sound service.
		/// </summary>
		public void Initialize (AppContextInject appContextInject)
		{
			GameController gameController = appContextInject.GameController;
			_soundService = appContextInject.SoundService;

			_gameEventsScope = gameController.GameEventScope;
            if (_gameEventsScope != null)
            {
                _gameEventsScope.TaskRunningSignal.AddListener(Game_TaskRunning);
                _gameEventsScope.PlayerScoresCountChangedSignal.AddListener(Game_PlayerScoresCountChanged);
            }
		}

		/// <summary>
		/// Release unhooks the same two handlers that Initialize added; afterwards, Initialize can
		/// be called again to fetch the scope and subscribe anew.
		/// </summary>
		public void Release ()
        {
			_soundService = null;

            if (_gameEventsScope != null)
            {
                _gameEventsScope.TaskRunningSignal.RemoveListener(Game_TaskRunning);
                _gameEventsScope.PlayerScoresCountChangedSignal.RemoveListener(Game_PlayerScoresCountChanged);
            }

			_gameEventsScope = null;
		}
		#endregion

		#region Game Events

		/// <summary>
		/// The switch leaves soundName empty for any label it does not list, and that empty name is
		/// still passed to PlaySfx.
		/// </summary>
		private void Game_TaskRunning (TaskBase task)
		{
			if (task == null) {return;}
			string soundName = string.Empty;

			switch (task.Label)
			{
				case LabelType.LABEL_SWAP_GEMS_NORMAL:
					soundName = AppSounds.CorrectSwap;
					break;
				case LabelType.LABEL_SWAP_GEMS_BACK:
					soundName = AppSounds.IdleSwap;
					break;
		        case LabelType.LABEL_ACTION_PACKAGE_PASSIVE:
		        case LabelType.LABEL_ACTION_PACKAGE_PASSIVE_LINE:
		        case LabelType.LABEL_ACTION_PACKAGE_PASSIVE_GROUP:
		        case LabelType.LABEL_ACTION_PACKAGE_PASSIVE_PATTERN:
                    // For passive package labels, the sound is chosen by the package's own state
                    // rather than by the label. An ACTIVE package plays ActiveMatch, a PASSIVE one
                    // picks a sound by package index, and any other state leaves the name empty.
                    // The cast assumes these labels only come with ActionPackageTask instances.
                    var packageTask = (ActionPackageTask)task;
                    Package package = packageTask.Package;
					PackageState packageState = package.packageState;
					switch (packageState)
					{
						case PackageState.ACTIVE:
							soundName = AppSounds.ActiveMatch;
							break;
						case PackageState.PASSIVE:
							int packIndex = package.packageIndex;
                            // Indexes 0 to 6 map one-to-one onto PassiveMatch1 to PassiveMatch7,
                            // and every index from 7 up shares PassiveMatch8. For example, index 2
                            // plays PassiveMatch3 and index 11 plays PassiveMatch8. A negative
                            // index passes the < 7 test but matches no case, so the name stays
                            // empty.
                            if (packIndex < 7)
                            {
                                switch (packIndex)
                                {
                                    case 0:
                                        soundName = AppSounds.PassiveMatch1;
                                        break;
                                    case 1:
                                        soundName = AppSounds.PassiveMatch2;
                                        break;
                                    case 2:
                                        soundName = AppSounds.PassiveMatch3;
                                        break;
                                    case 3:
                                        soundName = AppSounds.PassiveMatch4;
                                        break;
                                    case 4:
                                        soundName = AppSounds.PassiveMatch5;
                                        break;
                                    case 5:
                                        soundName = AppSounds.PassiveMatch6;
                                        break;
                                    case 6:
                                        soundName = AppSounds.PassiveMatch7;
                                        break;
                                }
                            }
                            else
                            {
                                soundName = AppSounds.PassiveMatch8;
                            }

							break;
					}
		        	break;
		        case LabelType.LABEL_SHUFFLE:
					soundName = AppSounds.Shuffling;
					break;
                case LabelType.LABEL_BASE_DESTRUCTION:
                    // The cast assumes this label only comes with a BaseDestructionEffect. Level 1
                    // plays BaseDestruction1, levels 2 and 3 both play BaseDestruction2, and any
                    // other level leaves the name empty.
                    var baseDestructionEffect = (BaseDestructionEffect)task;
                    switch (baseDestructionEffect.Level)
                    {
                        case 1:
                            soundName = AppSounds.BaseDestruction1;
                            break;
                        case 2:
                            soundName = AppSounds.BaseDestruction2;
                            break;
                        case 3:
                            soundName = AppSounds.BaseDestruction2;
                            break;
                    }

                    break;
                case LabelType.LABEL_STONE_DESTRUCTION:
					soundName = AppSounds.StoneDestruction;
					break;
                case LabelType.LABEL_FREEZE_DESTRUCTION:
                    // Levels 1 to 3 map to FreezeDestruction1 to FreezeDestruction3, and any other
                    // level leaves the name empty. The cast assumes this label only comes with a
                    // FreezeDestructionEffect.
                    var freezeDestructionEffect = (FreezeDestructionEffect)task;
                    switch (freezeDestructionEffect.Level)
                    {
                        case 1:
                            soundName = AppSounds.FreezeDestruction1;
                            break;
                        case 2:
                            soundName = AppSounds.FreezeDestruction2;
                            break;
                        case 3:
                            soundName = AppSounds.FreezeDestruction3;
                            break;
                    }

                    break;
                case LabelType.LABEL_LOCK_DESTRUCTION:
					soundName = AppSounds.LockDestruction;
					break;
                case LabelType.LABEL_STOPPER_DESTRUCTION:
					soundName = AppSounds.StopperDestruction;
					break;
                case LabelType.LABEL_PLAGUE_DESTRUCTION:
					soundName = AppSounds.PlagueDestruction;
					break;
                case LabelType.LABEL_PLAGUE_APPEARANCE:
					soundName = AppSounds.PlagueAppearance;
					break;
                // The time bomb appearance and activation labels for VV, BB and SS map to the HV,
                // B and S booster sounds respectively.
                case LabelType.LABEL_APPEARANCE_VV_TIME_BOMB:
					soundName = AppSounds.HVBoosterAppearance;
					break;
                case LabelType.LABEL_APPEARANCE_BB_TIME_BOMB:
					soundName = AppSounds.BBoosterAppearance;
					break;
                case LabelType.LABEL_APPEARANCE_SS_TIME_BOMB:
					soundName = AppSounds.SBoosterAppearance;
					break;
                case LabelType.LABEL_ACTIVATION_VV_TIME_BOMB:
					soundName = AppSounds.HVBoosterActivation;
					break;
                case LabelType.LABEL_ACTIVATION_BB_TIME_BOMB:
					soundName = AppSounds.BBoosterActivation;
					break;
                case LabelType.LABEL_ACTIVATION_SS_TIME_BOMB:
					soundName = AppSounds.SBoosterActivation;
					break;
                // Combo labels pair the active kinds 2, 4 and 5, whose sounds are named HV, B and
                // S. For example, ACTIVE2_X_ACTIVE4 plays HVBComboActivation.
                case LabelType.LABEL_ACTION_GROUP_ACTIVE2_X_ACTIVE2:
					soundName = AppSounds.HVHVComboActivation;
					break;
                case LabelType.LABEL_ACTION_GROUP_ACTIVE2_X_ACTIVE4:
					soundName = AppSounds.HVBComboActivation;
					break;
                case LabelType.LABEL_ACTION_GROUP_ACTIVE2_X_ACTIVE5:
					soundName = AppSounds.HVSComboActivation;
					break;
                case LabelType.LABEL_ACTION_GROUP_ACTIVE4_X_ACTIVE4:
					soundName = AppSounds.BBComboActivation;
					break;
                case LabelType.LABEL_ACTION_GROUP_ACTIVE4_X_ACTIVE5:
					soundName = AppSounds.BSComboActivation;
					break;
                case LabelType.LABEL_ACTION_GROUP_ACTIVE5_X_ACTIVE5:
					soundName = AppSounds.SSComboActivation;
					break;
                case LabelType.LABEL_ACTION_REMOVE_ONE:
					soundName = AppSounds.RemoveOnePowerupActivation;
					break;
                case LabelType.LABEL_ACTION_REMOVE_LINE:
					soundName = AppSounds.RemoveLinePowerupActivation;
					break;
                case LabelType.LABEL_ACTION_REMOVE_GROUP:
					soundName = AppSounds.Remove3GroupPowerupActivation;
					break;
                case LabelType.LABEL_ACTION_SWAP_TWO:
					soundName = AppSounds.SwapPowerupActivation;
					break;
                case LabelType.LABEL_ACTION_SHUFFLE:
					soundName = AppSounds.ShufflePowerupActivation;
					break;
                case LabelType.LABEL_FALLING_BOUNCE:
					soundName = AppSounds.FallingBounce;
					break;
                // The looping particle label is what triggers the possible-match hint sound.
                case LabelType.LABEL_LOOP_PARTICLE:
					soundName = AppSounds.PossibleMatchHint;
					break;
			}

			_soundService.PlaySfx(soundName);
		}

        private void Game_PlayerScoresCountChanged (int scores, bool starsWasChecked, List<int> starsCheckedIndexes, bool starsSuccess)
        {
            // Only score changes that checked a star play a sound. In that case the index list
            // must be non-empty, because its last entry is read.
            if (!starsWasChecked) {return;}
            int checkedIndex = starsCheckedIndexes[starsCheckedIndexes.Count - 1];

            string soundName = string.Empty;
            // The newest checked index 0, 1 or 2 selects StarAppearance1 to StarAppearance3, and
            // any other index leaves the name empty.
            switch (checkedIndex)
            {
                case 0:
                    soundName = AppSounds.StarAppearance1;
                    break;
                case 1:
                    soundName = AppSounds.StarAppearance2;
                    break;
                case 2:
                    soundName = AppSounds.StarAppearance3;
                    break;
            }

            _soundService.PlaySfx(soundName);
        }
		#endregion
	}
}
