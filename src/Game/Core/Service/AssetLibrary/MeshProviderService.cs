/*
 * Maps a gem color index to one of the MeshLibrary TileCell keys and fetches that mesh through the
 * asset library service. GetMesh is the shared lookup path for the typed getter.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Const.Assets;
using Modules.Game.Core.Service.Base;
using UnityEngine;

namespace Modules.Game.Core.Service.AssetLibrary
{
    public class MeshProviderService : ServiceBase
    {
        #region Constructor

        public MeshProviderService(GameContext gameContext)
            : base(gameContext) {
        }

        #endregion

        #region Mesh

        public Mesh GetMesh(string key) {
            return _assetLibraryService.GetMesh(key);
        }

        #endregion

        #region Tile meshes

        /// <summary>
        /// The index picks the cell key with the same number, for example 4 gives TileCell4; only 1
        /// to 6 have cases.
        /// </summary>
        public Mesh GetJarFullSpiralMesh(int color) {
            var key = string.Empty;
            switch (color) {
                case 1:
                    key = MeshLibrary.TileCell1;
                    break;
                case 2:
                    key = MeshLibrary.TileCell2;
                    break;
                case 3:
                    key = MeshLibrary.TileCell3;
                    break;
                case 4:
                    key = MeshLibrary.TileCell4;
                    break;
                case 5:
                    key = MeshLibrary.TileCell5;
                    break;
                case 6:
                    key = MeshLibrary.TileCell6;
                    break;
            }
            // The lookup result is returned as is, with no check here.
            var mesh = GetMesh(key);
            return mesh;
        }

        #endregion
    }
}
