/*
 * Checks two behaviours of the Signal types. A listener removed from inside another listener is
 * not called in that dispatch or later ones. A four-argument signal dispatched with three
 * arguments passes 0 as the last one.
 */
using System.Collections.Generic;
using Common.Tools.Signal.Impl;
using Xunit;

namespace Game.Tests.Common
{
    public class SignalTests
    {
        [Fact]
        public void AListenerRemovedDuringADispatchIsNotCalledAnyMore()
        {
            var signal = new Signal<int>();
            var calls = new List<string>();
            System.Action<int> second = n => calls.Add("second " + n);
            // The first listener removes the second before the second's turn comes, so "second"
            // never appears in either dispatch.
            signal.AddListener(n => { calls.Add("first " + n); signal.RemoveListener(second); });
            signal.AddListener(second);

            signal.Dispatch(1);
            signal.Dispatch(2);

            Assert.Equal(new[] { "first 1", "first 2" }, calls);
        }

        [Fact]
        public void AFourArgumentSignalDispatchedWithThreeGivesTheLastItsDefault()
        {
            var signal = new Signal<float, string, object, float>();
            // Starting at -1 shows that the listener did run and wrote 0f.
            float spacing = -1f;
            signal.AddListener((delay, position, target, s) => spacing = s);

            signal.Dispatch(0.5f, "left", null);

            Assert.Equal(0f, spacing);
        }
    }
}
