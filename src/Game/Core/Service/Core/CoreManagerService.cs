/*
 * Drains the core process result queue each frame and passes each packet on. It stores the packet
 * in the matching slot of _coreProcessModel, then dispatches the success signal for that packet
 * type. Update is the only hook with work to do; LateUpdate and FixedUpdate are empty. The model
 * is written before the signal fires, so listeners can read the packet from the signal argument or
 * from the model. Match, booster and firework results share one PackagesPacket slot, so each new
 * one replaces the one before.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Core.Packet.Base;
using Modules.Game.Core.Data.Objects.Core.Packet.Impl;
using Modules.Game.Core.Data.Objects.Core.Packet.Types;
using Modules.Game.Core.Data.Objects.Entity.Api;
using Modules.Game.Core.Service.Base;
using Common.Tools.Collections.Queue;

namespace Modules.Game.Core.Service.Core
{
    public class CoreManagerService : ServiceBase, IUpdatableEntity
    {
        #region Constructor

        public CoreManagerService(GameContext gameContext)
            : base(gameContext) {
        }

        #endregion

        #region IUpdatableEntity Implemented

        public void Update() {
            UpdateResultPackets();
        }

        public void LateUpdate() {
        }

        public void FixedUpdate() {
        }

        #endregion

        #region Private

        #region Result packets

        /// <summary>
        /// Loops until Count reaches zero within this single call, so every queued result is
        /// handled in the same frame, including any added while draining. A failed TryDequeue just
        /// checks Count again.
        /// </summary>
        private void UpdateResultPackets() {
            var queue = _coreProcessModel.ResultPackets;
            while (queue.Count != 0) {
                CoreProcessPacket packet;
                if (queue.TryDequeue(out packet)) {
                    HandleResultPacket(packet);
                }
            }
        }

        /// <summary>
        /// Casts by PacketType. A packet whose class does not match its PacketType throws
        /// InvalidCastException. Types not listed are dequeued and dropped without a signal.
        /// </summary>
        private void HandleResultPacket(CoreProcessPacket packet) {
            switch (packet.PacketType) {
                case CoreProcessPacketType.Fill:
                    HandleFillPacket((CoreFillPacket)packet);
                    break;
                case CoreProcessPacketType.Input:
                    HandleInputPacket((CoreInputPacket) packet);
                    break;
                case CoreProcessPacketType.PossibleSteps:
                    HandlePossibleMatchStepsPacket((CorePossibleStepsPacket) packet);
                    break;
                case CoreProcessPacketType.Shuffle:
                    HandleShufflePacket((CoreShufflePacket)packet);
                    break;
                case CoreProcessPacketType.ActionMatches:
                    HandleMatchesPacket((CorePackagesPacket)packet);
                    break;
                case CoreProcessPacketType.ActionBoosters:
                    HandleBoostersPacket((CorePackagesPacket)packet);
                    break;
                case CoreProcessPacketType.ActionFireworks:
                    HandleFireworksPacket((CorePackagesPacket)packet);
                    break;
            }
        }

        /// <summary>
        /// Storing before dispatching keeps the model current for any listener that reads it in
        /// response to the signal.
        /// </summary>
        private void HandleFillPacket(CoreFillPacket packet) {
            _coreProcessModel.FillPacket = packet;
            _fillProcessSuccessSignal.Dispatch(packet);
        }

        private void HandleInputPacket(CoreInputPacket packet) {
            _coreProcessModel.InputPacket = packet;
            _inputProcessSuccessSignal.Dispatch(packet);
        }

        private void HandlePossibleMatchStepsPacket(CorePossibleStepsPacket packet) {
            _coreProcessModel.PossibleStepsPacket = packet;
            _possibleStepsProcessSuccessSignal.Dispatch(packet);
        }

        private void HandleShufflePacket(CoreShufflePacket packet) {
            _coreProcessModel.ShufflePacket = packet;
            _shuffleProcessSuccessSignal.Dispatch(packet);
        }

        /// <summary>
        /// The three package handlers differ only in the signal they dispatch; all of them
        /// overwrite the shared PackagesPacket.
        /// </summary>
        private void HandleMatchesPacket(CorePackagesPacket packet) {
            _coreProcessModel.PackagesPacket = packet;
            _matchesProcessSuccessSignal.Dispatch(packet);
        }

        private void HandleBoostersPacket(CorePackagesPacket packet) {
            _coreProcessModel.PackagesPacket = packet;
            _boostersProcessSuccessSignal.Dispatch(packet);
        }

        private void HandleFireworksPacket(CorePackagesPacket packet) {
            _coreProcessModel.PackagesPacket = packet;
            _fireworksProcessSuccessSignal.Dispatch(packet);
        }

        #endregion

        #endregion
    }
}
