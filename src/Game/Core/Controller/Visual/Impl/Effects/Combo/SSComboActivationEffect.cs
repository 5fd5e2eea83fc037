/*
 * Shows a combo activation effect. The provider's actor is started in the "BoosterSuperSuper"
 * animator state, and no per-instance settings are needed.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Combo
{
	public class SSComboActivationEffect : EffectAnimation
	{
		public SSComboActivationEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int ActivationHash = Animator.StringToHash ("BoosterSuperSuper");

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			// The state hash is a static field, computed once and shared by all instances.
			_effectActor = _actorProviderService.GetSSComboActivation ();
			_effectActor.SetAnimatorStateHash (SSComboActivationEffect.ActivationHash);
		}
	}
}
