/*
 * Gives access to the pool manager held in PoolSettings. Initialize(PoolSettings) drops any
 * earlier reference and then copies the new one, and Release sets it back to null.
 */
using Common.Managers.Pool.Impl;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Pool
{
    public class PoolModel : ModelBase
    {
        private PoolManager _poolManager;


        public PoolModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public PoolManager PoolManager
        {
            get { return _poolManager; }
        }

        #endregion


        #region Public members

        public void Initialize(PoolSettings poolSettings)
        {
            Release();

            _poolManager = poolSettings.PoolManager;
        }


        /// <summary>
        /// This class has no Reset override, so here only Release clears the manager reference.
        /// </summary>
        public override void Release()
        {
            _poolManager = null;
        }

        #endregion
    }
}
