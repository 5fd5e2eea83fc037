// Host: builds the App scene's objects as the scene would hold them: AppRoot and AppContext, and under them the
// components that AppServiceScope looks up (screen, input, pools, game field, resource providers, network,
// connection, messaging app, states, cat character with the events its animations key, sound), the in-game praise
// texts' items, the FPS counter and the shader warm-up. Art is blank.
using Common.Managers.Audio;
using Common.Managers.Audio.Player;
using Common.Managers.Display;
using Common.Tools.Asset.Library;
using Modules.App.Context;
using Modules.App.Controller.Characters;
using Modules.App.Controller.Emotional;
using Modules.App.Controller.States;
using Modules.App.Controller.States.Base;
using Modules.App.Services.Audio.Const;
using Modules.App.Services.Connection;
using Modules.App.Services.Lanmeza;
using Modules.App.Services.Network;
using Modules.App.Services.Resource.Colors;
using Modules.App.Services.Resource.Colors.Const;
using Modules.App.Services.Resource.Prefabs;
using Modules.App.Services.Resource.Prefabs.Const;
using Modules.App.Services.Resource.Sprites;
using Modules.App.Services.Resource.Sprites.Const;
using Modules.App.Services.State;
using UnityEngine;

namespace Host.Scenes
{
    /// <summary>
    /// Builds the App scene in code, with blank or placeholder assets standing in for the scene's
    /// art and sound.
    /// </summary>
    public static class AppSceneBuilder
    {
        /// <summary>
        /// The order matters: the game field is built before the states, because InGameState takes
        /// its camera from the field's parent, and the cat's skeleton is set up before the states
        /// are wired.
        /// </summary>
        public static void Build()
        {
            var root = new GameObject("App");
            root.AddComponent<AppContext>();
            root.AddComponent<AppRoot>();

            SceneObjects.Add<ScreenManager>(root, "ScreenManager");
            // InGameState later looks for a "Camera" child under the returned object's parent; if
            // there is none, Find returns null and the GetComponent call there throws.
            var game = GameFieldBuilder.Build(root);
            Providers(root);
            SceneObjects.Add<NetworkService>(root, "NetworkService");
            SceneObjects.Add<ConnectionService>(root, "ConnectionService");
            SceneObjects.Add<LanmezaService>(root, "LanmezaService");
            // Each key that GameFieldBuilder.Keys gives for AppSounds becomes one Sound whose
            // empty AudioClip has the same name. The array goes into the SoundManager's private
            // _defaultSounds field.
            var sounds = new System.Collections.Generic.List<Sound>();
            foreach (var key in GameFieldBuilder.Keys(typeof(AppSounds)))
                sounds.Add(new Sound { Name = key, Clip = new AudioClip { name = key } });
            SceneObjects.Set(SceneObjects.Add<SoundManager>(root, "SoundManager"), "_defaultSounds", sounds.ToArray());
            var cat = SceneObjects.Add<CatCharacterController>(root, "CatCharacter");
            // The cat takes taps on its collider (App/CatCharacter/spineClick).
            cat.transform.Find("spineClick").gameObject.AddComponent<BoxCollider>();
            SceneObjects.Add<fps_counter>(root, "FpsCounter");
            SceneObjects.Add<ShadersWarmup>(root, "ShadersWarmup");
            // The cat starts in its idle loop; its skeleton data keys an action event in each power-up animation that strikes the board.
            var skeleton = cat.GetComponentInChildren<Spine.Unity.SkeletonAnimation>(true).state;
            skeleton.SetAnimation(0, CatCharacterAnimations.Idle, true);
            // KeyedEvents maps an animation name to the events raised while it plays. Only Pick,
            // Boer and TNT get one event each; other animations get none.
            var keyed = skeleton.KeyedEvents;
            keyed[CatCharacterAnimations.Pick] = new[] { CatCharacterEvents.PickAction };
            keyed[CatCharacterAnimations.Boer] = new[] { CatCharacterEvents.BoerAction };
            keyed[CatCharacterAnimations.TNT] = new[] { CatCharacterEvents.TNTAction };

            var states = SceneObjects.Add<StateManager>(root, "States");
            // This is the same InGameState instance that is placed in the _states array below.
            var inGame = SceneObjects.Add<InGameState>(states.gameObject, "InGame");
            SceneObjects.Set(inGame, "_characterController", cat);
            SceneObjects.Set(inGame, "_gameFieldCamera", game.transform.parent.Find("Camera").GetComponent<Camera>());
            // The in-game praise texts show on three items, each with its text.
            var emoText = inGame.GetComponentInChildren<EmoTextController>(true);
            // The items are named EmoText0 to EmoText2, and each holds a single TextMeshPro child
            // called "Text".
            var emoTextItems = new EmoTextItem[3];
            for (int i = 0; i < emoTextItems.Length; i++)
            {
                emoTextItems[i] = SceneObjects.Add<EmoTextItem>(emoText.gameObject, "EmoText" + i);
                emoTextItems[i].TextFields = new[] { SceneObjects.Add<TMPro.TextMeshPro>(emoTextItems[i].gameObject, "Text") };
            }
            SceneObjects.Set(emoText, "_emoTextItems", emoTextItems);
            // The five states go into the array in this order: Menu, LoadingLobby, Lobby,
            // LoadingInGame, InGame.
            SceneObjects.Set(states, "_states", new StateBase[]
            {
                SceneObjects.Add<MenuState>(states.gameObject, "Menu"),
                SceneObjects.Add<LoadingLobbyState>(states.gameObject, "LoadingLobby"),
                SceneObjects.Add<LobbyState>(states.gameObject, "Lobby"),
                SceneObjects.Add<LoadingInGameState>(states.gameObject, "LoadingInGame"),
                inGame,
            });
            // Iterating a Transform visits only its direct children, so this switches off the five
            // state objects. Everything below them, including the praise items, becomes inactive
            // in the hierarchy without its own flag changing.
            foreach (Transform state in states.transform) state.gameObject.SetActive(false);
        }

