/*
 * Wraps PowerUpModel with commands that broadcast changes through PlayerPowerupsChangedSignal.
 * Each signal carries the full amount from GetFullAmountPowerUp rather than the permanent or free
 * part alone. Add and spend calls signal only when the model reports success. Spending a permanent
 * power-up also saves the player, while changes to the free pool do not.
 */
namespace Modules.App.Controller.Commands {
	using Modules.App.Controller.Commands.Base;
	using Modules.App.Data.Powerups;

	public class PowerupsCommands : CommandsBase
	{
		public int GetAmountPowerUp(PowerUpType type)
		{
			return _appInject.PowerUpModel.GetAmountPowerUp(type);
		}

		public int GetFreeAmountPowerUp(PowerUpType type)
		{
			return _appInject.PowerUpModel.GetFreeAmountPowerUp(type);
		}

		public int GetFullAmountPowerUp(PowerUpType type)
		{
			return _appInject.PowerUpModel.GetFullAmountPowerUp(type);
		}

		public bool IsAllowedPowerUp(PowerUpType type)
		{
			return _appInject.PowerUpModel.IsAllowedPowerUp(type);
		}

		/// <summary>
		/// Signals only when the model's setter returns true.
		/// </summary>
		public void SetAllowedPowerUp(PowerUpType type, bool value)
		{
			bool flag = this._appInject.PowerUpModel.SetAllowedPowerUp(type, value);
			if (flag)
			{
				this._appInject.PlayerPowerupsAllowedSignal.Dispatch(type, value);
			}
		}

		public void SetAmountPowerUp(PowerUpType type, int value)
		{
			_appInject.PowerUpModel.SetAmountPowerUp(type, value);
			_appInject.PlayerPowerupsChangedSignal.Dispatch(type, GetFullAmountPowerUp(type));
		}

		/// <summary>
		/// Checks the full amount, so a player who holds only free power-ups of this type does not
		/// count as having none.
		/// </summary>
		public bool HasNoPowerUp(PowerUpType type)
		{
			return _appInject.PowerUpModel.GetFullAmountPowerUp(type) == 0;
		}

		public bool AddToPowerUp(PowerUpType type, int value)
		{
			bool flag = _appInject.PowerUpModel.PlusPowerUp(type, value);
			if(flag)
			{
				_appInject.PlayerPowerupsChangedSignal.Dispatch(type, GetFullAmountPowerUp(type));
				return true;
			}

			return false;
		}

		public bool SpendPowerUp(PowerUpType type)
		{
			return SpendPowerUp(type, 1);
		}

		/// <summary>
		/// On success it saves the player, then signals. A failed MinusPowerUp sends nothing and
		/// returns false.
		/// </summary>
		public bool SpendPowerUp(PowerUpType type, int value)
		{
			bool flag = _appInject.PowerUpModel.MinusPowerUp(type, value);
			if (flag)
			{
				_appInject.PlayerCommands.SaveLocalPlayer(true);
                _appInject.PlayerPowerupsChangedSignal.Dispatch(type, GetFullAmountPowerUp(type));
				return true;
			}

			return false;
		}

		public bool AddToFreePowerUp(PowerUpType type, int value)
		{
			bool flag = _appInject.PowerUpModel.PlusFreePowerUp(type, value);
			if (flag)
			{
				_appInject.PlayerPowerupsChangedSignal.Dispatch(type, GetFullAmountPowerUp(type));
				return true;
			}

			return false;
		}

		public void SetFreeAmountPowerUp(PowerUpType type, int value)
		{
			_appInject.PowerUpModel.SetFreeAmountPowerUp(type, value);
			_appInject.PlayerPowerupsChangedSignal.Dispatch(type, GetFullAmountPowerUp(type));
		}

		public bool SpendFreePowerUp(PowerUpType type)
		{
			return SpendFreePowerUp(type, 1);
		}

		public bool SpendFreePowerUp(PowerUpType type, int value)
		{
			bool flag = _appInject.PowerUpModel.MinusFreePowerUp(type, value);
			if (flag)
			{
				_appInject.PlayerPowerupsChangedSignal.Dispatch(type, GetFullAmountPowerUp(type));
				return true;
			}

			return false;
		}

		public void ResetFreePowerUp(PowerUpType power)
		{
			_appInject.PowerUpModel.ResetFreePowerUp(power);
			_appInject.PlayerPowerupsChangedSignal.Dispatch(power, GetFullAmountPowerUp(power));
		}
        
		/// <summary>
		/// Unlike ResetFreePowerUp, no signal is sent.
		/// </summary>
		public void ResetAllFreePowerUps()
		{
			_appInject.PowerUpModel.ResetAllFreePowerUps();
		}

		/// <summary>
		/// Returns the model's result without saving or signalling.
		/// </summary>
		public bool TransferFreeToPermanentPowerUp(PowerUpType power)
		{
			return _appInject.PowerUpModel.TransferFreeToPermanentPowerUp(power);
		}
	}
}
