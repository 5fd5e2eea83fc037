// Host: the device's side of the game — what its input lines stand for: a tap on an object by its path or on a cell of
// the board, a swipe on the board, the back key, the answer to a native dialog, a deep link opened, the network switched
// off or on. Its messaging app (a stand-in) signs in with the account MessagingAccount and hands the game back its deep
// link.
using System;
using HedgehogTeam.EasyTouch;
using Modules.App.Services.Lanmeza;
using Modules.Game.Setup;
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
            if (button == null) throw new ArgumentException("Nothing to tap at " + path);
            button.Click();
        }

        /// <summary>A swipe on the board from the cell (column, row) to its neighbour in the direction (left, right, up, down).</summary>
        public static void Swipe(int column, int row, string direction)
        {
            var controller = UnityEngine.Object.FindObjectOfType<GameController>();
            var camera = controller.transform.parent.Find("Camera").GetComponent<Camera>();
            var to = new PVector2(column, row);
            switch (direction)
            {
                case "left": to = new PVector2(column - 1, row); break;
                case "right": to = new PVector2(column + 1, row); break;
                case "up": to = new PVector2(column, row - 1); break;
                case "down": to = new PVector2(column, row + 1); break;
                default: throw new ArgumentException("No direction " + direction);
            }
            EasyTouch.Raise("SwipeStart", new Gesture { position = camera.WorldToScreenPoint(controller.GetCoordWorldPosition(new PVector2(column, row))) });
            EasyTouch.Raise("SwipeEnd", new Gesture { position = camera.WorldToScreenPoint(controller.GetCoordWorldPosition(to)) });
        }

        /// <summary>A tap on the board's cell (column, row), as a power-up picks its cells.</summary>
        public static void Tap(int column, int row)
        {
            var controller = UnityEngine.Object.FindObjectOfType<GameController>();
            var camera = controller.transform.parent.Find("Camera").GetComponent<Camera>();
            EasyTouch.Raise("SimpleTap", new Gesture { position = camera.WorldToScreenPoint(controller.GetCoordWorldPosition(new PVector2(column, row))) });
        }

        /// <summary>The swipe that the game's match hint shows (the first possible step): "column row direction".</summary>
        public static string Hint()
        {
            var core = UnityEngine.Object.FindObjectOfType<GameController>().CoreConfigurator;
            StepMatch step = core.loop.possibleSteps()[0];
            var from = step.actionElements.parent.position;
            var to = core.core.field.getPositionByDirectionRect(step.actionDirection, from);
            return from.i + " " + from.j + " " + (to.i < from.i ? "left" : to.i > from.i ? "right" : to.j < from.j ? "up" : "down");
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
