/*
 * Gives every subclass one place to reach the game's shared state: a single GameContext reference,
 * plus read-only members that forward to the context's ModelScope, ServiceScope, SignalScope and
 * EventSignalScope. No member stores its target. Each read goes from the context to the scope and
 * then to the scope's property, so it returns whatever instance the scope holds at that moment. So
 * the members follow the order of GameContext.Initialize: signal scopes first, then models, then
 * services, and a member works only once its scope and its entry have been assigned. Beyond the
 * context reference, the class holds no state of its own.
 */
using System.Collections.Generic;
using Common.Tools.Signal.Impl;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.game.cmp;
using m3core.v3.type;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.Data.Objects.Core.Packet.Impl;
using Modules.Game.Core.Data.Objects.VO.Initialize;
using Modules.Game.Core.Data.Types.Enum.Game;
using Modules.Game.Core.Data.Types.Enum.Input;
using Modules.Game.Core.Data.Types.Enum.Player;
using Modules.Game.Core.Model.Actor;
using Modules.Game.Core.Model.Animation;
using Modules.Game.Core.Model.AssetLibrary;
using Modules.Game.Core.Model.Binding;
using Modules.Game.Core.Model.Core;
using Modules.Game.Core.Model.Field;
using Modules.Game.Core.Model.Handling;
using Modules.Game.Core.Model.Heartbeat;
using Modules.Game.Core.Model.Highlight;
using Modules.Game.Core.Model.Hint;
using Modules.Game.Core.Model.Input;
using Modules.Game.Core.Model.Player;
using Modules.Game.Core.Model.Pool;
using Modules.Game.Core.Model.PowerUp;
using Modules.Game.Core.Model.Settings;
using Modules.Game.Core.Model.State;
using Modules.Game.Core.Model.Task;
using Modules.Game.Core.Model.Tutorial;
using Modules.Game.Core.Service.Actor;
using Modules.Game.Core.Service.Animation;
using Modules.Game.Core.Service.AssetLibrary;
using Modules.Game.Core.Service.Binding;
using Modules.Game.Core.Service.Core;
using Modules.Game.Core.Service.Grid;
using Modules.Game.Core.Service.Heartbeat;
using Modules.Game.Core.Service.Task;
using Modules.Game.Core.Service.View;
namespace Modules.Game.Core.Context.Base
{
    /// <summary>
    /// Base of everything that lives in the game context (models, services, tasks, mediators,
    /// commands): it reads the context's models, services and signals through these members, each
    /// time from the live scopes.
    /// </summary>
    public abstract class ContextInjectBase
    {
        /// <summary>
        /// The context passed to the constructor is the base's only state. It is protected and not
        /// readonly, so a subclass can replace it, and every member below then reads from the new
        /// context.
        /// </summary>
        protected GameContext _gameContext;

        /// <summary>
        /// The context is taken without a check. A null here is kept and only shows up as a
        /// NullReferenceException on the first member read. The constructor reads no scope, so it
        /// can run while the context is still filling its scopes, for example inside
        /// GameModelScope.Initialize, which constructs each model with the context before
        /// ServiceScope is assigned.
        /// </summary>
        protected ContextInjectBase(GameContext gameContext)
        {
            _gameContext = gameContext;
        }

        #region Models

