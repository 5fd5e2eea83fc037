/*
 * Completes a tutorial hint step without showing anything: Setup ignores the step it is given, and
 * Run sets the completion condition at once.
 */
using Common.Extensions;
using m3core.v3.cmp;
using m3core.v3.game.cmp;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.Data.Types.Const.Assets;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Data.Types.Const.Tweening;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Views.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Tutorial
{
    public class TutorialHintTask : GameTask
    {
        public TutorialHintTask(GameContext gameContext) : base(gameContext)
        {
        }

        public void Setup
        (
            SGTutorial tutorialStep
        )
        {}

        protected override void Run()
        {
            // The task therefore finishes on its first completion check.
            _conditionComplete = true;
        }
    }
}
