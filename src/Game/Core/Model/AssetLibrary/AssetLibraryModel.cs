/*
 * Holds references to six asset libraries taken from AssetLibrarySettings, so other code can reach
 * them through one model. Initialize copies the references from the settings and Release sets them
 * to null. The model does not build, fill or release the libraries themselves.
 */
using Common.Tools.Asset.Library;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.AssetLibrary
{
    public class AssetLibraryModel : ModelBase
    {
        #region Variables
        #region Backing variables

        private PrefabAssetLibrary _prefabAssetLibrary;

        private SpriteAssetLibrary _spriteAssetLibrary;

        private MaterialAssetLibrary _materialAssetLibrary;

        private ColorAssetLibrary _colorAssetLibrary;

        private MeshAssetLibrary _meshAssetLibrary;

        private VectorAssetLibrary _vectorAssetLibrary;

        #endregion
        #endregion

        #region Constructors

        public AssetLibraryModel(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Getters/Setters

        public PrefabAssetLibrary PrefabAssetLibrary
        {
            get { return _prefabAssetLibrary; }
        }

        public SpriteAssetLibrary SpriteAssetLibrary
        {
            get { return _spriteAssetLibrary; }
        }

        public MaterialAssetLibrary MaterialAssetLibrary
        {
            get { return _materialAssetLibrary; }
        }

        public ColorAssetLibrary ColorAssetLibrary
        {
            get { return _colorAssetLibrary; }
        }

        public MeshAssetLibrary MeshAssetLibrary
        {
            get { return _meshAssetLibrary; }
        }

        public VectorAssetLibrary VectorAssetLibrary
        {
            get { return _vectorAssetLibrary; }
        }

        #endregion

        #region Initialize/Release

        /// <summary>
        /// This overloads rather than overrides the base Initialize. The parameterless Initialize
        /// stays empty, so this version must be called with settings. Release runs first, so null
        /// settings throws after the old references are already cleared.
        /// </summary>
        public void Initialize(AssetLibrarySettings assetLibrarySettings)
        {
            Release();

            _prefabAssetLibrary = assetLibrarySettings.PrefabAssetLibrary;
            _spriteAssetLibrary = assetLibrarySettings.SpriteAssetLibrary;
            _materialAssetLibrary = assetLibrarySettings.MaterialAssetLibrary;
            _colorAssetLibrary = assetLibrarySettings.ColorAssetLibrary;
            _meshAssetLibrary = assetLibrarySettings.MeshAssetLibrary;
            _vectorAssetLibrary = assetLibrarySettings.VectorAssetLibrary;
        }

        /// <summary>
        /// Only references are cleared; nothing is called on the libraries. Reset is not
        /// overridden, so Reset leaves all six references in place.
        /// </summary>
        public override void Release()
        {
            _prefabAssetLibrary = null;
            _spriteAssetLibrary = null;
            _materialAssetLibrary = null;
            _colorAssetLibrary = null;
            _meshAssetLibrary = null;
            _vectorAssetLibrary = null;
        }

        #endregion
    }
}
