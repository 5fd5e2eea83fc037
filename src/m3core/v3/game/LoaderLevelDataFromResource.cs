using m3core.v3.impl;
using Newtonsoft.Json;

namespace m3core.v3.game {
/// <summary>
/// Reads game data from the Resources folder: names are relative to it, without extension.
/// Level n is GameData/levels/level_n.
/// </summary>
public static class LoaderLevelDataFromResource {
    private const string LEVEL_PATH = "GameData/levels/level_";

    /// <summary>
    /// The text of a resource; throws when it is missing.
    /// </summary>
    public static string LoadFromResource(string name) {
        return UnityEngine.Resources.Load<UnityEngine.TextAsset>(name).text;
    }

    /// <summary>
    /// A seed other than 0 replaces the level's own seed.
    /// </summary>
    public static LevelConfig LoadLevel(int level, int seed) {
        LevelConfig config = JsonConvert.DeserializeObject<LevelConfig>(LoadFromResource(LEVEL_PATH + level));
        if (seed != 0) {
            config.seed = seed;
        }
        return config;
    }

    public static Target LoadTarget(int level) {
        return LoadLevel(level, 0).target;
    }
}
}
