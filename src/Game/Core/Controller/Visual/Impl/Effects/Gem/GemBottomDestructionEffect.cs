/*
 * Shows a bottom gem collection effect whose provider actor starts in the "CollectBottom" animator
 * state. A typed reference to that actor is kept next to the base _effectActor and cleared on
 * release.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;
using Modules.Game.Core.View.Actor.Effects.Gem;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Gem
{
	public class GemBottomDestructionEffect : EffectAnimation
	{
		public GemBottomDestructionEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int ActivationHash = Animator.StringToHash ("CollectBottom");

		//
		// Data
		//

		private GemBottomDestructionActor _gemBottomDestructionActor;

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			// The typed reference and _effectActor point to the same object.
			_gemBottomDestructionActor = _actorProviderService.GetGemBottomDestruction ();
			_effectActor = _gemBottomDestructionActor;
			_effectActor.SetAnimatorStateHash (GemBottomDestructionEffect.ActivationHash);
		}

		protected override void Release ()
		{
			// The typed reference is cleared before the base release runs.
			_gemBottomDestructionActor = null;

			base.Release ();
		}
	}
}
