/*
 * Shows a line booster activation effect. The provider picks the actor by color and orientation,
 * and the actor is started in the "BoosterLineActive" animator state.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;
using Modules.Game.Core.View.Actor.Effects.Booster;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Booster
{
	public class HVBoosterActivationEffect : EffectAnimation
	{
		public HVBoosterActivationEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int ActivationHash = Animator.StringToHash ("BoosterLineActive");

		//
		// Data
		//

		private int _color;
		/// <summary>
		/// SetupEffect passes this value with _color to the provider to choose the actor.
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
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			// Both fields are read here, so Setup must have stored them first.
			_effectActor = _actorProviderService.GetHVBoosterActivation (_color, _isHorizontal);
			_effectActor.SetAnimatorStateHash (HVBoosterActivationEffect.ActivationHash);
		}
	}
}
