/*
 * Builds the animation timelines that show game actions on screen: score pop-ups, destruction of
 * tile substrates, and creation, update, property change and deletion of elements. Each public
 * method reads the current or last element state from the action data and takes a new timeline
 * from the animation provider. It adds an effect from the effect provider and schedules callbacks
 * at offsets from EffectConfigs. Those callbacks change tile or element views through the view
 * provider services and then invoke the caller's callback with the action data. No method here
 * starts the timeline; it is returned for the caller to run. When no case matches, the timeline
 * holds only a time-zero callback, so the caller is still notified.
 */
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Base.Types;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Booster;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Gem;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Hindrance;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Scores;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Data.Types.Enum.Package;
using Modules.Game.Core.Service.Base;
using Modules.Game.Core.View.Actor.Views;
using System;
using UnityEngine;

namespace Modules.Game.Core.Service.Animation {
	/// <summary>
	/// Each call builds its own timeline, and views are changed only inside its scheduled
	/// callbacks, except for the bomb blink in the property-layer method, which starts at once.
	/// </summary>
	public class AnimationBuilderService : ServiceBase {
		/// <summary>
		/// Passes the context to the base class and does nothing else.
		/// </summary>
		public AnimationBuilderService(GameContext gameContext) : base(gameContext) {
			
		}
		
		// ==================================================================
		// PUBLIC METHODS
		// ==================================================================

		public AnimationTimeline AnimateScoresAction(Package package, PackageScoresHandlingType packageScoresType, Action<int> actionCallback = null) {
			// Scores for a whole package use the package's total score and match colour; where the
			// pop-up appears depends on the handling type.
			var packageScores    = package.totalScore;
			var packageColor     = package.colorMatch;
			// If the handling type matches neither case below, the pop-up is placed at the world
			// origin.
			var scoresPosition   = Vector3.zero;
			var packageUnits     = package.packageUnits;

			switch (packageScoresType) {
				case PackageScoresHandlingType.MatchCenter:
					// MatchCenter gets a position from the grid service for all units of the
					// package together, on the scores-effect sorting layer.
					scoresPosition = _gridService.GetPosition(packageUnits, SortingLayers.ScoresEffect);
					break;

				case PackageScoresHandlingType.CursorCenter:
					// CursorCenter uses only the first unit's position, so this case needs at
					// least one unit in the package.
					scoresPosition = _gridService.GetPosition(packageUnits[0].getPosition, SortingLayers.ScoresEffect);
					break;
			}

			var scoresEffect = _effectProviderService.GetScoresEffect(packageScores, packageColor, scoresPosition);
			var timeline     = _animationProviderService.GetTimeline();

			timeline.Append(scoresEffect);

			// At offset zero the callback reports the score when the effect starts, not when it
			// ends; the value passed is the one read before the timeline runs.
			timeline.InsertCallback(0f, (e) => {
				actionCallback?.Invoke(packageScores);
			});

			return timeline;
		}

		/// <summary>
		/// Single-unit version: the unit's own score, colour and position go straight to the
		/// effect, with no grid conversion.
		/// </summary>
		public AnimationTimeline AnimateScoresAction(ActionUnit packageUnit, Action<int> actionCallback = null) {
			var packageUnitScores   = packageUnit.score;
			var packageUnitColor    = packageUnit.color;
			var packageUnitPosition = packageUnit.getPosition;

			var scoresEffect = _effectProviderService.GetScoresEffect(packageUnitScores, packageUnitColor, packageUnitPosition);
			var timeline     = _animationProviderService.GetTimeline();

			timeline.Append(scoresEffect);

			// As in the package version, the score is reported at the start of the effect.
			timeline.InsertCallback(0f, (e) => {
				actionCallback?.Invoke(packageUnitScores);
			});

			return timeline;
		}
		
