using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game;
using m3core.v3.game.api;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Core.Packet.Base;
using Modules.Game.Core.Data.Objects.Core.Packet.Impl;
using Modules.Game.Core.Data.Objects.Core.Packet.Types;
using Modules.Game.Core.Data.Objects.VO.Initialize;
using Modules.Game.Core.Data.Types.Enum.Input;

namespace Modules.Game.Core.Controller.Command
{
    /// <summary>
    /// Carries the process requests out on the core, one step each (fill, input, matches,
    /// boosters, fireworks, possible steps, shuffle), and queues each result packet for the core
    /// manager to hand on at its next update. The target check answers from the core's target and
    /// the packages of the last step that produced any.
    /// </summary>
    public class CoreProcessCommands : CommandBase
    {
        private List<IPackage> _pendingPackages;
        private LevelState _completedState;

        public CoreProcessCommands(GameContext gameContext) : base(gameContext)
        {
        }

        private CoreLoop Loop => _coreModel.CoreLoop;
        private ITarget Target => _coreModel.CoreLogic.target;

        public override void Initialize()
        {
            _initializeGameSignal.AddListener(InitializeGame);
            _processFillSignal.AddListener(ProcessFill);
            _processInputSignal.AddListener(ProcessInput);
            _processMatchesSignal.AddListener(ProcessMatches);
            _processBoostersSignal.AddListener(ProcessBoosters);
            _processFireworksSignal.AddListener(ProcessFireworks);
            _processPossibleStepsSignal.AddListener(ProcessPossibleSteps);
            _processShuffleSignal.AddListener(ProcessShuffle);
            _checkGameTargetStateSignal.AddListener(CheckGameTargetState);
        }

        public override void Release()
        {
            _initializeGameSignal.RemoveListener(InitializeGame);
            _processFillSignal.RemoveListener(ProcessFill);
            _processInputSignal.RemoveListener(ProcessInput);
            _processMatchesSignal.RemoveListener(ProcessMatches);
            _processBoostersSignal.RemoveListener(ProcessBoosters);
            _processFireworksSignal.RemoveListener(ProcessFireworks);
            _processPossibleStepsSignal.RemoveListener(ProcessPossibleSteps);
            _processShuffleSignal.RemoveListener(ProcessShuffle);
            _checkGameTargetStateSignal.RemoveListener(CheckGameTargetState);
        }

        private void InitializeGame(InitializeGameVO payload)
        {
            _pendingPackages = null;
            _completedState = LevelState.NO_STATE;
        }

        #region Process

        private void ProcessFill()
        {
            Enqueue(new CoreFillPacket { PacketType = CoreProcessPacketType.Fill, FillInstructions = Loop.fill() });
        }

        private void ProcessInput(int[] ids, PVector2[] coords, CoreInputType inputType)
        {
            TypePower power = inputType == CoreInputType.Swap ? TypePower.NONE : _powerUpModel.ActivePowerUp;
            TypeInputResult result = Loop.input(power, ids, coords);
            Enqueue(new CoreInputPacket
            {
                PacketType = CoreProcessPacketType.Input,
                InputIds = ids,
                InputCoords = coords,
                InputType = inputType,
                InputResult = result
            });
        }

        private void ProcessMatches()
        {
            EnqueuePackages(CoreProcessPacketType.ActionMatches, Loop.matches());
        }

        private void ProcessBoosters()
        {
            EnqueuePackages(CoreProcessPacketType.ActionBoosters, Loop.boosters());
        }

        private void ProcessFireworks()
        {
            EnqueuePackages(CoreProcessPacketType.ActionFireworks, Loop.fireworks());
        }

        private void ProcessPossibleSteps()
        {
            Enqueue(new CorePossibleStepsPacket { PacketType = CoreProcessPacketType.PossibleSteps, PossibleSteps = Loop.possibleSteps() });
        }

        private void ProcessShuffle()
        {
            List<GElement> elements = Loop.shuffle();
            Enqueue(new CoreShufflePacket
            {
                PacketType = CoreProcessPacketType.Shuffle,
                ShuffleElements = elements,
                IsPossibleShuffle = elements != null
            });
        }

        private void EnqueuePackages(CoreProcessPacketType packetType, List<IPackage> packages)
        {
            _pendingPackages = packages;
            Enqueue(new CorePackagesPacket { PacketType = packetType, Packages = packages });
        }

        private void Enqueue(CoreProcessPacket packet)
        {
            _coreProcessModel.ResultPackets.Enqueue(packet);
        }

        #endregion

        #region Target

        /// <summary>
        /// Playing on, the packages are handled or the player gets a turn; with the goals met the
        /// packages, then the boosters left and the fireworks are played out (the completion is told
        /// once per state: FIREWORK while moves are left, COMPLETE once they are spent); with the moves gone
        /// the packages are still handled (they may meet the goals) before the game fails, and a
        /// field that could not be shuffled fails at once.
        /// </summary>
        private void CheckGameTargetState()
        {
            List<IPackage> packages = _pendingPackages ?? new List<IPackage>();
            _pendingPackages = null;

            LevelState state = Loop.checkTarget();
            _gameCacheModel.TargetState = state;
            _gameContext.EventSignalScope.GameTargetStateCheckedSignal.Dispatch(Target);

            switch (state)
            {
                case LevelState.COMPLETE:
                case LevelState.FIREWORK:
                    _gameStateModel.NeedFireworks = state == LevelState.FIREWORK;
                    if (_completedState != state)
                    {
                        _completedState = state;
                        _gameContext.EventSignalScope.GameTargetCompletedSignal.Dispatch(Target, state);
                    }
                    _gameSuccessCompletionSignal.Dispatch(packages);
                    break;

                case LevelState.NO_MORE_MOVES:
                case LevelState.FAIL:
                    bool finish = state == LevelState.NO_MORE_MOVES;
                    if (packages.Count == 0 || finish)
                    {
                        _gameContext.EventSignalScope.GameTargetFailedSignal.Dispatch(Target, state);
                    }
                    _gameFailureCompletionSignal.Dispatch(packages, finish);
                    break;

                default:
                    _gameStillPlayingSignal.Dispatch(packages);
                    break;
            }
        }

        #endregion
    }
}
