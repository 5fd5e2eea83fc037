/*
 * Shows a destruction effect with a provider actor that takes no parameters. A second reference to
 * that actor is kept and is cleared on Release before the base class releases.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Gem
{
	public class GemDestructionSuperEffect : EffectAnimation
	{
		public GemDestructionSuperEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Data
		//

		private Modules.Game.Core.View.Actor.Base.EffectActor _gemDestructionSuperActor;

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_gemDestructionSuperActor = _actorProviderService.GetGemDestructionSuper ();
			_effectActor = _gemDestructionSuperActor;
		}

		protected override void Release ()
		{
			// Cleared before base.Release, so this object keeps no reference to the actor
			// afterwards.
			_gemDestructionSuperActor = null;

			base.Release ();
		}
	}
}
