/*
 * Holds results coming back from core processing. There is a queue of CoreProcessPacket results
 * and one slot for the latest packet of each kind: fill, input, possible steps, shuffle and
 * packages. The slots are set and read by other code through the setters. Initialize creates the
 * queue, Reset empties it and sets every slot to null, and Release also drops the queue.
 */
using Common.Tools.Collections.Queue;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Core.Packet.Base;
using Modules.Game.Core.Data.Objects.Core.Packet.Impl;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Core
{
    public class CoreProcessModel : ModelBase
    {
        #region Variables

        #region Backing variables

        /// <summary>
        /// Exists only between Initialize and Release; the getter returns null before and after.
        /// </summary>
        private SynchronizedQueue<CoreProcessPacket> _resultPackets;

        /// <summary>
        /// These five slots start as null and keep their last packet until Reset. Nothing here
        /// checks whether a packet is stale.
        /// </summary>
        private CoreFillPacket _fillPacket;

        private CoreInputPacket _inputPacket;

        private CorePossibleStepsPacket _possibleStepsPacket;

        private CoreShufflePacket _shufflePacket;

        private CorePackagesPacket _packagesPacket;

        #endregion

        #endregion

        #region Constructors

        public CoreProcessModel(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Getters/Setters

        public SynchronizedQueue<CoreProcessPacket> ResultPackets
        {
            get { return _resultPackets; }
        }

        public CoreFillPacket FillPacket
        {
            get { return _fillPacket; }
            set { _fillPacket = value; }
        }

        public CoreInputPacket InputPacket
        {
            get { return _inputPacket; }
            set { _inputPacket = value; }
        }

        public CorePossibleStepsPacket PossibleStepsPacket
        {
            get { return _possibleStepsPacket; }
            set { _possibleStepsPacket = value; }
        }

        public CoreShufflePacket ShufflePacket
        {
            get { return _shufflePacket; }
            set { _shufflePacket = value; }
        }

        public CorePackagesPacket PackagesPacket
        {
            get { return _packagesPacket; }
            set { _packagesPacket = value; }
        }

        #endregion

        #region Initialize/Release

        public override void Initialize()
        {
            // Release runs first, so calling Initialize again discards the earlier queue and any
            // stored packets.
            Release();

            _resultPackets = new SynchronizedQueue<CoreProcessPacket>();
        }

        /// <summary>
        /// The queue is emptied but keeps its instance, while each packet slot is set to null.
        /// </summary>
        public override void Reset()
        {
            if (_resultPackets != null)
            {
                _resultPackets.Clear();
            }

            _fillPacket = null;
            _inputPacket = null;
            _possibleStepsPacket = null;
            _shufflePacket = null;
            _packagesPacket = null;
        }

        public override void Release()
        {
            Reset();

            // Needs no separate clear, because Reset above has already emptied the queue.
            _resultPackets = null;
        }

        #endregion
    }
}
