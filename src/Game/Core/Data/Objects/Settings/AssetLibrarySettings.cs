/*
 * Serializable holder with one asset library reference for each kind of asset: sprites, prefabs,
 * materials, colors, meshes and vectors.
 */
using System;
using Common.Tools.Asset.Library;

namespace Modules.Game.Core.Data.Objects.Settings
{
    [Serializable]
    public class AssetLibrarySettings
    {
        public SpriteAssetLibrary SpriteAssetLibrary;
        public PrefabAssetLibrary PrefabAssetLibrary;
        public MaterialAssetLibrary MaterialAssetLibrary;
        public ColorAssetLibrary ColorAssetLibrary;
        public MeshAssetLibrary MeshAssetLibrary;
        public VectorAssetLibrary VectorAssetLibrary;
    }
}
