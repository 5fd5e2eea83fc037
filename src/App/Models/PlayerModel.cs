/*
 * Wraps the current player and applies game rules to its lives and coins. Lives are capped at five
 * and RemoveLife stops at zero. Coins are spent only when the balance covers the cost. It also
 * reports whether the rate-us prompt was last shown on an earlier calendar day.
 */
#region

using System;
using Modules.App.Data.Users;
using Modules.App.Models.Base;

#endregion

namespace Modules.App.Models
{
    public class PlayerModel : ModelBase
    {
        private Player _currentPlayer;

        public PlayerModel()
        {
            _currentPlayer = new Player();
        }

        public Player CurrentPlayer
        {
            get { return _currentPlayer; }
            set { _currentPlayer = value; }
        }

        public bool IsFullLifes()
        {
            return _currentPlayer.Lifes >= 5;
        }

        public int GetLifesToRefill()
        {
            // This can be negative if Lifes is above five; for example, 7 lives gives -2.
            return 5 - _currentPlayer.Lifes;
        }

        public bool AddLife()
        {
            if (IsFullLifes())
            {
                return false;
            }

            _currentPlayer.Lifes++;
            return true;
        }

        public bool RemoveLife()
        {
            if (_currentPlayer.Lifes == 0)
            {
                return false;
            }

            _currentPlayer.Lifes--;
            return true;
        }

        public bool AddLifes(int numberLifes)
        {
            // Fills lives up to the cap of five. For example, 3 lives plus 4 gives 7, which is
            // clamped to 5, and the call still returns true. Only exactly five lives returns
            // false.
            if (_currentPlayer.Lifes == 5)
            {
                return false;
            }

            _currentPlayer.Lifes += numberLifes;
            if (_currentPlayer.Lifes > 5)
            {
                _currentPlayer.Lifes = 5;
            }
            return true;
        }

        
        public bool SpendCoins(int value)
        {
            if ((_currentPlayer.Coins - value) < 0)
            {
                return false;
            }

            _currentPlayer.Coins -= value;
            return true;
        }

        public bool CheckRateUsShowingDate()
        {
            // The stored value is read as a Windows file time converted to local time. Only the
            // dates are compared, so a value from late yesterday still gives a one-day difference
            // and returns true.
            int dayDiff = (DateTime.Now.Date - DateTime.FromFileTime(_currentPlayer.PreviousRatusShowingDate).Date).Days;        
            return dayDiff > 0;
        }
    }
}
