/*
 * Keeps one PowerUp record per type in a dictionary, seeded with five types at construction. Each
 * record tracks a permanent Amount, a FreeAmount granted for a single level, an allowed flag and a
 * MaxAmount. Setters create a record for an unknown type, while the plus, minus and transfer
 * methods return false and change nothing for one. The minus methods refuse any change that would
 * take a count below zero. Free amounts can be moved into the permanent amount with
 * TransferFreeToPermanentPowerUp, or cleared with the reset methods.
 */
#region

using System.Collections.Generic;
using Modules.App.Data.Powerups;

#endregion

namespace Modules.App.Models
{
    public class PowerUpModel
    {
        private Dictionary<PowerUpType, PowerUp> _powerUps;

        public PowerUpModel()
        {
            _powerUps = new Dictionary<PowerUpType, PowerUp>();
            // Each type is added once here. Adding the same type again through AddPowerUp would
            // throw, because Dictionary.Add rejects duplicate keys.
            AddPowerUp(PowerUpType.RemoveOne);
            AddPowerUp(PowerUpType.RemoveLine);
            AddPowerUp(PowerUpType.SwapTwo);
            AddPowerUp(PowerUpType.Remove3Area3x3);
			AddPowerUp(PowerUpType.Shuffle);
        }

        public Dictionary<PowerUpType, PowerUp> PowerUps
        {
            get { return _powerUps; }
            set { _powerUps = value; }
        }

        /// <summary>
        /// A type with no record counts as allowed, so a power-up is blocked only by an existing
        /// record whose IsAllowed is false.
        /// </summary>
        public bool IsAllowedPowerUp(PowerUpType power)
        {
            if (_powerUps.ContainsKey(power))
            {
                return _powerUps[power].IsAllowed;
            }
            return true;
        }

        /// <summary>
        /// Returns true when an existing record was updated and false when a new record had to be
        /// created, although the value is stored in both cases.
        /// </summary>
        public bool SetAllowedPowerUp(PowerUpType power, bool value)
        {
            if (_powerUps.ContainsKey(power))
            {
                _powerUps[power].IsAllowed = value;
                return true;
            }
            var powerUp = new PowerUp();
            powerUp.Type = power;
            powerUp.IsAllowed = value;
            _powerUps.Add(power, powerUp);
            return false;
        }

        /// <summary>
        /// Gives the room left below the maximum; for example, MaxAmount 5 and Amount 2 gives 3. An
        /// unknown type gives 0.
        /// </summary>
        public int GetDiffAmountWithMax(PowerUpType power)
        {
            if (_powerUps.ContainsKey(power))
            {
                return _powerUps[power].MaxAmount - _powerUps[power].Amount;
            }
            return 0;
        }

        public int GetAmountPowerUp(PowerUpType power)
        {
            if (_powerUps.ContainsKey(power))
            {
                return _powerUps[power].Amount;
            }
            return 0;
        }

        public void SetAmountPowerUp(PowerUpType power, int value)
        {
            if (_powerUps.ContainsKey(power))
            {
                _powerUps[power].Amount = value;
            }
            else
            {
                var powerUp = new PowerUp();
                powerUp.Type = power;
                powerUp.Amount = value;
                _powerUps.Add(power, powerUp);
            }
        }

        /// <summary>
        /// Adds to Amount without checking it against MaxAmount.
        /// </summary>
        public bool PlusPowerUp(PowerUpType power, int value)
        {
            if (_powerUps.ContainsKey(power))
            {
                _powerUps[power].Amount += value;
                return true;
            }
            return false;
        }

