/*
 * Shows a plague destruction effect whose provider actor starts in the "PlagueDestruct" animator
 * state.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Hindrance
{
	public class PlagueDestructionEffect : EffectAnimation
	{
		public PlagueDestructionEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int DestructionHash = Animator.StringToHash ("PlagueDestruct");

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetPlagueDestruction ();
			// The state id is the static hash, computed once for the class.
			_effectActor.SetAnimatorStateHash (PlagueDestructionEffect.DestructionHash);
		}
	}
}
