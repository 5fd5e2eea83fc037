// Host: builds the game field's objects as the scene and the prefab assets would hold them (scene data and
// prefabs are not written as files): the GameController with its bootstrap, stage, pools, input and camera,
// and the asset libraries whose prefabs carry the components the game gets from them. Art is blank.
using System;
using System.Collections.Generic;
using System.Reflection;
using Common.Managers.Input;
using Common.Managers.Pool.Impl;
using Common.Tools.Asset.Library;
using HedgehogTeam.EasyTouch;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Data.Types.Const.Assets;
using Modules.Game.Core.Setup;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Base.Meshes;
using Modules.Game.Core.View.Actor.Base.Sprites;
using Modules.Game.Core.View.Actor.Effects.Booster;
using Modules.Game.Core.View.Actor.Effects.Commbo;
using Modules.Game.Core.View.Actor.Effects.Gem;
using Modules.Game.Core.View.Actor.Effects.Portal;
using Modules.Game.Core.View.Actor.Effects.PowerUp;
using Modules.Game.Core.View.Actor.Effects.Text;
using Modules.Game.Core.View.Actor.Views;
using Modules.Game.Setup;
using TMPro;
using UnityEngine;

namespace Host.Scenes
{
    /// <summary>
    /// Builds the match-3 field without scene files: Build makes a GameController and hands it the
    /// GameConfiguration from Configuration, which GameTestSceneBuilder also calls directly for its
    /// own field, while Input is reused by the map-only scene for its MapInit.
    /// </summary>
    public static class GameFieldBuilder
    {
        // The component each prefab of the prefab library carries, by its key; the rest are plain actors.
        static readonly Dictionary<string, Type> PrefabActors = new Dictionary<string, Type>
        {
            { PrefabLibrary.Sprite, typeof(SpriteActor) },
            { PrefabLibrary.TileView, typeof(TileView) },
            { PrefabLibrary.ElementView, typeof(ElementView) },
            { PrefabLibrary.TileMasker, typeof(MeshActor) },
            { PrefabLibrary.GemDestructionBlue, typeof(GemDestructionActor) },
            { PrefabLibrary.GemDestructionGreen, typeof(GemDestructionActor) },
            { PrefabLibrary.GemDestructionOrange, typeof(GemDestructionActor) },
            { PrefabLibrary.GemDestructionPink, typeof(GemDestructionActor) },
            { PrefabLibrary.GemDestructionRed, typeof(GemDestructionActor) },
            { PrefabLibrary.GemDestructionYellow, typeof(GemDestructionActor) },
            { PrefabLibrary.GemBottomDestruction, typeof(GemBottomDestructionActor) },
            { PrefabLibrary.PortalFunnel, typeof(PortalActor) },
            { PrefabLibrary.VFXBBooster, typeof(VFXBBoosterActor) },
            { PrefabLibrary.HVBoosterAppearance, typeof(HVBoosterAppearanceActor) },
            { PrefabLibrary.BBoosterAppearance, typeof(BBoosterAppearanceActor) },
            { PrefabLibrary.SBoosterAppearance, typeof(SBoosterAppearanceActor) },
            { PrefabLibrary.HVBoosterActivation, typeof(HVBoosterActivationActor) },
            { PrefabLibrary.BBoosterActivation, typeof(BBoosterActivationActor) },
            { PrefabLibrary.SBoosterActivation, typeof(SBoosterActivationActor) },
            { PrefabLibrary.SSComboActivation, typeof(SSComboActivationActor) },
            { PrefabLibrary.Remove3Group3x3Powerup, typeof(Remove3Group3x3PowerupActor) },
            { PrefabLibrary.RemoveOnePowerup, typeof(RemoveOnePowerupActor) },
            { PrefabLibrary.RemoveLinePowerup, typeof(RemoveLinePowerupActor) },
            { PrefabLibrary.ShufflePowerup, typeof(ShufflePowerupActor) },
            { PrefabLibrary.SwapTwoPowerup, typeof(SwapTwoPowerupActor) },
            { PrefabLibrary.ScoresText, typeof(PowerText) },
        };

