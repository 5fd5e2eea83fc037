/*
 * Shows a single-target power-up effect. The provider picks the actor by color, and the actor
 * starts in the "PowerupOne" animator state.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.PowerUp
{
	public class RemoveOnePowerupEffect : EffectAnimation
	{
		public RemoveOnePowerupEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int ActivationHash = Animator.StringToHash ("PowerupOne");

		//
		// Data
		//

		private int _color;

		//
		// Setup method
		//

		public void Setup (int color, Vector3 position)
		{
			// _color must be set before SetupEffect reads it to choose the actor.
			_color = color;
			base.Setup (position);
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetRemoveOnePowerup (_color);
			_effectActor.SetAnimatorStateHash (RemoveOnePowerupEffect.ActivationHash);
		}
	}
}
