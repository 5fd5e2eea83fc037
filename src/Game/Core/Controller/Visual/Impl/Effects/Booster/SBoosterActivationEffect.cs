/*
 * Shows a booster activation effect for a given color. The provider picks the actor by color, and
 * the actor is started in the "BoosterSuperActive" animator state.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Booster
{
	public class SBoosterActivationEffect : EffectAnimation
	{
		public SBoosterActivationEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int ActivationHash = Animator.StringToHash ("BoosterSuperActive");

		//
		// Data
		//

		private int _color;

		//
		// Setup method
		//

		public void Setup (int color, Vector3 position)
		{
			// SetupEffect reads _color to pick the actor, so _color is stored here first.
			_color = color;
			base.Setup (position);
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetSBoosterActivation (_color);
			_effectActor.SetAnimatorStateHash (SBoosterActivationEffect.ActivationHash);
		}
	}
}
