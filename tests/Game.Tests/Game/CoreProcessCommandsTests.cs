using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Core.Packet.Base;
using Modules.Game.Core.Data.Objects.Core.Packet.Impl;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Data.Types.Enum.Input;
using UnityEngine;
using Xunit;

namespace Game.Tests.Game
{
    public class CoreProcessCommandsTests
    {
        [Fact]
        public void AMatchingSwapIsProcessedAndTheTargetCheckHandsItsPackagesOn()
        {
            Runtime.Reset();
            var context = new GameContext();
            context.Initialize();
            var configurator = new CoreConfigurator();
            configurator.loadPointerToConfig("GameData/configPath");
            configurator.loadLevel(1);
            context.ModelScope.CoreModel.Initialize(new CoreSettings { CoreConfigurator = configurator });

            StepMatch step = configurator.loop.possibleSteps()[0];
            PVector2 a = step.actionElements.parent.position.Clone();
            PVector2 b = configurator.core.field.getPositionByDirectionRect(step.actionDirection, a);
            int[] ids = { configurator.core.field.getBox(a).element.id, configurator.core.field.getBox(b).element.id };
            List<IPackage> stillPlaying = null;
            context.SignalScope.GameStillPlayingSignal.AddListener(packages => stillPlaying = packages);

            context.SignalScope.ProcessInputSignal.Dispatch(ids, new[] { a, b }, CoreInputType.Swap);
            context.SignalScope.ProcessMatchesSignal.Dispatch();
            context.SignalScope.CheckGameTargetStateSignal.Dispatch();

            var results = context.ModelScope.CoreProcessModel.ResultPackets;
            CoreProcessPacket input, matches;
            Assert.True(results.TryDequeue(out input));
            Assert.Equal(TypeInputResult.CORRECT, ((CoreInputPacket)input).InputResult);
            Assert.True(results.TryDequeue(out matches));
            List<IPackage> matched = ((CorePackagesPacket)matches).Packages;
            Assert.NotEmpty(matched);
            Assert.Same(matched, stillPlaying);
        }
    }
}
