/*
 * Gives game code key-based access to shared assets. Each getter reads one typed library from the
 * asset library model (prefabs, sprites, materials, colors, meshes or vectors) and passes the key
 * straight to its lookup method.
 */
using Common.Tools.Asset.Library;
using Modules.Game.Core.Context;
using Modules.Game.Core.Service.Base;
using UnityEngine;

namespace Modules.Game.Core.Service.AssetLibrary
{
    public class AssetLibraryService : ServiceBase
    {
        public AssetLibraryService( GameContext gameContext ) : base( gameContext ) {}
        
        /// <summary>
        /// The library is fetched from the model on every call rather than cached, so a library
        /// swapped on the model is used from the next lookup on.
        /// </summary>
        public Transform GetPrefab( string key )
        {
            PrefabAssetLibrary prefabAssetLibrary = _assetLibraryModel.PrefabAssetLibrary;
            return prefabAssetLibrary.GetPrefab( key );
        }
        
        
        public Sprite GetSprite( string key )
        {
            SpriteAssetLibrary spriteAssetLibrary = _assetLibraryModel.SpriteAssetLibrary;
            return spriteAssetLibrary.GetSprite( key );
        }
        
        
        public Material GetMaterial( string key )
        {
            MaterialAssetLibrary materialAssetLibrary = _assetLibraryModel.MaterialAssetLibrary;
            return materialAssetLibrary.GetMaterial( key );
        }
        

        /// <summary>
        /// Returns a Color value, not a reference; what an unknown key yields is decided by the
        /// library.
        /// </summary>
        public Color GetColor( string key )
        {
            ColorAssetLibrary colorAssetLibrary = _assetLibraryModel.ColorAssetLibrary;
            return colorAssetLibrary.GetColor( key );
        }
        
        
        public Mesh GetMesh( string key )
        {
            MeshAssetLibrary meshAssetLibrary = _assetLibraryModel.MeshAssetLibrary;
            return meshAssetLibrary.GetMesh( key );
        }
        
        
        /// <summary>
        /// Returns a Vector3 value looked up by key, in the same way as the other getters.
        /// </summary>
        public Vector3 GetVector( string key )
        {
            VectorAssetLibrary vectorAssetLibrary = _assetLibraryModel.VectorAssetLibrary;
            return vectorAssetLibrary.GetVector( key );
        }
    }
}
