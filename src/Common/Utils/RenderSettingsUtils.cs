/*
 * Moves lighting and fog values between a RenderSettingsConfiguration and Unity's global
 * RenderSettings, which apply to the active scene. ApplyToScene and CopyFromScene handle the same
 * fifteen properties in opposite directions, so copying from a scene and applying later restores
 * those values.
 */
using Common.Tools.RenderSettings;
using UnityEngine;

namespace Common.Utils
{
    public class RenderSettingsUtils
    {
        public static void ApplyToScene(RenderSettingsConfiguration configuration)
        {
            // Fog density applies to the exponential fog modes, and the start and end distances
            // apply to linear fog. All of them are set whatever FogMode is, so switching modes
            // later keeps sensible values.
            RenderSettings.fog = configuration.Fog;
            RenderSettings.fogColor = configuration.FogColor;
            RenderSettings.fogMode = configuration.FogMode;
            RenderSettings.fogDensity = configuration.FogDensity;
            RenderSettings.fogStartDistance = configuration.FogStartDistance;
            RenderSettings.fogEndDistance = configuration.FogEndDistance;
            RenderSettings.ambientLight = configuration.AmbientLight;
            RenderSettings.ambientGroundColor = configuration.AmbientGroundColor;
            RenderSettings.ambientEquatorColor = configuration.AmbientEquatorColor;
            RenderSettings.ambientSkyColor = configuration.AmbientSkyColor;
            RenderSettings.ambientIntensity = configuration.AmbientIntensity;
            RenderSettings.haloStrength = configuration.HaloStrength;
            RenderSettings.flareStrength = configuration.FlareStrength;
            RenderSettings.skybox = configuration.Skybox;
            RenderSettings.reflectionIntensity = configuration.ReflectionIntensity;

            // Asks Unity to rebuild environment lighting so the new skybox and ambient values take
            // effect; without it the old environment lighting can stay in use.
            DynamicGI.UpdateEnvironment();
        }

        public static void ApplyDefaultToScene()
        {
            // Only fog and skybox are reset; ambient, halo, flare and reflection values keep
            // whatever was last applied.
            RenderSettings.fog = false;
            RenderSettings.skybox = null;

            DynamicGI.UpdateEnvironment();
        }

        public static void CopyFromScene(RenderSettingsConfiguration configuration)
        {
            configuration.Fog = RenderSettings.fog;
            configuration.FogColor = RenderSettings.fogColor;
            configuration.FogMode = RenderSettings.fogMode;
            configuration.FogDensity = RenderSettings.fogDensity;
            configuration.FogStartDistance = RenderSettings.fogStartDistance;
            configuration.FogEndDistance = RenderSettings.fogEndDistance;
            configuration.AmbientLight = RenderSettings.ambientLight;
            configuration.AmbientGroundColor = RenderSettings.ambientGroundColor;
            configuration.AmbientEquatorColor = RenderSettings.ambientEquatorColor;
            configuration.AmbientSkyColor = RenderSettings.ambientSkyColor;
            configuration.AmbientIntensity = RenderSettings.ambientIntensity;
            configuration.HaloStrength = RenderSettings.haloStrength;
            configuration.FlareStrength = RenderSettings.flareStrength;
            // Stores a reference to the scene's skybox Material, not a copy, so later edits to
            // that material show in both places.
            configuration.Skybox = RenderSettings.skybox;
            configuration.ReflectionIntensity = RenderSettings.reflectionIntensity;
        }
    }
}
