/*
 * Shows a gem destruction effect. The provider picks the actor by color and no animator state is
 * set here. A typed reference to the actor is kept and cleared on Release.
 */
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.View.Actor.Effects.Gem;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Gem
{
	public class GemDestructionEffect : EffectAnimation
	{
		public GemDestructionEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Data
		//

		private GemDestructionActor _gemDestructionActor;

		private int _color;

		//
		// Setup method
		//

		public void Setup (int color, Vector3 position)
		{
			_color = color;
			base.Setup (position);
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_gemDestructionActor = _actorProviderService.GetGemDestruction (_color);
			// _effectActor and _gemDestructionActor hold the same object.
			_effectActor = _gemDestructionActor;
		}

		protected override void Release ()
		{
			// The typed reference is cleared before base.Release.
			_gemDestructionActor = null;

			base.Release ();
		}
	}
}
