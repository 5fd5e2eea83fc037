using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.Tools.Asset.Library
{
/// <summary>
/// One keyed value of an asset library, as the inspector stores it.
/// </summary>
[Serializable]
public class AssetLibraryEntry<T>
{
    public string Key;
    public T      Value;
}

/// <summary>
/// Asset holding key/value entries set in the inspector; a key that is not there gives the
/// type's default.
/// </summary>
public abstract class AssetLibrary<T> : ScriptableObject
{
    public List<AssetLibraryEntry<T>> Entries = new List<AssetLibraryEntry<T>>();

    protected T Get(string key)
    {
        foreach (AssetLibraryEntry<T> entry in Entries)
        {
            if (entry.Key == key)
            {
                return entry.Value;
            }
        }
        return default(T);
    }
}

public class SpriteAssetLibrary : AssetLibrary<Sprite>
{
    public Sprite GetSprite(string key) { return Get(key); }
}

public class PrefabAssetLibrary : AssetLibrary<Transform>
{
    public Transform GetPrefab(string key) { return Get(key); }
}

public class ColorAssetLibrary : AssetLibrary<Color>
{
    public Color GetColor(string key) { return Get(key); }
}

public class MaterialAssetLibrary : AssetLibrary<Material>
{
    public Material GetMaterial(string key) { return Get(key); }
}

public class MeshAssetLibrary : AssetLibrary<Mesh>
{
    public Mesh GetMesh(string key) { return Get(key); }
}

public class VectorAssetLibrary : AssetLibrary<Vector3>
{
    public Vector3 GetVector(string key) { return Get(key); }
}
}
