// Host: the device's side of the game — what its input lines stand for: a tap on an object by its path (its button or
// its collider) or on a cell of the board, a swipe on the board, a pan, pinch or double tap on the map, the back key,
// the answer to a native dialog, a deep link opened, the network switched off or on. Its messaging app (a stand-in)
// signs in with the account MessagingAccount and hands the game back its deep link.
using System;
using System.Reflection;
using HedgehogTeam.EasyTouch;
using Modules.App.Services.Lanmeza;
using Modules.Game.Core.Context;
using Modules.Game.Core.Setup;
using m3core.v3.cmp;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Device
    {
        /// <summary>The object at a path of names from a root, e.g. "UI/LevelTargetPopup/PlayButton".</summary>
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (root.parent != null || root.name != names[0]) continue;
                var current = root;
                for (int i = 1; i < names.Length && current != null; i++) current = current.Find(names[i]);
                if (current != null) return current.gameObject;
            }
            return null;
        }

        public static void Tap(string path)
        {
            var target = Find(path);
            if (target == null) throw new ArgumentException("Nothing at " + path);
            var button = target.GetComponent<Button>();
            if (button != null) button.Click();
            else if (target.GetComponent<Collider>() != null) Input.TapCollider(target);
            else throw new ArgumentException("Nothing to tap at " + path);
        }

        /// <summary>A swipe on the board from the cell (column, row) to its neighbour in the direction (left, right, up, down).</summary>
        public static void Swipe(int column, int row, string direction)
        {
            var to = new PVector2(column, row);
            switch (direction)
            {
                case "left": to = new PVector2(column - 1, row); break;
                case "right": to = new PVector2(column + 1, row); break;
                case "up": to = new PVector2(column, row - 1); break;
                case "down": to = new PVector2(column, row + 1); break;
                default: throw new ArgumentException("No direction " + direction);
            }
            EasyTouch.Raise("SwipeStart", new Gesture { position = ScreenPoint(new PVector2(column, row)) });
            EasyTouch.Raise("SwipeEnd", new Gesture { position = ScreenPoint(to) });
        }

        /// <summary>A tap on the board's cell (column, row), as a power-up picks its cells.</summary>
        public static void Tap(int column, int row)
        {
            EasyTouch.Raise("SimpleTap", new Gesture { position = ScreenPoint(new PVector2(column, row)) });
        }

        // Where the board's cell is on the screen (the App scene's game field or the GameTest scene's).
        static Vector2 ScreenPoint(PVector2 cell)
        {
            var bootstrap = UnityEngine.Object.FindObjectOfType<GameBootstrap>();
            var settings = Game(bootstrap).ModelScope.GameSettingsModel;
            return settings.InputSettings.InputCamera.WorldToScreenPoint((Vector2)settings.FieldSettings.Stage.TransformPoint(bootstrap.GameProxy.GetPosition(cell)));
        }

        /// <summary>The swipe that the game's match hint shows (the first possible step): "column row direction".</summary>
        public static string Hint()
        {
            var core = Game(UnityEngine.Object.FindObjectOfType<GameBootstrap>()).ModelScope.CoreModel.CoreConfigurator;
            StepMatch step = core.loop.possibleSteps()[0];
            var from = step.actionElements.parent.position;
            var to = core.core.field.getPositionByDirectionRect(step.actionDirection, from);
            return from.i + " " + from.j + " " + (to.i < from.i ? "left" : to.i > from.i ? "right" : to.j < from.j ? "up" : "down");
        }

        /// <summary>A finger drawn across the screen by (dx, dy) pixels, in ten moves.</summary>
        public static void Pan(float dx, float dy)
        {
            EasyTouch.Raise("SwipeStart", new Gesture());
            for (int i = 0; i < 10; i++)
            {
                EasyTouch.Raise("Swipe", new Gesture { deltaPosition = new Vector2(dx / 10f, dy / 10f) });
                Runtime.Frame();
            }
            EasyTouch.Raise("SwipeEnd", new Gesture());
        }

        /// <summary>Two fingers pinched in (apart: "out") by a distance in pixels, in ten moves.</summary>
        public static void Pinch(string direction, float distance)
        {
            for (int i = 0; i < 10; i++)
            {
                EasyTouch.Raise(direction == "in" ? "PinchIn" : "PinchOut", new Gesture { deltaPinch = distance / 10f });
                Runtime.Frame();
            }
            EasyTouch.Raise("PinchEnd", new Gesture());
        }

        public static void DoubleTap()
        {
            EasyTouch.Raise("DoubleTap", new Gesture());
        }

        // The game that the board's bootstrap holds (the App scene's game field or the GameTest scene's).
        static GameContext Game(GameBootstrap bootstrap)
        {
            return (GameContext)typeof(GameBootstrap).GetField("_gameContext", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bootstrap);
        }

        public static void Back()
        {
            Input.PressKey(KeyCode.Escape);
        }

        public static void Answer(MNDialogResult result)
        {
            MNP.Answer(result);
        }

        /// <summary>A deep link handed to the game, as the messaging app's native plug-in hands it.</summary>
        public static void OpenLink(string uri)
        {
            UnityEngine.Object.FindObjectOfType<LanmezaService>().EventScheme(uri);
        }

        /// <summary>The messaging app's signed-in user (u1..u4 of the servers' stand-in); null: it refuses the sign-in.</summary>
        public static string MessagingAccount = "u1";

        /// <summary>A URL the game opens: the messaging app's sign-in hands back the deep link with its token.</summary>
        public static void OpenedURL(string url)
        {
            if (!url.StartsWith("lanmeza://auth")) return;
            string token = MessagingAccount == null ? string.Empty : "token-" + MessagingAccount + "-" + new string('0', 30);
            OpenLink("game://auth-result?token=" + token);
        }

        public static void Network(bool on)
        {
            Application.internetReachability = on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        }
    }
}
