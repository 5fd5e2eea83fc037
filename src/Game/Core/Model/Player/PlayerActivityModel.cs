/*
 * Tracks the player's turn number, the time of the last activity and whether inactivity has been
 * flagged. Other code writes these values through the setters. Every lifecycle method ends in
 * Reset, which sets them back to 0, 0.0 and false.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Player
{
    public class PlayerActivityModel : ModelBase
    {
        private int _turnNumber;
        /// <summary>
        /// A plain float; which clock it is measured on is decided by the code that writes it.
        /// </summary>
        private float _lastActivityTime;
        private bool _isInactivityOccurred;


        public PlayerActivityModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public int TurnNumber
        {
            get { return _turnNumber; }
            set { _turnNumber = value; }
        }


        public float LastActivityTime
        {
            get { return _lastActivityTime; }
            set { _lastActivityTime = value; }
        }


        public bool IsInactivityOccurred
        {
            get { return _isInactivityOccurred; }
            set { _isInactivityOccurred = value; }
        }

        #endregion


        #region Public members

        public override void Initialize()
        {
            Release();
        }


        public override void Reset()
        {
            _turnNumber = 0;
            _lastActivityTime = 0.0f;
            _isInactivityOccurred = false;
        }


        public override void Release()
        {
            Reset();
        }

        #endregion
    }
}
