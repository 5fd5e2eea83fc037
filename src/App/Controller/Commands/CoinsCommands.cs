/*
 * Changes the current player's coin count in memory and dispatches PlayerCoinsChangedSignal so the
 * UI can follow; none of these methods sends a server request or saves. SpendCoins delegates both
 * the check and the deduction to PlayerModel, and dispatches only when that succeeds.
 */
using Common.Tools;
using Modules.App.Controller.Commands.Base;
using Modules.App.Data.Users;
using UnityEngine;

namespace Modules.App.Controller.Commands
{
    public class CoinsCommands : CommandsBase
    {
        #region Create

        public CoinsCommands()
        {
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Добавить монетки в интерфейс и не записывать в профиль
        /// </summary>
        public void AddCoins(int value)
        {
            Player player = _appInject.PlayerModel.CurrentPlayer;

            player.Coins += value;

            _appInject.PlayerCoinsChangedSignal.Dispatch(player.Coins);
        }

        /// <summary>
        /// Вычесть монетки в интерфейс и не записывать в профиль
        /// </summary>
        public void RemoveCoins(int value)
        {
            Player player = _appInject.PlayerModel.CurrentPlayer;

            player.Coins -= value;

            // Clamped at zero, e.g. 30 coins minus 50 leaves 0.
            if (player.Coins < 0)
            {
                player.Coins = 0;
            }
            
            _appInject.PlayerCoinsChangedSignal.Dispatch(player.Coins);
        }

        /// <summary>
        /// Проверка на наличие монеток
        /// </summary>
        public bool HasCoinsFor(int value)
        {
            Player player = _appInject.PlayerModel.CurrentPlayer;
            // An equal count is enough: 50 coins covers a cost of 50.
            return player.Coins >= value;
        }

        /// <summary>
        /// Установить количество монеток без сейва
        /// </summary>
        public void SetConins(int value)
        {
            Player player = _appInject.PlayerModel.CurrentPlayer;

            player.Coins = value;

            _appInject.PlayerCoinsChangedSignal.Dispatch(player.Coins);
        }
        
        public bool SpendCoins(int value)
        {
            // PlayerModel decides and applies the deduction; on failure nothing is dispatched and
            // false is returned.
            var isSpend = _appInject.PlayerModel.SpendCoins(value);
            
            if (isSpend)
            {
                Player player = _appInject.PlayerModel.CurrentPlayer;

                _appInject.PlayerCoinsChangedSignal.Dispatch(player.Coins);
                
                return true;
            }

            return false;
        }
        #endregion
    }
}
