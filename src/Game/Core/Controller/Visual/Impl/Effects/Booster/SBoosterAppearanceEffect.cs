/*
 * Shows a booster appearance effect that takes no color. The provider's single actor is started in
 * the "BoosterSuper" animator state.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Booster
{
	public class SBoosterAppearanceEffect : EffectAnimation
	{
		public SBoosterAppearanceEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int AppearanceHash = Animator.StringToHash ("BoosterSuper");

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			// The actor is taken from the provider and has its state hash set in one step, with no
			// per-instance data.
			_effectActor = _actorProviderService.GetSBoosterAppearance ();
			_effectActor.SetAnimatorStateHash (SBoosterAppearanceEffect.AppearanceHash);
		}
	}
}