		/// <summary>
		/// Plays a base-destruction effect on the substrate's tile and then redraws or removes the
		/// tile's base view, depending on how the substrate was modified.
		/// </summary>
		public AnimationTimeline AnimateSubstrateAction(ActionUnit packageUnit, Action<ActionUnitSub> actionCallback = null) {
			var packageUnitSubstrate = packageUnit.actionSubstrate;
			var gSubstrate           = packageUnitSubstrate.substrate;
			var substratePosition    = gSubstrate.position;

			// The tile is found in the cached tile set by the substrate's position, and its view
			// is looked up from that tile.
			var gTile    = _coreProviderService.GetTile(_gameCacheModel.Tiles, substratePosition);
			var tileView = _tileViewProviderService.GetView(gTile);

			var timeline = _animationProviderService.GetTimeline();

			// The effect gets the substrate's layer number plus one; for example, a substrate with
			// numberLayer 1 passes 2.
			var baseDestructionEffect = _effectProviderService.GetBaseDestructionEffect(gSubstrate.numberLayer + 1, substratePosition);

			timeline.Append(baseDestructionEffect);

			// The destruction effect is appended before this switch, so it plays for every
			// modification type; only the view change and callback timing differ.
			switch (packageUnitSubstrate.typeModified) {
				case TypeModified.UPDATE:
					timeline.InsertCallback(EffectConfigs.BaseDestructionModifyTime, (e) => {
						// At the modify time the tile base is redrawn from the updated substrate,
						// so the new look appears partway through the effect.
						_tileViewProviderService.SetViewBase(tileView, gSubstrate);
					});

					timeline.InsertCallback(EffectConfigs.BaseDestructionActionTime, (e) => {
						actionCallback?.Invoke(packageUnitSubstrate);
					});
					break;

				case TypeModified.DELETE:
					timeline.InsertCallback(EffectConfigs.BaseDestructionModifyTime, (e) => {
						// DELETE removes the base view at the same offset that UPDATE uses to
						// redraw it.
						_tileViewProviderService.RemoveViewBase(tileView);
					});

					timeline.InsertCallback(EffectConfigs.BaseDestructionActionTime, (e) => {
						actionCallback?.Invoke(packageUnitSubstrate);
					});
					break;

				default:
					// For other modification types the view is left unchanged and the caller is
					// notified immediately.
					timeline.InsertCallback(0f, (e) => {
						actionCallback?.Invoke(packageUnitSubstrate);
					});
					break;
			}

			return timeline;
		}
		
