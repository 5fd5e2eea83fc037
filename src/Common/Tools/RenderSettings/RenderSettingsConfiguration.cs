using System;
using UnityEngine;

namespace Common.Tools.RenderSettings
{
/// <summary>
/// A scene's render settings (fog, ambient light, halo, flare, skybox, reflection) kept as data.
/// </summary>
[Serializable]
public class RenderSettingsConfiguration
{
    public bool     Fog;
    public Color    FogColor;
    public FogMode  FogMode;
    public float    FogDensity;
    public float    FogStartDistance;
    public float    FogEndDistance;
    public Color    AmbientLight;
    public Color    AmbientSkyColor;
    public Color    AmbientEquatorColor;
    public Color    AmbientGroundColor;
    public float    AmbientIntensity;
    public float    HaloStrength;
    public float    FlareStrength;
    public Material Skybox;
    public float    ReflectionIntensity;
}
}
