/*
 * Shows a line booster appearance effect. The provider picks the actor by color and orientation,
 * and the actor starts in the "BoosterLine" animator state. ChangeSprite forwards a sprite change
 * to that actor.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;
using Modules.Game.Core.View.Actor.Effects.Booster;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Booster
{
	public class HVBoosterAppearanceEffect : EffectAnimation
	{
		public HVBoosterAppearanceEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int AppearanceHash = Animator.StringToHash ("BoosterLine");

		//
		// Data
		//

		private int _color;
		/// <summary>
		/// SetupEffect passes this value with _color to the provider when it picks the actor.
		/// </summary>
		private bool _isHorizontal;

		//
		// Setup method
		//

		public void Setup (int color, Vector3 position, bool isHorizontal)
		{
			_color = color;
			_isHorizontal = isHorizontal;
			base.Setup (position);
		}

		//
		// Class methods
		//

		public void ChangeSprite ()
		{
			((HVBoosterAppearanceActor)_effectActor).ChangeSprite ();
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			// ChangeSprite casts this actor to HVBoosterAppearanceActor. The cast throws if the
			// provider returned another type, and the call fails on null if ChangeSprite is called
			// before this method runs.
			_effectActor = _actorProviderService.GetHVBoosterAppearance (_color, _isHorizontal);
			_effectActor.SetAnimatorStateHash (HVBoosterAppearanceEffect.AppearanceHash);
		}
	}
}
