/*
 * Plays one core package on the board as an animation and tracks when every action in it has
 * finished. Setup stores the package, first marking units that also appear in its pre-modification
 * package. Initialize then counts, by kind, how many action callbacks must arrive, walking nested
 * impact items. Run dispatches the start signal, lets HandlePackage build a timeline per unit
 * through HandleAction, optionally adds package-level scores, and starts the shared
 * _packageTimeline. Each builder hands the animation service a callback that raises a handled
 * counter, and UpdateConditionCompletion sets _conditionComplete once all four handled counters
 * equal the needed ones.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Base.Types;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Scores;
using Modules.Game.Core.Data.Types.Enum.Package;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base
{
	public abstract class ActionPackageTask : PackageTask
	{
		#region Fields: Protected

		protected m3core.v3.cmp.Package _package;

		/// <summary>
		/// Top-level units of _package. Subclasses iterate this list in HandlePackage, and Release
		/// clears it together with _package.
		/// </summary>
		protected List<ActionUnit> _packageUnits;
		/// <summary>
		/// Chooses where scores are animated. UnitCenter adds one scores animation per unit inside
		/// HandleAction, while MatchCenter or CursorCenter adds a single package-level animation in
		/// Run. Initialize resets it to None, so subclasses set it after calling base.Initialize.
		/// </summary>
		protected PackageScoresHandlingType _packageScoresType;

		/// <summary>
		/// Root timeline for the whole package. Every per-unit timeline is inserted into it, and
		/// Run hands it to the animation manager.
		/// </summary>
		protected AnimationTimeline _packageTimeline;
		/// <summary>
		/// Expected callback counts per action kind, computed in Initialize and compared with the
		/// matching _handled counters below.
		/// </summary>
		protected int _needHandleSubstrateActionsCount;
		protected int _needHandleElementActionsCount;
		protected int _needHandleImpactActionsCount;
		protected int _needHandleChainActionsCount;

		/// <summary>
		/// Raised by the handled callbacks as animations finish. The task completes when each one
		/// equals its _needHandle partner.
		/// </summary>
		protected int _handledSubstrateActionsCount;
		protected int _handledElementActionsCount;
		protected int _handledImpactActionsCount;
		protected int _handledChainActionsCount;

		protected ActionPackageTask(GameContext gameContext) : base(gameContext)
		{

		}
		#endregion

		#region Properties: Public

		public m3core.v3.cmp.Package Package
		{
			get { return _package; }
		}

		#endregion

		#region Methods: Public

		#region Pooling: Public

		/// <summary>
		/// Must be called before Initialize, which reads _packageUnits. Pre-modification marking
		/// runs before the units are stored, so the typeModified changes are already in place when
		/// HandleElementAction picks an animation.
		/// </summary>
		public void Setup(m3core.v3.cmp.Package package)
		{
			m3core.v3.cmp.Package preModificationPackage = package.preModification;
			if (preModificationPackage != null)
			{
				HandlePreModification(package, preModificationPackage);
			}
			_package = package;
			_packageUnits = package.packageUnits;
		}

		#endregion

		#endregion

		#region Methods: Protected

		#region Executable: Protected

		/// <summary>
		/// Counters and timeline are rebuilt on every initialization, and a unit with several
		/// action kinds is counted once per kind. Example: a unit with a substrate action, an
		/// element action and two impact items, each carrying an element action with isImpactAction
		/// set, gives substrate 1, element 1, impact 2.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			_packageScoresType = PackageScoresHandlingType.None;
			_packageTimeline = _animationProviderService.GetTimeline();

			_needHandleSubstrateActionsCount = 0;
			_needHandleElementActionsCount = 0;
			_needHandleImpactActionsCount = 0;
			_needHandleChainActionsCount = 0;

			int packageUnitsCount = _packageUnits.Count;
			for (int i = 0; i < packageUnitsCount; i++)
			{
				ActionUnit packageUnit = _packageUnits[i];
				if (_coreProviderService.HasSubstrateAction(packageUnit))
				{
					_needHandleSubstrateActionsCount++;
				}
				if (_coreProviderService.HasElementAction(packageUnit))
				{
					_needHandleElementActionsCount++;
				}
				if (_coreProviderService.HasImpactAction(packageUnit))
				{
					// Impacts count per item, since HandleImpactAction runs each impact through
					// HandleAction and each of its actions reports through its own callback.
					List<ActionUnit> impacts = packageUnit.impactItems;
					for (int j = 0; j < impacts.Count; j++)
					{
						CountImpactActions(impacts[j]);
					}
				}
				if (_coreProviderService.HasChainAction(packageUnit))
				{
					_needHandleChainActionsCount++;
				}
			}

			// Handled counters reset here after the needed counters are reset and counted above.
			_handledSubstrateActionsCount = 0;
			_handledElementActionsCount = 0;
			_handledImpactActionsCount = 0;
			_handledChainActionsCount = 0;
		}
		/// <summary>
		/// Counts one impact item and recurses into its own impact items, mirroring how
		/// HandleImpactAction calls HandleAction recursively. Element actions of items flagged
		/// isImpactAction go to the impact counter, matching ElementActionHandled. Null items are
		/// skipped.
		/// </summary>
		private void CountImpactActions(ActionUnit impact)
		{
			if (impact == null) { return; }
			if (_coreProviderService.HasSubstrateAction(impact)) { _needHandleSubstrateActionsCount++; }
			if (_coreProviderService.HasElementAction(impact))
			{
				if (impact.isImpactAction) { _needHandleImpactActionsCount++; }
				else { _needHandleElementActionsCount++; }
			}
			if (_coreProviderService.HasImpactAction(impact))
			{
				List<ActionUnit> impacts = impact.impactItems;
				for (int i = 0; i < impacts.Count; i++) { CountImpactActions(impacts[i]); }
			}
			if (_coreProviderService.HasChainAction(impact)) { _needHandleChainActionsCount++; }
		}
		/// <summary>
		/// Forces UPDATE_POWER on each action unit whose position matches a pre-modification unit,
		/// so HandleElementAction later plays the power-update animation for it. Only the first
		/// match per pre-modification unit is changed, and the scan compares every pair of units.
		/// Null packages leave everything unchanged.
		/// </summary>
		protected void HandlePreModification(m3core.v3.cmp.Package actionPackage, m3core.v3.cmp.Package preModificationPackage)
		{
			if (actionPackage == null || preModificationPackage == null) { return; }

			List<ActionUnit> actionUnits = actionPackage.packageUnits;
			List<ActionUnit> preModificationUnits = preModificationPackage.packageUnits;

			int preModificationUnitsCount = preModificationUnits.Count;
			for (int i = 0; i < preModificationUnitsCount; i++)
			{
				ActionUnit preModificationUnit = preModificationUnits[i];

				int actionUnitsCount = actionUnits.Count;
				for (int j = 0; j < actionUnitsCount; j++)
				{
					ActionUnit actionUnit = actionUnits[j];
					if (preModificationUnit.getPosition == actionUnit.getPosition)
					{
						actionUnit.typeModified = TypeModified.UPDATE_POWER;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Default layout: every unit's full timeline (actions, chain and scores) is inserted at
		/// time 0, so all units animate together. Subclasses override this to add activation
		/// effects and delays.
		/// </summary>
		protected override void HandlePackage()
		{
			int packageUnitsCount = _packageUnits.Count;
			for (int i = 0; i < packageUnitsCount; i++)
			{
				ActionUnit packageUnit = _packageUnits[i];
				AnimationTimeline actionTimeline = HandleAction(packageUnit, true, true, true);
				_packageTimeline.Insert(0f, actionTimeline);
			}
		}

		/// <summary>
		/// The start signal goes out before any timeline is built. Package-level scores are added
		/// only for MatchCenter or CursorCenter, because UnitCenter scores are already added per
		/// unit inside HandleAction.
		/// </summary>
		protected override void Run()
		{
			_packageHandlingStartedSignal.Dispatch(_package);

			HandlePackage();

			if (_packageScoresType == PackageScoresHandlingType.MatchCenter
			|| _packageScoresType == PackageScoresHandlingType.CursorCenter)
			{
				AnimationTimeline scoresTimeline = HandleScores();
				_packageTimeline.Insert(0f, scoresTimeline);
			}

			// Nothing plays until this call; the handled callbacks fire as the manager reaches
			// them.
			_animationManagerService.Start(_packageTimeline);
		}

		protected override void Complete()
		{
			_packageHandlingSuccessSignal.Dispatch(_package);
		}

		/// <summary>
		/// Drops the package references before the base release.
		/// </summary>
		protected override void Release()
		{
			_package = null;
			_packageUnits = null;

			base.Release();
		}

		#endregion

		#region Handling: Protected

		/// <summary>
		/// Builds one unit's timeline with every part inserted at time 0, so the parts run in
		/// parallel. The flags let callers split a unit into separate passes, for example actions
		/// and scores in one timeline and the chain in another, as HVBSComboTask and FireworksTask
		/// do. Returns null for a null unit.
		/// </summary>
		protected virtual AnimationTimeline HandleAction(ActionUnit packageUnit, bool needAction = true, bool needChain = true, bool needScores = true)
		{
			if (packageUnit == null) { return null; }

			AnimationTimeline timeline = _animationProviderService.GetTimeline();

			if (needAction)
			{
				AnimationTimeline substateActionTimeline = HandleSubstrateAction(packageUnit);
				timeline.Insert(0f, substateActionTimeline);

				AnimationTimeline elementActionTimeline = HandleElementAction(packageUnit);
				timeline.Insert(0f, elementActionTimeline);

				AnimationTimeline impactActionTimeline = HandleImpactAction(packageUnit);
				timeline.Insert(0f, impactActionTimeline);
			}

			if (needChain)
			{
				AnimationTimeline chainActionTimeline = HandleChainAction(packageUnit);
				timeline.Insert(0f, chainActionTimeline);
			}

			// Adds per-unit scores only when the task uses UnitCenter. Each pass with needScores
			// true adds its own scores animation.
			if (needScores && _packageScoresType == PackageScoresHandlingType.UnitCenter)
			{
				AnimationTimeline scoresTimeline = HandleActionScores(packageUnit);
				timeline.Insert(0f, scoresTimeline);
			}

			return timeline;
		}
		/// <summary>
		/// Returns null when the unit has no substrate action. Otherwise the animation builder
		/// calls back with the sub-unit when the effect completes, which counts it as handled.
		/// </summary>
		protected virtual AnimationTimeline HandleSubstrateAction(ActionUnit packageUnit)
		{
			if (!_coreProviderService.HasSubstrateAction(packageUnit))
			{ return null; }

			System.Action<ActionUnitSub> onEffectComplete = unit =>
			{
				SubstrateActionHandled(unit);
			};

			AnimationTimeline substrateActionTimeline = _animationBuilderService.AnimateSubstrateAction(packageUnit, onEffectComplete);

			return substrateActionTimeline;
		}
		/// <summary>
		/// Picks the element animation by typeModified. Any other type still produces a timeline
		/// whose callback fires at time 0, so the element action is counted as handled and
		/// completion is not held back.
		/// </summary>
		protected virtual AnimationTimeline HandleElementAction(ActionUnit packageUnit)
		{
			if (!_coreProviderService.HasElementAction(packageUnit))
			{ return null; }

			System.Action<ActionUnit> actionCallback = unit =>
			{
				ElementActionHandled(unit);
			};
			AnimationTimeline animationTimeline;
			TypeModified modifiedType = packageUnit.typeModified;
			switch (modifiedType)
			{
				case TypeModified.CREATE:
				{
					animationTimeline = _animationBuilderService.AnimateElementCreateAction(packageUnit, actionCallback);
					break;
				}
				case TypeModified.UPDATE:
				{
					animationTimeline = _animationBuilderService.AnimateElementUpdateAction(packageUnit, actionCallback);
					break;
				}
				case TypeModified.UPDATE_POWER:
				{
					animationTimeline = _animationBuilderService.AnimateElementUpdatePowerAction(packageUnit, actionCallback);
					break;
				}
				case TypeModified.UPDATE_PROPERTY_LAYER:
				{
					animationTimeline = _animationBuilderService.AnimateElementUpdatePropertyLayerAction(packageUnit, actionCallback);
					break;
				}
				case TypeModified.UPDATE_PROPERTY:
				{
					animationTimeline = _animationBuilderService.AnimateElementUpdatePropertyAction(packageUnit, actionCallback);
					break;
				}
				case TypeModified.DELETE:
				{
					animationTimeline = _animationBuilderService.AnimateElementDeleteAction(packageUnit, actionCallback);
					break;
				}
				default:
				{
					animationTimeline = _animationProviderService.GetTimeline();
					animationTimeline.InsertCallback(0f, a => actionCallback.Invoke(packageUnit));
					break;
				}
			}

			return animationTimeline;
		}
		/// <summary>
		/// Each impact item gets a full HandleAction pass, so impacts can carry their own
		/// substrate, element, chain, scores and nested impacts, all starting together at time 0.
		/// </summary>
		protected virtual AnimationTimeline HandleImpactAction(ActionUnit packageUnit)
		{
			if (!_coreProviderService.HasImpactAction(packageUnit))
			{ return null; }

			AnimationTimeline impactActionTimeline = _animationProviderService.GetTimeline();

			List<ActionUnit> impacts = packageUnit.impactItems;
			int impactsCount = impacts.Count;
			for (int i = 0; i < impactsCount; i++)
			{
				ActionUnit impact = impacts[i];
				AnimationTimeline actionTimeline = HandleAction(impact, true, true, true);
				impactActionTimeline.Insert(0f, actionTimeline);
			}

			return impactActionTimeline;
		}
		/// <summary>
		/// The chain is not animated here. When the timeline reaches this part, the unit's chain
		/// package is appended to the handling model's HandlingPackages list and the chain counts
		/// as handled at once.
		/// </summary>
		protected AnimationTimeline HandleChainAction(ActionUnit packageUnit)
		{
			if (!_coreProviderService.HasChainAction(packageUnit))
			{ return null; }

			AnimationTimeline animationTimeline = _animationProviderService.GetTimeline();
			animationTimeline.InsertCallback(0f, a =>
			{
				List<IPackage> handlingPackages = _handlingModel.HandlingPackages;
				handlingPackages.Add(packageUnit.chain);
				ChainActionHandled(packageUnit);
			});

			return animationTimeline;
		}
		/// <summary>
		/// Per-unit scores. The builder reports the score amount on completion, and it is forwarded
		/// to the player scores signal. Scores play no part in the completion counters.
		/// </summary>
		protected AnimationTimeline HandleActionScores(ActionUnit packageUnit)
		{
			if (!_coreProviderService.HasScoresAction(packageUnit))
			{ return null; }

			System.Action<int> onEffectComplete = scores =>
			{
				ScoresActionHandled(scores);
			};

			AnimationTimeline scoresTimeline = _animationBuilderService.AnimateScoresAction(packageUnit, onEffectComplete);

			return scoresTimeline;
		}
		/// <summary>
		/// Package-level scores for the whole _package, laid out according to _packageScoresType.
		/// </summary>
		protected AnimationTimeline HandleScores()
		{
			if (!_coreProviderService.HasScoresAction(_package))
			{ return null; }

			System.Action<int> onEffectComplete = scores =>
			{
				ScoresActionHandled(scores);
			};

			AnimationTimeline scoresTimeline = _animationBuilderService.AnimateScoresAction(_package, _packageScoresType, onEffectComplete);

			return scoresTimeline;
		}

		#endregion

		#region Evaluating: Protected

		/// <summary>
		/// Reports floor progress for the sub-unit before counting it.
		/// </summary>
		protected void SubstrateActionHandled(ActionUnitSub packageUnitSubstrate)
		{
			_updateTargetFloorsProgressSignal.Dispatch(packageUnitSubstrate);

			_handledSubstrateActionsCount++;
			UpdateConditionCompletion();
		}
		/// <summary>
		/// Splits element callbacks by isImpactAction in the same way CountImpactActions splits the
		/// needed counts.
		/// </summary>
		protected void ElementActionHandled(ActionUnit packageUnit)
		{
			_updateTargetElementsProgressSignal.Dispatch(packageUnit);

			if (packageUnit.isImpactAction)
			{
				_handledImpactActionsCount++;
			}
			else
			{
				_handledElementActionsCount++;
			}
			UpdateConditionCompletion();
		}
		protected void ChainActionHandled(ActionUnit packageUnit)
		{
			_handledChainActionsCount++;
			UpdateConditionCompletion();
		}
		protected void ScoresActionHandled(int scores)
		{
			_changePlayerScoresSignal.Dispatch(scores);
		}

		#endregion

		#region Comparing: Protected

		/// <summary>
		/// Only the handled callbacks call this, so the flag is set by the callback that makes the
		/// last counter match. Example: needs of 1, 1, 2 and 0 are met when the second impact
		/// callback arrives after the others.
		/// </summary>
		protected void UpdateConditionCompletion()
		{
			if (_needHandleSubstrateActionsCount == _handledSubstrateActionsCount
			&& _needHandleElementActionsCount == _handledElementActionsCount
			&& _needHandleImpactActionsCount == _handledImpactActionsCount
			&& _needHandleChainActionsCount == _handledChainActionsCount)
			{
				_conditionComplete = true;
			}
		}

		#endregion

		#endregion
	}
}
