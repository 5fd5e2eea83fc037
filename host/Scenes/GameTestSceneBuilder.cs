// Host: builds the GameTest scene's objects, the developer's bench for the match-3 core, as the scene would hold them:
// the game field (camera, stage, pools, input and asset libraries as GameFieldBuilder makes them) named by the
// GameTestContext (level 1, its log on) with its GameBootstrap, the GameTestController, and the GameTestView with its
// GameTestMediator: a button for each of the mediator's click handlers (e.g. GameTest/View/InitializeGame), the view's
// buttons among them, and its texts and panels. Art is blank.
using System.Reflection;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Test.Game.Controller;
using Modules.Game.Test.Game.Mediator;
using Modules.Game.Test.Game.View;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    public static class GameTestSceneBuilder
    {
        public static void Build()
        {
            var root = new GameObject("GameTest");
            var game = new GameObject("Game");
            game.transform.SetParent(root.transform, false);
            var configuration = GameFieldBuilder.Configuration(game);

            var context = SceneObjects.Add<GameTestContext>(root, "Context");
            context.DebugSettings = new DebugSettings { LogEnabled = true };
            context.FieldSettings = configuration.FieldSettings;
            context.PoolSettings = configuration.PoolSettings;
            context.InputSettings = configuration.InputSettings;
            context.AssetLibrarySettings = configuration.AssetLibrarySettings;
            context.HintsSettings = configuration.HintsSettings;
            context.TutorialHintsSettings = configuration.TutorialHintsSettings;
            context.LevelNumber = 1;

            var controller = new GameObject("Controller").AddComponent<GameTestController>();
            controller.transform.SetParent(root.transform, false);
            SceneObjects.Set(controller, "_context", context);

            var view = SceneObjects.Add<GameTestView>(root, "View");
            var mediator = view.gameObject.AddComponent<GameTestMediator>();
            SceneObjects.Set(mediator, "_context", context);
            SceneObjects.Set(mediator, "_controller", controller);
            SceneObjects.Set(mediator, "_view", view);
            SceneObjects.Buttons(mediator);
            // The view's buttons are the mediator's of the same name (_startGameButton: StartGame); a text or panel each.
            foreach (var f in typeof(GameTestView).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                string name = char.ToUpper(f.Name[1]) + f.Name.Substring(2);
                if (f.FieldType == typeof(Button))
                {
                    var button = view.transform.Find(name.Substring(0, name.Length - "Button".Length));
                    if (button != null) f.SetValue(view, button.GetComponent<Button>());
                    continue;
                }
                var part = new GameObject(name);
                part.transform.SetParent(view.transform, false);
                f.SetValue(view, part.AddComponent(f.FieldType));
            }
        }
    }
}
