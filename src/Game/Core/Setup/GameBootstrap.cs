/*
 * Unity component that creates and owns the game's context. Initialize builds a GameContext, wraps
 * it in a GameProxy and caches its heartbeat service; Release tears them down. While the heartbeat
 * service is set, Unity's Update, LateUpdate and FixedUpdate messages are forwarded to it, so
 * per-frame game logic runs only between Setup and Clear. The two flags stop Setup and Clear from
 * running twice.
 */
using Common.Tools.Behaviour;
using Modules.Game.Core.Context;
using Modules.Game.Core.Proxy;
using Modules.Game.Core.Service.Heartbeat;

namespace Modules.Game.Core.Setup
{
    public class GameBootstrap : CachedBehaviour
    {
        #region Fields

        private GameContext _gameContext;
        private GameProxy _gameProxy;
        private HeartbeatService _heartbeatService;
        private bool _isInitialized;
        private bool _isReleased;

        #endregion
        
        #region Properties

        /// <summary>
        /// Null before Setup and after Clear.
        /// </summary>
        public GameProxy GameProxy => _gameProxy;

        #endregion
        
        #region Methods

        protected override void Initialize()
        {
            base.Initialize();

            Setup();
        }

        protected override void Release()
        {
            Clear();

            base.Release();
        }

        #region Setup & Clear

        /// <summary>
        /// The context must be initialized before the proxy is built on it and before the heartbeat
        /// service is read from its service scope.
        /// </summary>
        public void Setup()
        {
            if (_isInitialized)
            {
                return;
            }
            
            _gameContext = new GameContext();
            _gameContext.Initialize();

            _gameProxy = new GameProxy(_gameContext);

            _heartbeatService = _gameContext.ServiceScope.HeartbeatService;

            _isInitialized = true;
            _isReleased = false;
        }
        
        public void Clear()
        {
            if (_isReleased)
            {
                return;
            }
            
            // The heartbeat reference is dropped first, so the frame callbacks stop forwarding
            // before the context is released.
            _heartbeatService = null;
            _gameProxy = null;

            if (_gameContext != null)
            {
                _gameContext.Release();
            }
            _gameContext = null;

            _isReleased = true;
        }

        #endregion

        #region Heartbeats

        /// <summary>
        /// Unity frame callback; it does nothing until Setup has set the heartbeat service.
        /// </summary>
        private void Update()
        {
            if (_heartbeatService == null)
            {
                return;
            }

            _heartbeatService.Update();
        }

        private void LateUpdate()
        {
            if (_heartbeatService == null)
            {
                return;
            }

            _heartbeatService.LateUpdate();
        }

        private void FixedUpdate()
        {
            if (_heartbeatService == null)
            {
                return;
            }

            _heartbeatService.FixedUpdate();
        }

        #endregion

        #endregion
    }
}
