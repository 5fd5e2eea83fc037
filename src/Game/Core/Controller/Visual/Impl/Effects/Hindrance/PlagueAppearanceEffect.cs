/*
 * Shows a plague appearance effect whose provider actor starts in the "PlagueAppear" animator
 * state.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Hindrance
{
	public class PlagueAppearanceEffect : EffectAnimation
	{
		public PlagueAppearanceEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int AppearanceHash = Animator.StringToHash ("PlagueAppear");

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetPlagueAppearance ();
			// The shared static hash is applied to the actor on every setup.
			_effectActor.SetAnimatorStateHash (PlagueAppearanceEffect.AppearanceHash);
		}
	}
}
