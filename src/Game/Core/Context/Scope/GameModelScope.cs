/*
 * Owns one instance of each game model and takes them through a two-step start and a single-pass
 * release. Initialize first constructs every model with the shared context, then calls Initialize
 * on each in a fixed order through All(). Model constructors can therefore run before their peers
 * exist, while their Initialize calls can reach every peer. Release walks that same order, first
 * to last. The context stores this scope in GameContext.ModelScope before Initialize runs, which
 * is what lets models find one another through it.
 */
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

namespace Modules.Game.Core.Context.Scope
{
    /// <summary>
    /// Every model of the game. They are created and reset here; the ones that take settings are
    /// set up when a game is initialized.
    /// </summary>
    public class GameModelScope
    {
        private readonly GameContext _gameContext;

        public GameModelScope(GameContext gameContext)
        {
            _gameContext = gameContext;
        }

        #region Models

        public ActorRegistryModel ActorRegistryModel { get; private set; }
        public AnimationRegistryModel AnimationRegistryModel { get; private set; }
        public AssetLibraryModel AssetLibraryModel { get; private set; }
        public BindingModel BindingModel { get; private set; }
        public CoreModel CoreModel { get; private set; }
        public CoreProcessModel CoreProcessModel { get; private set; }
        public FieldModel FieldModel { get; private set; }
        public HandlingModel HandlingModel { get; private set; }
        public HeartbeatRegistryModel HeartbeatRegistryModel { get; private set; }
        public HighlightModel HighlightModel { get; private set; }
        public HintModel HintModel { get; private set; }
        public InputModel InputModel { get; private set; }
        public InputSelectionModel InputSelectionModel { get; private set; }
        public PlayerActivityModel PlayerActivityModel { get; private set; }
        public PoolModel PoolModel { get; private set; }
        public PowerUpModel PowerUpModel { get; private set; }
        public GameSettingsModel GameSettingsModel { get; private set; }
        public GameCacheModel GameCacheModel { get; private set; }
        public GameProgressModel GameProgressModel { get; private set; }
        public GameStateModel GameStateModel { get; private set; }
        public TaskRegistryModel TaskRegistryModel { get; private set; }
        public TutorialModel TutorialModel { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Calling Initialize again builds fresh instances and initializes them. The previous
        /// models are simply replaced, and no Release is called on them here.
        /// </summary>
        public void Initialize()
        {
            ActorRegistryModel = new ActorRegistryModel(_gameContext);
            AnimationRegistryModel = new AnimationRegistryModel(_gameContext);
            AssetLibraryModel = new AssetLibraryModel(_gameContext);
            BindingModel = new BindingModel(_gameContext);
            CoreModel = new CoreModel(_gameContext);
            CoreProcessModel = new CoreProcessModel(_gameContext);
            FieldModel = new FieldModel(_gameContext);
            HandlingModel = new HandlingModel(_gameContext);
            HeartbeatRegistryModel = new HeartbeatRegistryModel(_gameContext);
            HighlightModel = new HighlightModel(_gameContext);
            HintModel = new HintModel(_gameContext);
            InputModel = new InputModel(_gameContext);
            InputSelectionModel = new InputSelectionModel(_gameContext);
            PlayerActivityModel = new PlayerActivityModel(_gameContext);
            PoolModel = new PoolModel(_gameContext);
            PowerUpModel = new PowerUpModel(_gameContext);
            GameSettingsModel = new GameSettingsModel(_gameContext);
            GameCacheModel = new GameCacheModel(_gameContext);
            GameProgressModel = new GameProgressModel(_gameContext);
            GameStateModel = new GameStateModel(_gameContext);
            TaskRegistryModel = new TaskRegistryModel(_gameContext);
            TutorialModel = new TutorialModel(_gameContext);

            // Initialization waits for this loop so that, by the time any model's Initialize runs,
            // every property above holds this round's instance. A model constructor, by contrast,
            // sees only the models assigned before it in the list above.
            foreach (var model in All())
            {
                model.Initialize();
            }
        }

        /// <summary>
        /// Releases in the same order as Initialize, not in reverse. Calling it before Initialize
        /// fails with a NullReferenceException, because All() then holds null entries.
        /// </summary>
        public void Release()
        {
            foreach (var model in All())
            {
                model.Release();
            }
        }

        /// <summary>
        /// Builds a new array on each call, listing the models in construction order. A model added
        /// to the scope must be constructed in Initialize and also listed here, or it never
        /// receives Initialize or Release. Its type must derive from ModelBase for the array to
        /// compile.
        /// </summary>
        private Modules.Game.Core.Model.Base.ModelBase[] All()
        {
            return new Modules.Game.Core.Model.Base.ModelBase[]
            {
                ActorRegistryModel, AnimationRegistryModel, AssetLibraryModel, BindingModel, CoreModel, CoreProcessModel, FieldModel, HandlingModel, HeartbeatRegistryModel, HighlightModel, HintModel, InputModel, InputSelectionModel, PlayerActivityModel, PoolModel, PowerUpModel, GameSettingsModel, GameCacheModel, GameProgressModel, GameStateModel, TaskRegistryModel, TutorialModel
            };
        }

        #endregion
    }
}