		public AnimationTimeline AnimateElementCreateAction(ActionUnit packageUnit, Action<ActionUnit> actionCallback = null) {
			var elementType     = packageUnit.element;
			var elementPosition = elementType.position;

			// A new view is made for the created element before any effect is scheduled.
			var elementView = _elementViewProviderService.CreateView(elementType, true, true);

			// The view is hidden at once so the element does not show before the appearance effect
			// reaches its set-element time.
			elementView.SetActive(false);

			var timeline = _animationProviderService.GetTimeline();

			switch (elementType.power) {
				case TypePower.BOOSTER_LINE_VER:
				case TypePower.BOOSTER_LINE_HOR:
					// The last argument is true only for the horizontal line booster, so the
					// vertical one gets the same effect with false.
					var hvBoosterAppearanceEffect = _effectProviderService.GetHVBoosterAppearanceEffect(elementType.color, elementPosition, (elementType.power == TypePower.BOOSTER_LINE_HOR));

					timeline.Insert(0f, hvBoosterAppearanceEffect);

					timeline.InsertCallback(EffectConfigs.HVBoosterAppearanceModifyTime, (e) => {
						// The effect swaps its sprite at the modify time, before the element
						// itself is revealed.
						hvBoosterAppearanceEffect.ChangeSprite();
					});

					timeline.InsertCallback(EffectConfigs.HVBoosterAppearanceSetElementTime, (e) => {
						// The hidden element view is shown here, part way into the appearance
						// effect.
						elementView.SetActive(true);
					});

					timeline.InsertCallback(EffectConfigs.HVBoosterAppearanceActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				case TypePower.BOOSTER_BOMB_3x3:
					var bBoosterAppearanceEffect = _effectProviderService.GetBBoosterAppearanceEffect(elementType.color, elementPosition);

					timeline.Insert(0f, bBoosterAppearanceEffect);

					timeline.InsertCallback(EffectConfigs.BBoosterAppearanceModifyTime, (e) => {
						bBoosterAppearanceEffect.ChangeSprite();
					});

					timeline.InsertCallback(EffectConfigs.BBoosterAppearanceSetElementTime, (e) => {
						// For the bomb booster, the bomb animation also starts at the moment the
						// view is shown.
						elementView.SetActive(true);
						elementView.Bomb.Play();
					});

					timeline.InsertCallback(EffectConfigs.BBoosterAppearanceActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				case TypePower.BOOSTER_SUPER:
					// The super booster's appearance effect takes only a position, no colour.
					var sBoosterAppearanceEffect = _effectProviderService.GetSBoosterAppearanceEffect(elementPosition);

					timeline.Insert(0f, sBoosterAppearanceEffect);

					timeline.InsertCallback(EffectConfigs.SBoosterAppearanceSetElementTime, (e) => {
						elementView.SetActive(true);
					});

					timeline.InsertCallback(EffectConfigs.SBoosterAppearanceActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				default:
					// For elements with no booster power, no effect is added and the callback
					// fires at offset zero.
					timeline.InsertCallback(0f, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;
			}

			return timeline;
		}

		/// <summary>
		/// Handles an element changing type; only PLAGUE gets an appearance effect.
		/// </summary>
		public AnimationTimeline AnimateElementUpdateAction(ActionUnit packageUnit, Action<ActionUnit> actionCallback = null) {
			var elementLastState  = packageUnit.lastState;
			var elementType       = packageUnit.element;
			var elementPosition   = elementType.position;

			// The view is found by the element's last state, because the new state may not match
			// any view yet.
			var elementView = _elementViewProviderService.GetView(elementLastState);

			var timeline = _animationProviderService.GetTimeline();

			switch (elementType.type) {
				case TypeElement.PLAGUE:
					var plagueAppearanceEffect = _effectProviderService.GetPlagueAppearanceEffect(elementPosition);

					timeline.Append(plagueAppearanceEffect);

					timeline.InsertCallback(EffectConfigs.PlagueAppearanceModifyTime, (e) => {
						// At the modify time the existing view is redrawn to the new element
						// state.
						_elementViewProviderService.UpdateView(elementView, elementType, false);
					});

					timeline.InsertCallback(EffectConfigs.PlagueAppearanceActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				default:
					timeline.InsertCallback(0f, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;
			}

			return timeline;
		}

		/// <summary>
		/// Handles an element gaining a booster power: hides the view, plays the matching
		/// appearance effect, and shows the view again with the new power.
		/// </summary>
		public AnimationTimeline AnimateElementUpdatePowerAction(ActionUnit packageUnit, Action<ActionUnit> actionCallback = null) {
			var elementType         = packageUnit.element;
			var elementPosition     = elementType.position;

			// Unlike the type-update method, this looks the view up by the current element, not by
			// the last state.
			var elementView = _elementViewProviderService.GetView(elementType);

			var timeline = _animationProviderService.GetTimeline();
			
			switch (elementType.power) {
				case TypePower.BOOSTER_LINE_VER:
				case TypePower.BOOSTER_LINE_HOR:
					var hvBoosterAppearanceEffect = _effectProviderService.GetHVBoosterAppearanceEffect(elementType.color, elementPosition, (elementType.power == TypePower.BOOSTER_LINE_HOR));

					timeline.Insert(0f, hvBoosterAppearanceEffect);

					timeline.InsertCallback(0f, (e) => {
						// Hiding at offset zero keeps the old look out of sight while the
						// appearance effect plays.
						elementView.SetActive(false);
					});

					timeline.InsertCallback(EffectConfigs.HVBoosterAppearanceModifyTime, (e) => {
						hvBoosterAppearanceEffect.ChangeSprite();
					});

					timeline.InsertCallback(EffectConfigs.HVBoosterAppearanceSetElementTime, (e) => {
						// The view is redrawn with the new power before it is shown again, so the
						// old power never reappears.
						_elementViewProviderService.UpdateView(elementView, elementType, false);

						elementView.SetActive(true);
					});

					timeline.InsertCallback(EffectConfigs.HVBoosterAppearanceActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				case TypePower.BOOSTER_BOMB_3x3:
					var bBoosterAppearanceEffect = _effectProviderService.GetBBoosterAppearanceEffect(elementType.color, elementPosition);

					timeline.Insert(0f, bBoosterAppearanceEffect);

					timeline.InsertCallback(0f, (e) => {
						elementView.SetActive(false);
					});

					timeline.InsertCallback(EffectConfigs.BBoosterAppearanceModifyTime, (e) => {
						bBoosterAppearanceEffect.ChangeSprite();
					});

					timeline.InsertCallback(EffectConfigs.BBoosterAppearanceSetElementTime, (e) => {
						_elementViewProviderService.UpdateView(elementView, elementType, false);

						elementView.SetActive(true);
						// The bomb animation starts after the redraw so it plays on the updated
						// view.
						elementView.Bomb.Play();
					});

					timeline.InsertCallback(EffectConfigs.BBoosterAppearanceActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				case TypePower.BOOSTER_SUPER:
					var sBoosterAppearanceEffect = _effectProviderService.GetSBoosterAppearanceEffect(elementPosition);

					timeline.Insert(0f, sBoosterAppearanceEffect);

					timeline.InsertCallback(0f, (e) => {
						elementView.SetActive(false);
					});
					
					// As in the line and bomb cases, the view is updated to the new power and
					// shown again at the set-element time.
					timeline.InsertCallback(EffectConfigs.SBoosterAppearanceSetElementTime, (e) => {
						_elementViewProviderService.UpdateView(elementView, elementType, false);

						elementView.SetActive(true);
					});

					timeline.InsertCallback(EffectConfigs.SBoosterAppearanceActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;
				
				default:
					// Powers without an appearance effect leave the view as it is and notify the
					// caller at once.
					timeline.InsertCallback(0f, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;
			}

			return timeline;
		}

		/// <summary>
		/// Handles a hindrance losing a property layer while the element stays on the board.
		/// </summary>
		public AnimationTimeline AnimateElementUpdatePropertyLayerAction(ActionUnit packageUnit, Action<ActionUnit> actionCallback = null) {
			var elementType         = packageUnit.element;
			var elementPosition     = elementType.position;
			// The freeze effect below is given the current layer number, read when this method
			// runs.
			var elementPropertyLayer = elementType.currentProperty.numberLayer;

			var elementView = _elementViewProviderService.GetView(elementType);

			var timeline = _animationProviderService.GetTimeline();

			switch (elementType.type) {
				case TypeElement.JEWEL:
					if (elementType.power == TypePower.BOOSTER_BOMB_3x3) {
						// The bomb blink starts when this method is called, not when the timeline
						// runs, and no timeline effect is added for jewels.
						elementView.Bomb.PlayBlink();
					}

					timeline.InsertCallback(0f, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				case TypeElement.LOCKED:
					var lockDestructionEffect = _effectProviderService.GetLockDestructionEffect(elementPosition);

					timeline.Append(lockDestructionEffect);

					timeline.InsertCallback(EffectConfigs.LockDestructionModifyTime, (e) => {
						// The lock overlay is redrawn from the element's current property, keeping
						// its colour and power.
						_elementViewProviderService.SetViewHindranceLock(elementView, elementType.color, elementType.power, elementType.currentProperty);
					});

					timeline.InsertCallback(EffectConfigs.LockDestructionActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				case TypeElement.FREEZE:
					var freezeDestructionEffect = _effectProviderService.GetFreezeDestructionEffect(elementPropertyLayer, elementPosition);

					timeline.Append(freezeDestructionEffect);

					timeline.InsertCallback(EffectConfigs.FreezeDestructionModifyTime, (e) => {
						// As with locks, the freeze overlay is redrawn at the modify time for the
						// remaining layer.
						_elementViewProviderService.SetViewHindranceFreeze(elementView, elementType.color, elementType.power, elementType.currentProperty);
					});

					timeline.InsertCallback(EffectConfigs.FreezeDestructionActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				case TypeElement.GAG:
				case TypeElement.COLOR_STONE:
				default:
					// GAG and COLOR_STONE get no effect here; they are handled the same as unknown
					// types.
					timeline.InsertCallback(0f, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;
			}

			return timeline;
		}

		/// <summary>
		/// Handles removal of a whole property overlay; the case is chosen by the last state's
		/// type, because the current state no longer carries the hindrance.
		/// </summary>
		public AnimationTimeline AnimateElementUpdatePropertyAction(ActionUnit packageUnit, Action<ActionUnit> actionCallback = null) {
			var elementLastState      = packageUnit.lastState;
			var elementCurrentStateP  = packageUnit.element;
			var elementPosition       = elementCurrentStateP.position;
			var elementPropertyLayer  = elementCurrentStateP.currentProperty.numberLayer;

			var elementView = _elementViewProviderService.GetView(elementLastState);

			var timeline = _animationProviderService.GetTimeline();

			switch (elementLastState.type) {
				case TypeElement.LOCKED:
					var lockDestructionEffect = _effectProviderService.GetLockDestructionEffect(elementPosition);

					timeline.Append(lockDestructionEffect);

					timeline.InsertCallback(EffectConfigs.LockDestructionModifyTime, (e) => {
						// The lock overlay is removed from the view rather than redrawn, unlike in
						// the property-layer method.
						_elementViewProviderService.RemoveViewHindranceLock(elementView);
					});

					timeline.InsertCallback(EffectConfigs.LockDestructionActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				case TypeElement.FREEZE:
					var freezeDestructionEffect = _effectProviderService.GetFreezeDestructionEffect(elementPropertyLayer, elementPosition);

					timeline.Append(freezeDestructionEffect);

					timeline.InsertCallback(EffectConfigs.FreezeDestructionModifyTime, (e) => {
						// The freeze effect uses the current layer number while the overlay is
						// removed at the modify time.
						_elementViewProviderService.RemoveViewHindranceFreeze(elementView);
					});

					timeline.InsertCallback(EffectConfigs.FreezeDestructionActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				default:
					timeline.InsertCallback(0f, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;
			}

			return timeline;
		}
		
		/// <summary>
		/// Deletion reads type, position, power and colour only from the last state, since the
		/// element no longer exists in its current form.
		/// </summary>
		public AnimationTimeline AnimateElementDeleteAction(ActionUnit packageUnit, Action<ActionUnit> actionCallback = null) {
			var elementLastState  = packageUnit.lastState;
			var elementType       = elementLastState.type;
			var elementPosition   = elementLastState.position;
			var elementPower      = elementLastState.power;

			var elementView = _elementViewProviderService.GetView(elementLastState);

			var timeline = _animationProviderService.GetTimeline();

			switch (elementType) {
				case TypeElement.JEWEL:
					switch (elementPower) {
						case TypePower.BOOSTER_SUPER:
							// Jewels with the super power get their own destruction effect and
							// timings; all other jewels share the plain gem effect.
							var gemDestructionSuperEffect = _effectProviderService.GetGemDestructionSuperEffect(elementPosition);

							timeline.InsertCallback(EffectConfigs.GemDestructionSuperModifyTime, (e) => {
								// The view is removed at the super modify time, partway into the
								// destruction effect.
								_elementViewProviderService.RemoveView(elementView);
							});

							timeline.Append(gemDestructionSuperEffect);

							timeline.InsertCallback(EffectConfigs.GemDestructionSuperActionTime, (e) => {
								actionCallback?.Invoke(packageUnit);
							});
							break;

						default:
							// When the last colour is 0 no gem effect is added, but the view is
							// still removed and the callback still fires at the gem timings.
							if (elementLastState.color != 0) {
								var gemDestructionEffect = _effectProviderService.GetGemDestructionEffect(elementLastState.color, elementPosition);

								timeline.Append(gemDestructionEffect);
							}

							timeline.InsertCallback(EffectConfigs.GemDestructionModifyTime, (e) => {
								_elementViewProviderService.RemoveView(elementView);
							});

							timeline.InsertCallback(EffectConfigs.GemDestructionActionTime, (e) => {
								actionCallback?.Invoke(packageUnit);
							});
							break;
					}
					break;

				case TypeElement.STONE:
					// Stones, stoppers, plague and grab elements each follow the same pattern:
					// effect, view removal at the modify time, callback at the action time.
					var stoneDestructionEffect = _effectProviderService.GetStoneDestructionEffect(elementPosition);

					timeline.Append(stoneDestructionEffect);

					timeline.InsertCallback(EffectConfigs.StoneDestructionModifyTime, (e) => {
						_elementViewProviderService.RemoveView(elementView);
					});

					timeline.InsertCallback(EffectConfigs.StoneDestructionActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				case TypeElement.STOPPER:
					var stopperDestructionEffect = _effectProviderService.GetStopperDestructionEffect(elementPosition);
		
					timeline.Append(stopperDestructionEffect);

					timeline.InsertCallback(EffectConfigs.StopperDestructionModifyTime, (e) => {
						_elementViewProviderService.RemoveView(elementView);
					});

					timeline.InsertCallback(EffectConfigs.StopperDestructionActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;
					
				case TypeElement.PLAGUE:
				// PLAGUE and PLAGUE_BASE share one destruction effect and one set of timings.
				case TypeElement.PLAGUE_BASE:
					var plagueDestructionEffect = _effectProviderService.GetPlagueDestructionEffect(elementPosition);

					timeline.Append(plagueDestructionEffect);

					timeline.InsertCallback(EffectConfigs.PlagueDestructionModifyTime, (e) => {
						_elementViewProviderService.RemoveView(elementView);
					});

					timeline.InsertCallback(EffectConfigs.PlagueDestructionActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				case TypeElement.GRAB:
					// GRAB elements use the gem-bottom destruction effect and its timings.
					var gemBottomDestructionEffect = _effectProviderService.GetGemBottomDestructionEffect(elementPosition);

					timeline.Append(gemBottomDestructionEffect);

					timeline.InsertCallback(EffectConfigs.GemBottomDestructionModifyTime, (e) => {
						_elementViewProviderService.RemoveView(elementView);
					});

					timeline.InsertCallback(EffectConfigs.GemBottomDestructionActionTime, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;

				default:
					// For other types the view is not removed here; only the callback runs, at
					// offset zero.
					timeline.InsertCallback(0f, (e) => {
						actionCallback?.Invoke(packageUnit);
					});
					break;
			}

			return timeline;
		}
	}
}
