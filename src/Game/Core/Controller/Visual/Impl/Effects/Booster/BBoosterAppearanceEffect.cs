/*
 * Shows a booster appearance effect. The provider picks the actor by color and it starts in the
 * "BoosterBomb" animator state. ChangeSprite lets a caller tell that actor to swap its sprite.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;
using Modules.Game.Core.View.Actor.Effects.Booster;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Booster
{
	public class BBoosterAppearanceEffect : EffectAnimation
	{
		public BBoosterAppearanceEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int AppearanceHash = Animator.StringToHash ("BoosterBomb");

		//
		// Data
		//

		private int _color;

		//
		// Setup method
		//

		public void Setup (int color, Vector3 position)
		{
			// _color must be in place before SetupEffect reads it to choose the actor.
			_color = color;
			base.Setup (position);
		}

		//
		// Class methods
		//

		public void ChangeSprite ()
		{
			((BBoosterAppearanceActor)_effectActor).ChangeSprite ();
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			// ChangeSprite casts this actor to BBoosterAppearanceActor. The cast throws if the
			// provider returned another type, and the call fails on null if ChangeSprite runs
			// before this method.
			_effectActor = _actorProviderService.GetBBoosterAppearance (_color);
			_effectActor.SetAnimatorStateHash (BBoosterAppearanceEffect.AppearanceHash);
		}
	}
}