        public bool MinusPowerUp(PowerUpType power, int value)
        {
            if (!_powerUps.ContainsKey(power))
            {
                return false;
            }

            // All or nothing: with Amount 2, taking 3 leaves Amount unchanged and returns false,
            // while taking 2 leaves 0 and returns true.
            if ((_powerUps[power].Amount - value) >= 0)
            {
                _powerUps[power].Amount -= value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Свободное количество бустов - выдаются бусты на 1 level game
        /// </summary>
        /// <param name="power">Power.</param>
        public int GetFullAmountPowerUp(PowerUpType power)
        {
            // The total usable count is permanent plus free; for example, Amount 2 and FreeAmount
            // 1 gives 3.
            if (_powerUps.ContainsKey(power))
            {
                return _powerUps[power].Amount + _powerUps[power].FreeAmount;
            }
            return 0;
        }

        /// <summary>
        /// Свободное количество бустов - выдаются бусты на 1 level game
        /// </summary>
        /// <param name="power">Power.</param>
        public int GetFreeAmountPowerUp(PowerUpType power)
        {
            if (_powerUps.ContainsKey(power))
            {
                return _powerUps[power].FreeAmount;
            }
            return 0;
        }

        /// <summary>
        /// Свободное количество бустов - выдаются бусты на 1 level game
        /// </summary>
        /// <param name="power">Power.</param>
        public void SetFreeAmountPowerUp(PowerUpType power, int value)
        {
            if (_powerUps.ContainsKey(power))
            {
                _powerUps[power].FreeAmount = value;
            }
            else
            {
                var powerUp = new PowerUp();
                powerUp.Type = power;
                powerUp.FreeAmount = value;
                _powerUps.Add(power, powerUp);
            }
        }

        /// <summary>
        /// Свободное количество бустов - выдаются бусты на 1 level game
        /// </summary>
        /// <param name="power">Power.</param>
        public bool PlusFreePowerUp(PowerUpType power, int value)
        {
            if (_powerUps.ContainsKey(power))
            {
                _powerUps[power].FreeAmount += value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Свободное количество бустов - выдаются бусты на 1 level game
        /// </summary>
        /// <param name="power">Power.</param>
        public bool MinusFreePowerUp(PowerUpType power, int value = 1)
        {
            if (!_powerUps.ContainsKey(power))
            {
                return false;
            }

            // By default one free unit is spent. As with permanent amounts, a request larger than
            // FreeAmount changes nothing and returns false.
            if ((_powerUps[power].FreeAmount - value) >= 0)
            {
                _powerUps[power].FreeAmount -= value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Свободное количество бустов - выдаются бусты на 1 level game
        /// </summary>
        /// <param name="power">Power.</param>
        public void ResetFreePowerUp(PowerUpType power)
        {
            SetFreeAmountPowerUp(power, 0);
        }

        /// <summary>
        /// Свободное количество бустов - выдаются бусты на 1 level game
        /// </summary>
        public void ResetAllFreePowerUps()
        {
            // Each record is looked up by its own Type. For records this class creates, that
            // matches the dictionary key, so the loop only updates existing entries and never adds
            // new ones.
            foreach (var pair in _powerUps)
            {
                ResetFreePowerUp(pair.Value.Type);
            }
        }

        /// <summary>
        /// Свободное количество бустов - выдаются бусты на 1 level game
        /// </summary>
        /// <param name="power">Power.</param>
        public bool TransferFreeToPermanentPowerUp(PowerUpType power)
        {
            if (!_powerUps.ContainsKey(power))
            {
                return false;
            }

            // Free units become permanent; for example, Amount 2 and FreeAmount 3 end as Amount 5
            // and FreeAmount 0.
            _powerUps[power].Amount += _powerUps[power].FreeAmount;
            _powerUps[power].FreeAmount = 0;
            return true;
        }

        private void AddPowerUp(PowerUpType type)
        {
            PowerUp powerUp = CreatePowerUp(type);
            _powerUps.Add(type, powerUp);
        }

        /// <summary>
        /// Only Type is set, so counts and flags keep whatever defaults PowerUp gives them.
        /// </summary>
        private PowerUp CreatePowerUp(PowerUpType type)
        {
            var powerup = new PowerUp();
            powerup.Type = type;
            return powerup;
        }
    }
}
