/*
 * Caches a level's tile grid together with a preset package and a target level state. The tile
 * array is supplied to Initialize and has no setter. Reset clears the preset and target state but
 * keeps the tiles, while Release also drops the tile reference.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Model.Base;
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.type;

namespace Modules.Game.Core.Model.State
{
    public class GameCacheModel : ModelBase
    {
        private GTile[,] _tiles;

        private PackageInit _preset;
        private LevelState _targetState;


        public GameCacheModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public GTile[,] Tiles
        {
            get { return _tiles; }
        }


        public PackageInit Preset
        {
            get { return _preset; }
            set { _preset = value; }
        }


        public LevelState TargetState
        {
            get { return _targetState; }
            set { _targetState = value; }
        }

        #endregion


        #region Public members

        /// <summary>
        /// Releases the earlier state, then stores the caller's array reference itself, so later
        /// changes to that array show through Tiles.
        /// </summary>
        public void Initialize(GTile[,] tiles)
        {
            Release();
            _tiles = tiles;
        }


        public override void Reset()
        {
            _preset = null;
            _targetState = LevelState.NO_STATE;
        }


        public override void Release()
        {
            Reset();
            _tiles = null;
        }

        #endregion
    }
}
