// Host: logs what the game shows — the app state, the windows, panels and popups that open and close, the native
// dialogs, and the board's match hint and the tutorial's match (as the swipe they show) — and what it hands the device:
// the analytics events recorded and the notifications scheduled.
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
        int _events, _adjustEvents, _deviceCalls;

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

            var bootstrap = Object.FindObjectOfType<Modules.Game.Core.Setup.GameBootstrap>();
            var game = bootstrap != null && bootstrap.GameProxy != null ? bootstrap.GameProxy.EventSignalScope : null;
            if (game != _game && game != null)
            {
                game.MatchHintHandlingStartedSignal.AddListener(count => _log.WriteLine("hint: " + Device.Hint()));
                game.TutorialStepStartedSignal.AddListener((turn, step, first) =>
                {
                    if (step.type == m3core.v3.type.TypeTutorial.MATCH_SET) _log.WriteLine("hint: " + Device.Hint());
                });
            }
            _game = game;

            // The views shown before are looked at too: the engine finds only active ones.
            var views = new HashSet<UIViewBase>(Object.FindObjectsOfType<UIViewBase>());
            views.UnionWith(_shown.Keys);
            foreach (var view in views)
            {
                bool visible = view != null && view.gameObject.activeInHierarchy;
                _shown.TryGetValue(view, out bool was);
                if (visible != was) _log.WriteLine((visible ? "shown: " : "hidden: ") + view.name);
                _shown[view] = visible;
            }

            var events = DeltaDNA.Singleton<DeltaDNA.DDNA>.Instance.Events;
            for (; _events < events.Count; _events++) _log.WriteLine("analytics: " + events[_events].Key);
            for (; _adjustEvents < com.adjust.sdk.Adjust.Events.Count; _adjustEvents++) _log.WriteLine("analytics: adjust " + com.adjust.sdk.Adjust.Events[_adjustEvents].EventToken);
            for (; _deviceCalls < AndroidJavaObject.Calls.Count; _deviceCalls++)
            {
                var call = AndroidJavaObject.Calls[_deviceCalls];
                if (call.Key.EndsWith(".SetNotification")) _log.WriteLine("notification: " + call.Value[0] + " in " + (long)call.Value[1] / 1000 + " s: " + call.Value[3]);
            }
        }
    }
}