        /// <summary>
        /// Keys whose prefab carries EffectActor; PrefabActors is checked first, so a key listed in
        /// both gets the PrefabActors type, and a key in neither gets GameActor.
        /// </summary>
        static readonly HashSet<string> EffectKeys = new HashSet<string>
        {
            PrefabLibrary.GemDestructionSuper, PrefabLibrary.BaseDestruction1, PrefabLibrary.BaseDestruction2,
            PrefabLibrary.BaseDestruction3, PrefabLibrary.StoneDestruction, PrefabLibrary.LockDestruction,
            PrefabLibrary.StopperDestruction, PrefabLibrary.FreezeDestruction1, PrefabLibrary.FreezeDestruction2,
            PrefabLibrary.FreezeDestruction3, PrefabLibrary.PlagueAppearance, PrefabLibrary.PlagueDestruction,
        };

        /// <summary>The touch input: EasyTouch and the input manager over it.</summary>
        internal static EasyTouchInputManager Input(GameObject parent)
        {
            // The input manager sits on the "Input" object, with EasyTouch on its own child
            // beneath it.
            var inputObject = SceneObjects.Child(parent, "Input");
            SceneObjects.Child(inputObject, "EasyTouch").AddComponent<EasyTouch>();
            return inputObject.AddComponent<EasyTouchInputManager>();
        }