        /// <summary>
        /// Each model member dereferences _gameContext.ModelScope on every read. ModelScope is
        /// assigned before its Initialize runs, but the models are constructed one after another
        /// there. So a model constructor that reads a model constructed later (for example
        /// _fieldModel from within ActorRegistryModel's constructor) gets null, or the previous
        /// instance if the scope is initialized again. From the models' Initialize pass on, every
        /// one of these members is set.
        /// </summary>
        protected ActorRegistryModel _actorRegistryModel => _gameContext.ModelScope.ActorRegistryModel;
        protected AnimationRegistryModel _animationRegistryModel => _gameContext.ModelScope.AnimationRegistryModel;
        protected AssetLibraryModel _assetLibraryModel => _gameContext.ModelScope.AssetLibraryModel;
        protected BindingModel _bindingModel => _gameContext.ModelScope.BindingModel;
        protected CoreModel _coreModel => _gameContext.ModelScope.CoreModel;
        protected CoreProcessModel _coreProcessModel => _gameContext.ModelScope.CoreProcessModel;
        protected FieldModel _fieldModel => _gameContext.ModelScope.FieldModel;
        protected HandlingModel _handlingModel => _gameContext.ModelScope.HandlingModel;
        protected HeartbeatRegistryModel _heartbeatRegistryModel => _gameContext.ModelScope.HeartbeatRegistryModel;
        protected HighlightModel _highlightModel => _gameContext.ModelScope.HighlightModel;
        protected HintModel _hintModel => _gameContext.ModelScope.HintModel;
        protected InputModel _inputModel => _gameContext.ModelScope.InputModel;
        protected InputSelectionModel _inputSelectionModel => _gameContext.ModelScope.InputSelectionModel;
        protected PlayerActivityModel _playerActivityModel => _gameContext.ModelScope.PlayerActivityModel;
        protected PoolModel _poolModel => _gameContext.ModelScope.PoolModel;
        protected PowerUpModel _powerUpModel => _gameContext.ModelScope.PowerUpModel;
        protected GameSettingsModel _gameSettingsModel => _gameContext.ModelScope.GameSettingsModel;
        protected GameCacheModel _gameCacheModel => _gameContext.ModelScope.GameCacheModel;
        protected GameProgressModel _gameProgressModel => _gameContext.ModelScope.GameProgressModel;
        protected GameStateModel _gameStateModel => _gameContext.ModelScope.GameStateModel;
        protected TaskRegistryModel _taskRegistryModel => _gameContext.ModelScope.TaskRegistryModel;
        /// <summary>
        /// Together with the members above, this mirrors every model property of GameModelScope one
        /// to one. A model added there is reachable from subclasses only after a matching member is
        /// added here.
        /// </summary>
        protected TutorialModel _tutorialModel => _gameContext.ModelScope.TutorialModel;

        #endregion

        #region Services

        /// <summary>
        /// Service members read _gameContext.ServiceScope, which GameContext.Initialize assigns
        /// only after ModelScope.Initialize has returned. Code running during model construction or
        /// model Initialize that reads any of these therefore throws NullReferenceException,
        /// because ServiceScope is still null then, unless a ServiceScope remains from an earlier
        /// GameContext.Initialize.
        /// </summary>
        protected AssetLibraryService _assetLibraryService => _gameContext.ServiceScope.AssetLibraryService;
        /// <summary>
        /// HeartbeatService has no member here; every other service of GameServiceScope does. These
        /// return objects as soon as GameServiceScope.Initialize has constructed them, but apart
        /// from the heartbeat they are initialized only by InitializeGameServices. A read between
        /// the two calls therefore gets a service that is constructed but not yet initialized.
        /// </summary>
        protected ColorProviderService _colorProviderService => _gameContext.ServiceScope.ColorProviderService;
        protected MeshProviderService _meshProviderService => _gameContext.ServiceScope.MeshProviderService;
        protected SpriteProviderService _spriteProviderService => _gameContext.ServiceScope.SpriteProviderService;
        protected VectorProviderService _vectorProviderService => _gameContext.ServiceScope.VectorProviderService;
        protected BindingService _bindingService => _gameContext.ServiceScope.BindingService;
        protected GridService _gridService => _gameContext.ServiceScope.GridService;
        protected CoreProviderService _coreProviderService => _gameContext.ServiceScope.CoreProviderService;
        protected CoreManagerService _coreManagerService => _gameContext.ServiceScope.CoreManagerService;
        protected ActorFactoryService _actorFactoryService => _gameContext.ServiceScope.ActorFactoryService;
        protected ActorContainerService _actorContainerService => _gameContext.ServiceScope.ActorContainerService;
        protected ActorManagerService _actorManagerService => _gameContext.ServiceScope.ActorManagerService;
        protected ActorProviderService _actorProviderService => _gameContext.ServiceScope.ActorProviderService;
        protected TileViewProviderService _tileViewProviderService => _gameContext.ServiceScope.TileViewProviderService;
        protected ElementViewProviderService _elementViewProviderService => _gameContext.ServiceScope.ElementViewProviderService;
        protected AnimationManagerService _animationManagerService => _gameContext.ServiceScope.AnimationManagerService;
        protected AnimationProviderService _animationProviderService => _gameContext.ServiceScope.AnimationProviderService;
        protected EffectProviderService _effectProviderService => _gameContext.ServiceScope.EffectProviderService;
        protected AnimationBuilderService _animationBuilderService => _gameContext.ServiceScope.AnimationBuilderService;
        protected TaskManagerService _taskManagerService => _gameContext.ServiceScope.TaskManagerService;
        protected TaskProviderService _taskProviderService => _gameContext.ServiceScope.TaskProviderService;
        #endregion

        #region Signals

