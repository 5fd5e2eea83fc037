/*
 * Service component that resolves color keys through a ColorAssetLibrary set in the Inspector,
 * passing each key straight to it.
 */
using Common.Tools.Asset.Library;
using Modules.App.Services.Base;
using UnityEngine;

namespace Modules.App.Services.Resource.Colors
{
    public class ColorProvider : MonoServiceBase
    {
        [SerializeField] private ColorAssetLibrary _colorLibrary;
        
        public Color Get(string key)
        {
            return _colorLibrary.GetColor(key);
        }
    }
}