        /// <summary>Builds the game field under a new root (or under parent) and returns its controller.</summary>
        public static GameController Build(GameObject parent = null)
        {
            // With no parent the field is a new top-level "Game" object; otherwise it is a child
            // named "Game" of the given parent.
            var root = parent == null ? new GameObject("Game") : SceneObjects.Child(parent, "Game");
            var configuration = Configuration(root);
            var controllerObject = SceneObjects.Child(root, "GameController");
            // The controller stays inactive until its private configuration is set, so
            // GameController and its child GameBootstrap do not wake until the line that activates
            // it below.
            controllerObject.SetActive(false);
            var controller = controllerObject.AddComponent<GameController>();
            SceneObjects.Child(controllerObject, "GameBootstrap").AddComponent<GameBootstrap>();
            // The private field is found by its name, so if that field is renamed GetField returns
            // null and SetValue throws a NullReferenceException.
            typeof(GameController).GetField("_gameConfiguration", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(controller, configuration);
            controllerObject.SetActive(true);
            return controller;
        }

        /// <summary>The field's camera, stage, pools, input and asset libraries under root, and the settings that name them.</summary>
        internal static GameConfiguration Configuration(GameObject root)
        {
            // This camera becomes InputSettings.InputCamera, the camera Device.ScreenPoint uses to
            // turn board cells into screen points.
            var camera = SceneObjects.Child(root, "Camera").AddComponent<Camera>();
            var stage = SceneObjects.Child(root, "Stage").transform;
            var pools = SceneObjects.Child(root, "Pools").AddComponent<PoolManager>();
            var input = Input(root);
            // Tiles are one unit wide with 0.05 between them; the match hint has LastActivityDelay
            // 5 and IntervalTime 5, the tutorial hint 2 and 3.
            return new GameConfiguration
            {
                DebugSettings = new DebugSettings(),
                FieldSettings = new FieldSettings { Stage = stage, TileSize = new Vector2(1f, 1f), TileSpacing = new Vector2(0.05f, 0.05f) },
                PoolSettings = new PoolSettings { PoolManager = pools },
                InputSettings = new InputSettings { InputCamera = camera, InputManager = input },
                AssetLibrarySettings = Libraries(root),
                HintsSettings = new HintsSettings { IsEnabled = true, LastActivityDelay = 5f, IntervalTime = 5f },
                TutorialHintsSettings = new HintsSettings { IsEnabled = true, LastActivityDelay = 2f, IntervalTime = 3f },
            };
        }


        /// <summary>
        /// One library is built per asset kind, with an entry for every public static string
        /// constant of the matching key class, so every key the game asks for has an entry.
        /// </summary>
        internal static AssetLibrarySettings Libraries(GameObject root)
        {
            var prefabs = ScriptableObject.CreateInstance<PrefabAssetLibrary>();
            var assets = SceneObjects.Child(root, "Prefabs");
            // The holder is made inactive before any prefab is added under it, so no prefab's
            // components wake.
            assets.SetActive(false);
            foreach (var key in Keys(typeof(PrefabLibrary)))
                prefabs.Entries.Add(new AssetLibraryEntry<Transform> { Key = key, Value = Prefab(assets, key) });

            // Every sprite key gets the same kind of blank sprite from SceneObjects.BlankSprite.
            var sprites = ScriptableObject.CreateInstance<SpriteAssetLibrary>();
            foreach (var key in Keys(typeof(SpriteLibrary)))
                sprites.Entries.Add(new AssetLibraryEntry<Sprite> { Key = key, Value = SceneObjects.BlankSprite() });
            var materials = ScriptableObject.CreateInstance<MaterialAssetLibrary>();
            // Each material has a null shader and carries its key as its name.
            foreach (var key in Keys(typeof(MaterialLibrary)))
                materials.Entries.Add(new AssetLibraryEntry<Material> { Key = key, Value = new Material((Shader)null) { name = key } });
            var meshes = ScriptableObject.CreateInstance<MeshAssetLibrary>();
            // Each mesh is empty and carries its key as its name.
            foreach (var key in Keys(typeof(MeshLibrary)))
                meshes.Entries.Add(new AssetLibraryEntry<Mesh> { Key = key, Value = new Mesh { name = key } });
            var colors = ScriptableObject.CreateInstance<ColorAssetLibrary>();
            // Colors are all white and vectors all zero.
            foreach (var key in Keys(typeof(ColorLibrary)))
                colors.Entries.Add(new AssetLibraryEntry<Color> { Key = key, Value = Color.white });
            var vectors = ScriptableObject.CreateInstance<VectorAssetLibrary>();
            foreach (var key in Keys(typeof(VectorLibrary)))
                vectors.Entries.Add(new AssetLibraryEntry<Vector3> { Key = key, Value = Vector3.zero });

            return new AssetLibrarySettings
            {
                PrefabAssetLibrary = prefabs, SpriteAssetLibrary = sprites, MaterialAssetLibrary = materials,
                MeshAssetLibrary = meshes, ColorAssetLibrary = colors, VectorAssetLibrary = vectors,
            };
        }

        /// <summary>
        /// Lists the values of the public static string fields of a key class, consts included;
        /// fields of any other type are skipped, and two constants with the same value give two
        /// entries with that key.
        /// </summary>
        internal static IEnumerable<string> Keys(Type constants)
        {
            foreach (var f in constants.GetFields(BindingFlags.Public | BindingFlags.Static))
                if (f.FieldType == typeof(string)) yield return (string)f.GetValue(null);
        }

        // A prefab: an object under the inactive prefab holder (so it never wakes) with the Unity components its actor
        // reads and the actor itself.
        static Transform Prefab(GameObject holder, string key)
        {
            // The actor type is chosen in order: the PrefabActors entry, then EffectActor for an
            // EffectKeys key, then GameActor; e.g. GemDestructionBlue gets GemDestructionActor,
            // GemDestructionSuper gets EffectActor.
            Type actor = PrefabActors.TryGetValue(key, out var t) ? t : EffectKeys.Contains(key) ? typeof(EffectActor) : typeof(GameActor);
            var go = SceneObjects.Child(holder, key);
            // Every prefab gets a BoxCollider2D, whatever its actor.
            go.AddComponent<BoxCollider2D>();
            // IsAssignableFrom also matches types derived from SpriteActor or MeshActor, so those
            // get the renderers too.
            if (typeof(SpriteActor).IsAssignableFrom(actor)) go.AddComponent<SpriteRenderer>();
            if (typeof(MeshActor).IsAssignableFrom(actor)) { go.AddComponent<MeshFilter>(); go.AddComponent<MeshRenderer>(); }
            // PowerText's TextMeshPro sits on a child named "Text", not on the prefab itself.
            if (actor == typeof(PowerText)) SceneObjects.Child(go, "Text").AddComponent<TextMeshPro>();
            // The actor is added after the Unity components above, so they are already present
            // whenever it first runs.
            go.AddComponent(actor);
            // The transform is returned because the prefab library's entries hold Transform
            // values.
            return go.transform;
        }
    }
}
