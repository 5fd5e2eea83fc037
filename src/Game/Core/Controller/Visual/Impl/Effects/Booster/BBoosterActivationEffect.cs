/*
 * Shows a booster activation effect. The provider picks the effect actor by color and size, and
 * the actor is set to the "BoosterBombActive" animator state.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Booster
{
	public class BBoosterActivationEffect : EffectAnimation
	{
		public BBoosterActivationEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int ActivationHash = Animator.StringToHash ("BoosterBombActive");

		//
		// Data
		//

		private int _color;
		private bool _large;

		//
		// Setup method
		//

		public void Setup (int color, Vector3 position, bool large)
		{
			// SetupEffect reads _color and _large to choose the actor, so they must be set before
			// it runs.
			_color = color;
			_large = large;
			base.Setup (position);
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetBBoosterActivation (_color, _large);
			_effectActor.SetAnimatorStateHash (BBoosterActivationEffect.ActivationHash);
		}
	}
}
