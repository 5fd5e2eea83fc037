/*
 * Service component that turns sprite keys into Sprites through a SpriteAssetLibrary assigned in
 * the Inspector.
 */
using Common.Tools.Asset.Library;
using Common.Utils;
using Modules.App.Services.Base;
using UnityEngine;

namespace Modules.App.Services.Resource.Sprites
{
    public class SpriteProvider : MonoServiceBase
    {
        [SerializeField] private SpriteAssetLibrary _spriteLibrary;

        public Sprite Get(string key)
        {
            // A null key returns null without touching the library, so callers may pass a key that
            // was never set.
            if (key == null) return null;
            
            return _spriteLibrary.GetSprite(key);
        }

        public Sprite GetRandom(string[] keys)
        {
            // The index comes from RandomUtils.RandomInt with bounds 0 and keys.Length, and it
            // picks which key is looked up.
            var index = RandomUtils.RandomInt(0, keys.Length, true);
            var key = keys[index];
            return _spriteLibrary.GetSprite(key);
        }
    }
}
