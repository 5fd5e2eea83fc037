/*
 * Owns one instance of each game service and splits their lifecycle into two parts. Initialize
 * constructs all of them with the shared context but starts only HeartbeatService.
 * InitializeGameServices and ReleaseGameServices then start and stop the remaining services
 * through GameServices(), and this can repeat on the same instances without rebuilding them.
 * Release ends both parts, game services first and the heartbeat last. The context assigns this
 * scope to GameContext.ServiceScope only after the model scope has finished initializing.
 */
using Modules.Game.Core.Service.Actor;
using Modules.Game.Core.Service.Animation;
using Modules.Game.Core.Service.AssetLibrary;
using Modules.Game.Core.Service.Binding;
using Modules.Game.Core.Service.Core;
using Modules.Game.Core.Service.Grid;
using Modules.Game.Core.Service.Heartbeat;
using Modules.Game.Core.Service.Task;
using Modules.Game.Core.Service.View;

namespace Modules.Game.Core.Context.Scope
{
    /// <summary>
    /// Every service of the game, created with the context. The heartbeat runs from the start;
    /// the others are set up when a game is initialized, since some read the field model then.
    /// </summary>
    public class GameServiceScope
    {
        private readonly GameContext _gameContext;

        public GameServiceScope(GameContext gameContext)
        {
            _gameContext = gameContext;
        }

        #region Services

        public HeartbeatService HeartbeatService { get; private set; }
        public AssetLibraryService AssetLibraryService { get; private set; }
        public ColorProviderService ColorProviderService { get; private set; }
        public MeshProviderService MeshProviderService { get; private set; }
        public SpriteProviderService SpriteProviderService { get; private set; }
        public VectorProviderService VectorProviderService { get; private set; }
        public BindingService BindingService { get; private set; }
        public GridService GridService { get; private set; }
        public CoreProviderService CoreProviderService { get; private set; }
        public CoreManagerService CoreManagerService { get; private set; }
        public ActorFactoryService ActorFactoryService { get; private set; }
        public ActorContainerService ActorContainerService { get; private set; }
        public ActorManagerService ActorManagerService { get; private set; }
        public ActorProviderService ActorProviderService { get; private set; }
        public TileViewProviderService TileViewProviderService { get; private set; }
        public ElementViewProviderService ElementViewProviderService { get; private set; }
        public AnimationManagerService AnimationManagerService { get; private set; }
        public AnimationProviderService AnimationProviderService { get; private set; }
        public EffectProviderService EffectProviderService { get; private set; }
        public AnimationBuilderService AnimationBuilderService { get; private set; }
        public TaskManagerService TaskManagerService { get; private set; }
        public TaskProviderService TaskProviderService { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Constructs every service, heartbeat included, in one pass. Each constructor can
        /// therefore rely only on services created above it. The game services stay uninitialized
        /// until InitializeGameServices is called.
        /// </summary>
        public void Initialize()
        {
            HeartbeatService = new HeartbeatService(_gameContext);
            AssetLibraryService = new AssetLibraryService(_gameContext);
            ColorProviderService = new ColorProviderService(_gameContext);
            MeshProviderService = new MeshProviderService(_gameContext);
            SpriteProviderService = new SpriteProviderService(_gameContext);
            VectorProviderService = new VectorProviderService(_gameContext);
            BindingService = new BindingService(_gameContext);
            GridService = new GridService(_gameContext);
            CoreProviderService = new CoreProviderService(_gameContext);
            CoreManagerService = new CoreManagerService(_gameContext);
            ActorFactoryService = new ActorFactoryService(_gameContext);
            ActorContainerService = new ActorContainerService(_gameContext);
            ActorManagerService = new ActorManagerService(_gameContext);
            ActorProviderService = new ActorProviderService(_gameContext);
            TileViewProviderService = new TileViewProviderService(_gameContext);
            ElementViewProviderService = new ElementViewProviderService(_gameContext);
            AnimationManagerService = new AnimationManagerService(_gameContext);
            AnimationProviderService = new AnimationProviderService(_gameContext);
            EffectProviderService = new EffectProviderService(_gameContext);
            AnimationBuilderService = new AnimationBuilderService(_gameContext);
            TaskManagerService = new TaskManagerService(_gameContext);
            TaskProviderService = new TaskProviderService(_gameContext);

            // Only the heartbeat is started here. It is also the one service left out of
            // GameServices(), so InitializeGameServices and ReleaseGameServices never touch it.
            HeartbeatService.Initialize();
        }

        /// <summary>
        /// Sets up every service but the heartbeat, in creation order.
        /// </summary>
        public void InitializeGameServices()
        {
            foreach (var service in GameServices())
            {
                service.Initialize();
            }
        }

        /// <summary>
        /// Stops the game services in the same order they were started. The instances and the
        /// heartbeat stay in place, so a later InitializeGameServices call works on the same
        /// objects.
        /// </summary>
        public void ReleaseGameServices()
        {
            foreach (var service in GameServices())
            {
                service.Release();
            }
        }

        /// <summary>
        /// Calls ReleaseGameServices itself, so every game service receives Release here whether or
        /// not InitializeGameServices ran, and again if ReleaseGameServices was already called. The
        /// heartbeat is released last. Before Initialize, the null entries make this throw
        /// NullReferenceException.
        /// </summary>
        public void Release()
        {
            ReleaseGameServices();
            HeartbeatService.Release();
        }

        /// <summary>
        /// Returns a new array on each call, listing every service except HeartbeatService in
        /// construction order. A new game service must be added both to Initialize and to this list
        /// to be started and released, and each entry must derive from ServiceBase.
        /// </summary>
        private Modules.Game.Core.Service.Base.ServiceBase[] GameServices()
        {
            return new Modules.Game.Core.Service.Base.ServiceBase[]
            {
                AssetLibraryService, ColorProviderService, MeshProviderService, SpriteProviderService, VectorProviderService, BindingService, GridService, CoreProviderService, CoreManagerService, ActorFactoryService, ActorContainerService, ActorManagerService, ActorProviderService, TileViewProviderService, ElementViewProviderService, AnimationManagerService, AnimationProviderService, EffectProviderService, AnimationBuilderService, TaskManagerService, TaskProviderService
            };
        }

        #endregion
    }
}
