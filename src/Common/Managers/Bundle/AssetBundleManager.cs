/*
 * Downloads asset bundles and a text config with WWW, running each download as a coroutine on the
 * AppContext singleton. Each bundle that loads is recorded as a LoadedAssetBundle in a list until
 * UnloadAssetBundles or Release frees it. A set of bundles is fetched one after another by
 * chaining success callbacks. A shared progress field reports the current download's fraction.
 * Initialize must run before any bundle load so the list exists.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Common.Tools.Singleton;
using Modules.App.Context;
using System.Collections;


namespace Common.Managers.Bundle
{
    public class AssetBundleManager 
    {
        List<LoadedAssetBundle> _loadedAssets;
        /// <summary>
        /// -1 means no download in progress; it is reset only on success, so after an error the
        /// last progress value remains.
        /// </summary>
        float _downloadProgress = -1.0f;

        public float DownloadProgress { get { return this._downloadProgress; } }
		
		public List<LoadedAssetBundle> LoadedAssets { get { return this._loadedAssets; } }

        public void Initialize()
        {
            this._loadedAssets = new List<LoadedAssetBundle>();
        }

        public void Release()
        {
            this.UnloadAssetBundles();

            this._loadedAssets = null;
        }

        public bool CheckAssetBundleCaching(ConfigAsset configAsset)
        {
            if (configAsset == null)
            {
                return false;
            }

            // A bundle counts as cached only when both its URL and version match an entry in
            // Unity's cache.
            return Caching.IsVersionCached(configAsset.BundleURL, configAsset.Version);
        }

        public void LoadAssetBundle(ConfigAsset configAsset, Action OnSuccess = null, Action OnFail = null)
        {
            MonoSingleton<Modules.App.Context.AppContext>.Instance.StartCoroutine(this.LoaderAssetBundle(configAsset, OnSuccess, OnFail));
        }

        public void LoadAssetBundles(ConfigAsset[] configAssets, Action callback = null)
        {
            if (configAssets == null || configAssets.Length == 0)
            {
                return;
            }

            // A null or empty array returns here without invoking the callback.
            this.LoadAssetBundlesOrder(0, configAssets, callback);
        }

        public void LoadAssetBundleConfig(string url, Action<string> OnSuccess, Action OnFail)
        {
            MonoSingleton<Modules.App.Context.AppContext>.Instance.StartCoroutine(this.LoaderAssetBundleConfig(url, OnSuccess, OnFail));
        }

        /// <summary>
        /// Unloads all asset bundles;
        /// </summary>
        public void UnloadAssetBundles()
        {
            if (this._loadedAssets == null)
            {
                return;
            }

            foreach (LoadedAssetBundle bundle in this._loadedAssets)
            {
                if (bundle.AssetBundle != null)
                {
                    // Unload(false) frees the bundle data but keeps objects already loaded from
                    // it.
                    bundle.AssetBundle.Unload(false);
                }
            }

            this._loadedAssets.Clear();
        }

        void LoadAssetBundlesOrder(int index, ConfigAsset[] configAssets, Action callback = null)
        {
            if (index >= configAssets.Length)
            {
                if (callback != null)
                {
                    callback();
                }

                return;
            }
            // Only a success callback is passed, so a failed bundle ends the chain; e.g. with
            // three configs, if the second fails, the third is never requested and callback never
            // runs.
            MonoSingleton<Modules.App.Context.AppContext>.Instance.StartCoroutine(this.LoaderAssetBundle(configAssets[index], () =>
            {
                this.LoadAssetBundlesOrder(index + 1, configAssets, callback);
            }));
        }
        IEnumerator LoaderAssetBundle(ConfigAsset configAsset, Action OnSuccess = null, Action OnFail = null)
        {
            if (configAsset == null)
            {
                if (OnFail != null)
                {
                    OnFail();
                }

                yield break;
            }
            // URL plus version lets Unity reuse a cached copy instead of downloading again; the
            // using block disposes the WWW after the bundle reference is taken.
            using (WWW www = WWW.LoadFromCacheOrDownload(configAsset.BundleURL, configAsset.Version))
            {
                // Polls once per frame and publishes progress until the request finishes.
                while (!www.isDone)
                {
                    this._downloadProgress = www.progress;
                    yield return null;
                }

                if (www.error != null)
                {
                    if (OnFail != null)
                    {
                        OnFail();
                    }

                    yield break;
                }

                this._downloadProgress = -1.0f;

                LoadedAssetBundle loadedBundle = new LoadedAssetBundle();

                loadedBundle.AssetBundle = www.assetBundle;
                loadedBundle.Name = configAsset.BundleName;
                loadedBundle.Type = configAsset.Type;

                // Stored before OnSuccess runs, so the callback can already find this bundle in
                // LoadedAssets.
                this._loadedAssets.Add(loadedBundle);
            }
            if (OnSuccess != null)
            {
                OnSuccess();
            }
        }

        IEnumerator LoaderAssetBundleConfig(string url, Action<string> OnSuccess = null, Action OnFail = null)
        {
            using (WWW www = new WWW(url))
            {
                while (!www.isDone)
                {
                    this._downloadProgress = www.progress;
                    yield return null;
                }

                if (www.error != null)
                {
                    if (OnFail != null)
                    {
                        OnFail();
                    }

                    yield break;
                }

                this._downloadProgress = -1.0f;

                if (OnSuccess != null)
                {
                    // The raw response text goes to the caller, which does any parsing.
                    OnSuccess(www.text);
                }
            }
        }
    }

    public class AssetInfo
    {
        public AssetType Type;

        public long Size;

        public string Name;
    }

    /// <summary>
    /// Describes one downloadable bundle: BundleURL and Version key the cache, and BundleName and
    /// Type are copied into the loaded record.
    /// </summary>
    public class ConfigAsset
    {
        public AssetType Type;
        public int Version;
        public int TotalSize;
        public int NumberObjects;
        public string BundleName;
        public string BundleURL;
    }

    /// <summary>
    /// Every typed load helper goes through LoadAsset or LoadAllAssets on the wrapped bundle.
    /// </summary>
    public class LoadedAssetBundle
    {
        public string Name;
        public AssetType Type;
        public AssetBundle AssetBundle;

		public TextAsset LoadTextAsset(string assetName)
		{
			return LoadAsset<TextAsset>(assetName);
		}

		public TextAsset[] LoadAllTextAssets()
		{
			return LoadAllAssets<TextAsset>();
		}

		public Texture2D LoadTexture(string assetName)
		{
			return LoadAsset<Texture2D>(assetName);
		}

		public Texture2D[] LoadAllTextures()
		{
			return LoadAllAssets<Texture2D>();
		}
		
		public AudioClip LoadAudioClip(string assetName)
		{
			return LoadAsset<AudioClip>(assetName);
		}

		public AudioClip[] LoadAllAudioClip()
		{
			return LoadAllAssets<AudioClip>();
		}
		
		public GameObject LoadGameObject(string assetName)
		{
			return LoadAsset<GameObject>(assetName);
		}

		public GameObject[] LoadAllGameObjects()
		{
			return LoadAllAssets<GameObject>();
		}

		public Material LoadMaterial(string assetName)
		{
			return LoadAsset<Material>(assetName);
		}

		public Material[] LoadAllMaterials()
		{
			return LoadAllAssets<Material>();
		}

		public T LoadAsset<T>(string assetName) where T : UnityEngine.Object
		{
			// Names not in the bundle return null rather than attempting a load.
			if (this.AssetBundle.Contains(assetName))
			{
				return this.AssetBundle.LoadAsset<T>(assetName);
			}

			return null;
		}

		public T[] LoadAllAssets<T>() where T : UnityEngine.Object
		{
			// Returns every asset of type T in the bundle, with no name check.
			return this.AssetBundle.LoadAllAssets<T>();
		}
    }
}
