namespace Common.Managers.Bundle
{
/// <summary>
/// Kind of asset a bundle entry holds.
/// </summary>
public enum AssetType
{
    AudioClip,
    GameObject,
    Material,
    TextAsset,
    Texture2D
}
}
