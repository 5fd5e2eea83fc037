/*
 * Holds the play field: the stage Transform from FieldSettings and a rectangular grid. The grid is
 * built from the level's row and column counts, with tile size and spacing from the same settings.
 * The grid is exposed as GridBase.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Grid.Base;
using Modules.Game.Core.Data.Objects.Grid.Rect;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Model.Base;
using UnityEngine;

namespace Modules.Game.Core.Model.Field
{
    public class FieldModel : ModelBase
    {
        #region Variables

        #region Backing variables

        private Transform _stage;

        private GridBase _grid;

        #endregion

        #endregion

        #region Constructors

        public FieldModel(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Getters/Setters

        public Transform Stage
        {
            get { return _stage; }
        }


        public GridBase Grid
        {
            get { return _grid; }
        }

        #endregion

        #region Initialize/Release

        /// <summary>
        /// Release runs first, so every call builds a new grid. Example: rowsCount 9 and colsCount
        /// 8 create RectGrid(9, 8, TileSize, TileSpacing). A null fieldSettings throws at the first
        /// read.
        /// </summary>
        public void Initialize(int rowsCount, int colsCount, FieldSettings fieldSettings)
        {
            Release();

            _stage = fieldSettings.Stage;
            _grid = new RectGrid(rowsCount, colsCount, fieldSettings.TileSize, fieldSettings.TileSpacing);
        }

        /// <summary>
        /// Reset is not overridden, so Reset keeps the stage and grid, and only Release clears
        /// them.
        /// </summary>
        public override void Release()
        {
            _stage = null;
            _grid = null;
        }

        #endregion
    }
}
