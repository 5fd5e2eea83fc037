/*
 * Caches assets from loaded bundles in one name-keyed dictionary per asset kind. Initialize must
 * run first: it creates the dictionaries, and before it (or after Release) both GatherAssets and
 * the getters hit null dictionaries. GatherAssets reads each bundle's "Elements" text asset as a
 * JSON array of AssetInfo and loads every listed asset into the dictionary for its type. The
 * getters then return the asset by name, or null for an unknown name.
 */
using System.Collections.Generic;
using Common.Managers.Bundle;
using Modules.App.Models.Base;
using Newtonsoft.Json;
using UnityEngine;

namespace Modules.App.Models
{
    public class AssetModel : ModelBase
    {
        /// <summary>
        /// Keyed by the asset Name from the bundle's "Elements" list, so names must be unique
        /// within each dictionary across all gathered bundles.
        /// </summary>
        public Dictionary<string, TextAsset> DicTextAssets;
        public Dictionary<string, Texture2D> DicTexture;
        public Dictionary<string, AudioClip> DicAudionClips;
        public Dictionary<string, GameObject> DicGameObject;
        public Dictionary<string, Material>  DicMaterial;
        /// <summary>
        /// Neither field is filled by Initialize or GatherAssets; outside code assigns them.
        /// </summary>
        public ConfigAsset[] ConfigAssets;
        public List<LoadedAssetBundle> LoadedAssets;
        
        public AssetModel()
        {
        }
        
        public void Initialize()
        {
            DicTextAssets = new Dictionary<string, TextAsset>();
            DicTexture = new Dictionary<string, Texture2D>();
            DicAudionClips = new Dictionary<string, AudioClip>();
            DicGameObject = new Dictionary<string, GameObject>();
            DicMaterial = new Dictionary<string, Material>();
        }

        public void Release()
        {
            DicTextAssets = null;
            DicTexture = null;
            DicAudionClips = null;
            DicGameObject = null;
            DicMaterial = null;
        }

        /// <summary>
        /// A bundle with no "Elements" text asset is skipped; a null list argument throws when the
        /// foreach starts.
        /// </summary>
        public void GatherAssets(List<LoadedAssetBundle> loadedAssets)
        {
            foreach (var loadedAsset in loadedAssets)
            {
                var assetInfoData = loadedAsset.LoadTextAsset("Elements");
                if (assetInfoData != null)
                {
                    var assetInfo = JsonConvert.DeserializeObject<AssetInfo[]>(assetInfoData.text);
                    FillDictionaries(loadedAsset, assetInfo);
                }
            }
        }
       
        /// <summary>
        /// Returns null rather than throwing for a name that was never gathered.
        /// </summary>
        public TextAsset GetTextAsset(string assetName)
        {
            if (DicTextAssets.ContainsKey(assetName))
            {
                return DicTextAssets[assetName];
            }
            return null;
        }
        
        public Texture2D GetTexture(string assetName)
        {
            if (DicTexture.ContainsKey(assetName))
            {
                return DicTexture[assetName];
            }
            return null;
        }
        
        public AudioClip GetAudionClip(string assetName)
        {
            if (DicAudionClips.ContainsKey(assetName))
            {
                return DicAudionClips[assetName];
            }
            return null;
        }
        
        public GameObject GetGameObject(string assetName)
        {
            if (DicGameObject.ContainsKey(assetName))
            {
                return DicGameObject[assetName];
            }
            return null;
        }
        
        public Material GetMaterial(string assetName)
        {
            if (DicMaterial.ContainsKey(assetName))
            {
                return DicMaterial[assetName];
            }
            return null;
        }

        /// <summary>
        /// Matches a config entry to a loaded bundle by BundleName; returns false when LoadedAssets
        /// is null or empty.
        /// </summary>
        private bool IsLoadedAssetBundle(ConfigAsset configAsset)
        {
            if (LoadedAssets == null || LoadedAssets.Count == 0)
            {
                return false;
            }

            foreach (var loadedAsset in LoadedAssets)
            {
                if (loadedAsset.Name == configAsset.BundleName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses Dictionary.Add, so a name already present in that dictionary, even from another
        /// bundle, throws ArgumentException. Types with no case are ignored.
        /// </summary>
        private void FillDictionaries(LoadedAssetBundle loadedAsset, AssetInfo[] assetInfo)
        {
            for (int i = 0; i < assetInfo.Length; i++)
            {
                switch (assetInfo[i].Type)
                {
                    case AssetType.TextAsset:
                        DicTextAssets.Add(assetInfo[i].Name, loadedAsset.LoadTextAsset(assetInfo[i].Name));
                        break;
                    case AssetType.Texture2D:
                        DicTexture.Add(assetInfo[i].Name, loadedAsset.LoadTexture(assetInfo[i].Name));
                        break;
                    case AssetType.AudioClip:
                        DicAudionClips.Add(assetInfo[i].Name, loadedAsset.LoadAudioClip(assetInfo[i].Name));
                        break;
                    case AssetType.GameObject:
                        DicGameObject.Add(assetInfo[i].Name, loadedAsset.LoadGameObject(assetInfo[i].Name));
                        break;
                    case AssetType.Material:
                        DicMaterial.Add(assetInfo[i].Name, loadedAsset.LoadMaterial(assetInfo[i].Name));
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
