/*
 * Service component that resolves a prefab key to its Transform through a PrefabAssetLibrary
 * assigned in the Inspector, with no caching or null checks of its own.
 */
using Common.Tools.Asset.Library;
using Modules.App.Services.Base;
using UnityEngine;

namespace Modules.App.Services.Resource.Prefabs
{
    public class PrefabProvider : MonoServiceBase
    {
        [SerializeField] private PrefabAssetLibrary _prefabLibrary;
        
        public Transform Get(string key)
        {
            return _prefabLibrary.GetPrefab(key);
        }
    }
}
