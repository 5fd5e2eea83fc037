/*
 * Prefab key string for the in-game fireworks effect, kept as a static readonly field.
 */
using System;

namespace Modules.App.Services.Resource.Prefabs.Const
{
    public class AppPrefabs 
    {
        public static readonly String InGameFireworks = "ingame_fireworks_vfx";
    }
}
