/*
 * Looks up Vector3 offsets for bombs by mapping a gem color index to a VectorLibrary key and
 * reading the vector through the asset library service, with GetVector as the shared lookup path.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Const.Assets;
using Modules.Game.Core.Service.Base;
using UnityEngine;

namespace Modules.Game.Core.Service.AssetLibrary
{
    public class VectorProviderService : ServiceBase
    {
        #region Constructor

        public VectorProviderService(GameContext gameContext)
            : base(gameContext) {
        }

        #endregion

        #region Vector

        public Vector3 GetVector(string key) {
            return _assetLibraryService.GetVector(key);
        }

        #endregion

        #region Bomb offset vector

        /// <summary>
        /// Example: color 3 gives BombOffsetOragne and color 5 gives BombOffsetRed; only indices 1
        /// to 6 have cases.
        /// </summary>
        public Vector3 GetBombOffsetVector(int color) {
            var key = string.Empty;
            switch (color) {
                case 1:
                    key = VectorLibrary.BombOffsetBlue;
                    break;
                case 2:
                    key = VectorLibrary.BombOffsetGreen;
                    break;
                case 3:
                    key = VectorLibrary.BombOffsetOragne;
                    break;
                case 4:
                    key = VectorLibrary.BombOffsetPink;
                    break;
                case 5:
                    key = VectorLibrary.BombOffsetRed;
                    break;
                case 6:
                    key = VectorLibrary.BombOffsetYellow;
                    break;
            }
            // The offset comes back as stored in the library, with no scaling or changes here.
            return GetVector(key);
        }

        #endregion
    }
}
