/*
 * Shows a shuffle power-up effect whose provider actor starts in the "PowerupShuffle" animator
 * state.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.PowerUp
{
	public class ShufflePowerupEffect : EffectAnimation
	{
		public ShufflePowerupEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int ActivationHash = Animator.StringToHash ("PowerupShuffle");

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetShufflePowerup ();
			// The hash is computed once for the class and shared by every instance.
			_effectActor.SetAnimatorStateHash (ShufflePowerupEffect.ActivationHash);
		}
	}
}