        /// <summary>
        /// Fills three asset libraries from the keys of AppSprites, AppColors and AppPrefabs, then
        /// hands each library to its provider through a private field.
        /// </summary>
        static void Providers(GameObject root)
        {
            var blank = SceneObjects.BlankSprite();
            var sprites = ScriptableObject.CreateInstance<SpriteAssetLibrary>();
            foreach (var key in GameFieldBuilder.Keys(typeof(AppSprites)))
                sprites.Entries.Add(new AssetLibraryEntry<Sprite> { Key = key, Value = blank });
            var colors = ScriptableObject.CreateInstance<ColorAssetLibrary>();
            foreach (var key in GameFieldBuilder.Keys(typeof(AppColors)))
                colors.Entries.Add(new AssetLibraryEntry<Color> { Key = key, Value = Color.white });
            var prefabs = ScriptableObject.CreateInstance<PrefabAssetLibrary>();
            var holder = new GameObject("AppPrefabs");
            holder.transform.SetParent(root.transform, false);
            // The holder is switched off before the effects are added, so every prefab it holds
            // stays inactive in the hierarchy. The library keeps only their Transforms.
            holder.SetActive(false);
            foreach (var key in GameFieldBuilder.Keys(typeof(AppPrefabs)))
            {
                var effect = SceneObjects.Add<BoosterVFXControl>(holder, key);
                // The effects show no score of their own; the fireworks play their animation.
                effect.scorePrefab = null;
                // InGameFireworks is the only prefab given an animation state; the others keep the
                // default.
                if (key == AppPrefabs.InGameFireworks) effect.animationState = global::AnimationState.Fireworks;
                prefabs.Entries.Add(new AssetLibraryEntry<Transform> { Key = key, Value = effect.transform });
            }

            SceneObjects.Set(SceneObjects.Add<SpriteProvider>(root, "SpriteProvider"), "_spriteLibrary", sprites);
            SceneObjects.Set(SceneObjects.Add<ColorProvider>(root, "ColorProvider"), "_colorLibrary", colors);
            SceneObjects.Set(SceneObjects.Add<PrefabProvider>(root, "PrefabProvider"), "_prefabLibrary", prefabs);
        }
    }
}
