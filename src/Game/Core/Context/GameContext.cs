using Modules.Game.Core.Context.Scope;
using Modules.Game.Core.Context.Scope.Signals;

namespace Modules.Game.Core.Context
{
    /// <summary>
    /// Holds the game module's scopes. They are set up in the order the code needs: signals,
    /// models, services, then the commands and mediators that listen to the signals; and released
    /// in the reverse order.
    /// </summary>
    public class GameContext
    {
        #region Scopes

        public GameSignalScope SignalScope { get; private set; }
        public EventSignalScope EventSignalScope { get; private set; }
        public GameModelScope ModelScope { get; private set; }
        public GameServiceScope ServiceScope { get; private set; }
        public GameCommandScope CommandScope { get; private set; }

        #endregion

        #region Methods

        public void Initialize()
        {
            SignalScope = new GameSignalScope();
            SignalScope.Initialize();

            EventSignalScope = new EventSignalScope();
            EventSignalScope.Initialize();

            ModelScope = new GameModelScope(this);
            ModelScope.Initialize();

            ServiceScope = new GameServiceScope(this);
            ServiceScope.Initialize();

            CommandScope = new GameCommandScope(this);
            CommandScope.Initialize();
        }

        public void Release()
        {
            CommandScope.Release();
            ServiceScope.Release();
            ModelScope.Release();
            EventSignalScope.Release();
            SignalScope.Release();
        }

        #endregion
    }
}