        /// <summary>
        /// The signal members forward to the game signal scope, except the last four, which come
        /// from EventSignalScope. Both scope objects exist before any model is constructed, because
        /// GameContext initializes them first. The generic arguments here must match the scopes'
        /// declarations exactly, so a payload changed in a scope needs the same change here.
        /// </summary>
        protected Signal<TypePower> _activatePowerUpSignal => _gameContext.SignalScope.ActivatePowerUpSignal;
        protected Signal _addPlayerExtraMovesSignal => _gameContext.SignalScope.AddPlayerExtraMovesSignal;
        protected Signal<AnimationBase> _animationStartingSignal => _gameContext.SignalScope.AnimationStartingSignal;
        protected Signal<AnimationBase> _animationStoppingSignal => _gameContext.SignalScope.AnimationStoppingSignal;
        protected Signal<bool> _approveInputSelectionSignal => _gameContext.SignalScope.ApproveInputSelectionSignal;
        /// <summary>
        /// Boosters, fireworks and matches all report success with a CorePackagesPacket, while
        /// fill, input, possible steps and shuffle each have their own packet type. A handler
        /// attached to the wrong one of the first three still compiles, because their payload types
        /// are identical.
        /// </summary>
        protected Signal<CorePackagesPacket> _boostersProcessSuccessSignal => _gameContext.SignalScope.BoostersProcessSuccessSignal;
        protected Signal<GameControlType> _changeGameControlSignal => _gameContext.SignalScope.ChangeGameControlSignal;
        protected Signal<int, MovesChangeType> _changePlayerMovesSignal => _gameContext.SignalScope.ChangePlayerMovesSignal;
        protected Signal<int> _changePlayerScoresSignal => _gameContext.SignalScope.ChangePlayerScoresSignal;
        protected Signal _changeTutorialStepSignal => _gameContext.SignalScope.ChangeTutorialStepSignal;
        protected Signal _checkGameTargetStateSignal => _gameContext.SignalScope.CheckGameTargetStateSignal;
        protected Signal<float> _continueGameSignal => _gameContext.SignalScope.ContinueGameSignal;
        protected Signal _deactivatePowerUpSignal => _gameContext.SignalScope.DeactivatePowerUpSignal;
        protected Signal _endPlayerTurnSignal => _gameContext.SignalScope.EndPlayerTurnSignal;
        protected Signal _fillHandlingSuccessSignal => _gameContext.SignalScope.FillHandlingSuccessSignal;
        protected Signal<CoreFillPacket> _fillProcessSuccessSignal => _gameContext.SignalScope.FillProcessSuccessSignal;
        protected Signal _finishGameSignal => _gameContext.SignalScope.FinishGameSignal;
        protected Signal<CorePackagesPacket> _fireworksProcessSuccessSignal => _gameContext.SignalScope.FireworksProcessSuccessSignal;
        protected Signal<GameControlType> _gameControlChangedSignal => _gameContext.SignalScope.GameControlChangedSignal;
        protected Signal<List<IPackage>, bool> _gameFailureCompletionSignal => _gameContext.SignalScope.GameFailureCompletionSignal;
        protected Signal<List<IPackage>> _gameStillPlayingSignal => _gameContext.SignalScope.GameStillPlayingSignal;
        protected Signal<List<IPackage>> _gameSuccessCompletionSignal => _gameContext.SignalScope.GameSuccessCompletionSignal;
        protected Signal<List<TrafficInstruction>> _handleFillSignal => _gameContext.SignalScope.HandleFillSignal;
        /// <summary>
        /// This shares the int[], PVector2[], CoreInputType payload with _processInputSignal but
        /// adds a TypeInputResult. _inputSelectionApprovingSuccessSignal puts a bool in that slot
        /// instead. So code that forwards from one of these signals to another has to supply or
        /// drop that fourth argument.
        /// </summary>
        protected Signal<int[], PVector2[], CoreInputType, TypeInputResult> _handleInputSignal => _gameContext.SignalScope.HandleInputSignal;
        protected Signal<List<StepMatch>> _handleMatchHintSignal => _gameContext.SignalScope.HandleMatchHintSignal;
        protected Signal<List<IPackage>> _handlePackagesSignal => _gameContext.SignalScope.HandlePackagesSignal;
        protected Signal<List<GElement>> _handleShuffleSignal => _gameContext.SignalScope.HandleShuffleSignal;
        protected Signal<SGTutorial> _handleTutorialHintSignal => _gameContext.SignalScope.HandleTutorialHintSignal;
        protected Signal _highlightPowerUpAffectSignal => _gameContext.SignalScope.HighlightPowerUpAffectSignal;
        protected Signal<InitializeGameVO> _initializeGameSignal => _gameContext.SignalScope.InitializeGameSignal;
        protected Signal<CoreInputType, bool> _inputHandlingStartedSignal => _gameContext.SignalScope.InputHandlingStartedSignal;
        protected Signal<CoreInputType, bool> _inputHandlingSuccessSignal => _gameContext.SignalScope.InputHandlingSuccessSignal;
        protected Signal<CoreInputPacket> _inputProcessSuccessSignal => _gameContext.SignalScope.InputProcessSuccessSignal;
        protected Signal<int[], PVector2[], CoreInputType, bool> _inputSelectionApprovingSuccessSignal => _gameContext.SignalScope.InputSelectionApprovingSuccessSignal;
        protected Signal<CoreInputType, bool> _inputSelectionValidationSuccessSignal => _gameContext.SignalScope.InputSelectionValidationSuccessSignal;
        protected Signal<CorePackagesPacket> _matchesProcessSuccessSignal => _gameContext.SignalScope.MatchesProcessSuccessSignal;
        protected Signal<IPackage> _packageHandlingStartedSignal => _gameContext.SignalScope.PackageHandlingStartedSignal;
        protected Signal<IPackage> _packageHandlingSuccessSignal => _gameContext.SignalScope.PackageHandlingSuccessSignal;
        protected Signal _packagesHandlingSuccessSignal => _gameContext.SignalScope.PackagesHandlingSuccessSignal;
        protected Signal<CorePossibleStepsPacket> _possibleStepsProcessSuccessSignal => _gameContext.SignalScope.PossibleStepsProcessSuccessSignal;
        protected Signal _processBoostersSignal => _gameContext.SignalScope.ProcessBoostersSignal;
        protected Signal _processFillSignal => _gameContext.SignalScope.ProcessFillSignal;
        protected Signal _processFireworksSignal => _gameContext.SignalScope.ProcessFireworksSignal;
        protected Signal<int[], PVector2[], CoreInputType> _processInputSignal => _gameContext.SignalScope.ProcessInputSignal;
        protected Signal _processMatchesSignal => _gameContext.SignalScope.ProcessMatchesSignal;
        protected Signal _processPossibleStepsSignal => _gameContext.SignalScope.ProcessPossibleStepsSignal;
        protected Signal _processShuffleSignal => _gameContext.SignalScope.ProcessShuffleSignal;
        protected Signal _releaseGameSignal => _gameContext.SignalScope.ReleaseGameSignal;
        protected Signal _resetInputSelectionSignal => _gameContext.SignalScope.ResetInputSelectionSignal;
        protected Signal _shuffleHandlingSuccessSignal => _gameContext.SignalScope.ShuffleHandlingSuccessSignal;
        protected Signal<CoreShufflePacket> _shuffleProcessSuccessSignal => _gameContext.SignalScope.ShuffleProcessSuccessSignal;
        protected Signal<float> _startGameSignal => _gameContext.SignalScope.StartGameSignal;
        protected Signal<List<StepMatch>> _startPlayerTurnSignal => _gameContext.SignalScope.StartPlayerTurnSignal;
        protected Signal<int> _startTutorialSingal => _gameContext.SignalScope.StartTutorialSignal;
        protected Signal _startTutorialStepSignal => _gameContext.SignalScope.StartTutorialStepSignal;
        protected Signal _updatePlayerActivitySignal => _gameContext.SignalScope.UpdatePlayerActivitySignal;
        protected Signal<ActionUnit> _updateTargetElementsProgressSignal => _gameContext.SignalScope.UpdateTargetElementsProgressSignal;
        protected Signal<ActionUnitSub> _updateTargetFloorsProgressSignal => _gameContext.SignalScope.UpdateTargetFloorsProgressSignal;
        /// <summary>
        /// These four read EventSignalScope rather than the game signal scope. Listeners added
        /// through them share the same signal objects with every other subscriber of that scope,
        /// and EventSignalScope.Release clears all of them at once.
        /// </summary>
        protected Signal<float> _playerInactivityOccurredSignal => _gameContext.EventSignalScope.PlayerInactivityOccurredSignal;
        protected Signal<TypePower, bool, bool> _powerUpActivationSuccessSignal => _gameContext.EventSignalScope.PowerUpActivationSuccessSignal;
        protected Signal<TypePower> _powerUpDeactivationSuccessSignal => _gameContext.EventSignalScope.PowerUpDeactivationSuccessSignal;
        /// <summary>
        /// This takes int, bool, SGTutorial in that order, while EventSignalScope's tutorial step
        /// started and ended signals take int, SGTutorial, bool. The argument types differ, so
        /// passing them in the other signal's order fails to compile rather than mixing values.
        /// </summary>
        protected Signal<int, bool, SGTutorial> _tutorialStepChangedSignal => _gameContext.EventSignalScope.TutorialStepChangedSignal;
        #endregion
    }
}
