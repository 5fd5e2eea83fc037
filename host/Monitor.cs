// Host: logs what the game shows — the app state, the windows, panels and popups that open and close, the native
// dialogs, and the board's match hint and the tutorial's match (as the swipe they show).
using System.Collections.Generic;
using System.IO;
using Modules.App.Context;
using Modules.App.View.UI.Base;
using UnityEngine;

namespace Host
{
    public sealed class Monitor
    {
        readonly TextWriter _log;
        readonly Dictionary<UIViewBase, bool> _shown = new Dictionary<UIViewBase, bool>();
        string _state;
        Modules.Game.Core.Context.Scope.Signals.EventSignalScope _game;

        public Monitor(TextWriter log)
        {
            _log = log;
            MNP.Shown += (title, message) => _log.WriteLine("dialog: " + title + " / " + message);
        }

        public void Check()
        {
            var context = Object.FindObjectOfType<AppContext>();
            var states = context != null && context.AppServiceScope != null ? context.AppServiceScope.StateManager : null;
            var state = states != null && states.CurrentState != null ? states.CurrentState.StateType.ToString() : null;
            if (state != _state && state != null) _log.WriteLine("state: " + state);
            _state = state;

            var controller = Object.FindObjectOfType<Modules.Game.Setup.GameController>();
            var game = controller != null && controller.GameProxy != null ? controller.GameEventScope : null;
            if (game != _game && game != null)
            {
                game.MatchHintHandlingStartedSignal.AddListener(count => _log.WriteLine("hint: " + Device.Hint()));
                game.TutorialStepStartedSignal.AddListener((turn, step, first) =>
                {
                    if (step.type == m3core.v3.type.TypeTutorial.MATCH_SET) _log.WriteLine("hint: " + Device.Hint());
                });
            }
            _game = game;

            // The views shown now, and those shown before (an inactive one is not found, so it is told hidden).
            var views = new HashSet<UIViewBase>(Object.FindObjectsOfType<UIViewBase>());
            views.UnionWith(_shown.Keys);
            foreach (var view in views)
            {
                bool visible = view != null && view.gameObject.activeInHierarchy;
                _shown.TryGetValue(view, out bool was);
                if (visible != was) _log.WriteLine((visible ? "shown: " : "hidden: ") + view.name);
                _shown[view] = visible;
            }
        }
    }
}
