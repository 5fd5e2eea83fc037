using Modules.Game.Core.Controller.Command;
using Modules.Game.Core.Mediator.Game;

namespace Modules.Game.Core.Context.Scope
{
    /// <summary>
    /// The listeners of the game's request signals: the event mediator that routes each result to
    /// the next request, and the commands that carry the requests out.
    /// </summary>
    public class GameCommandScope
    {
        private readonly GameContext _gameContext;
        private CommandBase[] _commands;

        public GameCommandScope(GameContext gameContext)
        {
            _gameContext = gameContext;
        }

        public GameEventMediator GameEventMediator { get; private set; }

        public void Initialize()
        {
            GameEventMediator = new GameEventMediator(_gameContext);
            GameEventMediator.Initialize();

            _commands = new CommandBase[]
            {
                new GameFlowCommands(_gameContext),
                new CoreProcessCommands(_gameContext),
                new HandlingCommands(_gameContext),
                new InputCommands(_gameContext),
                new TutorialCommands(_gameContext)
            };
            foreach (var command in _commands)
            {
                command.Initialize();
            }
        }

        public void Release()
        {
            foreach (var command in _commands)
            {
                command.Release();
            }
            GameEventMediator.Release();
        }
    }
}
