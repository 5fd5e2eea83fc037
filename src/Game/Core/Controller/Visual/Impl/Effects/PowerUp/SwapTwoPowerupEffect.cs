/*
 * Shows a swap power-up effect that can be attached to a target display actor through the
 * container service. SetupEffect must run before SetTarget, because SetTarget uses the typed actor
 * it stores. The effect is attached to at most one target at a time, and Release detaches it.
 */
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Effects.PowerUp;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.PowerUp
{
	public class SwapTwoPowerupEffect : EffectAnimation
	{
		public SwapTwoPowerupEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int ActivationHash = Animator.StringToHash ("PowerupSwap");

		//
		// Data
		//

		private SwapTwoPowerupActor _swapEffectActor;
		private DisplayActor _targetActor;

		//
		// Public methods
		//

		public void SetTarget (DisplayActor targetActor)
		{
			// Detaching first means that calling SetTarget twice moves the effect instead of
			// leaving it attached to two targets.
			ResetTarget ();
			_actorContainerService.AddToContainer (_swapEffectActor, targetActor, true);
			_targetActor = targetActor;
		}

		public void ResetTarget ()
		{
			// With no current target this does nothing, so it can be called repeatedly.
			if (_targetActor == null)
				return;
			_actorContainerService.RemoveFromContainer (_swapEffectActor, _targetActor);
			_targetActor = null;
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetSwapTwoPowerup ();
			_effectActor.SetAnimatorStateHash (SwapTwoPowerupEffect.ActivationHash);

			_swapEffectActor = (SwapTwoPowerupActor)_effectActor;
		}

		protected override void Release ()
		{
			// The effect is detached while the typed actor reference is still set, before the base
			// release.
			ResetTarget ();

			base.Release ();
		}
	}
}
