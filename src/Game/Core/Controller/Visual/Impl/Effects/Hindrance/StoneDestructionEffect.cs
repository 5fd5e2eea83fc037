/*
 * Shows a stone destruction effect whose provider actor starts in the "StoneDestruct" animator
 * state.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Hindrance
{
	public class StoneDestructionEffect : EffectAnimation
	{
		public StoneDestructionEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int DestructionHash = Animator.StringToHash ("StoneDestruct");

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetStoneDestruction ();
			// The hash is computed once and reused by every instance.
			_effectActor.SetAnimatorStateHash (StoneDestructionEffect.DestructionHash);
		}
	}
}
