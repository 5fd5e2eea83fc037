/*
 * Shows a colored effect whose provider actor starts in the "BombIdle" animator state.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Booster
{
	public class VFXBBoosterEffect : EffectAnimation
	{
		public VFXBBoosterEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int IdleHash = Animator.StringToHash ("BombIdle");

		//
		// Data
		//

		private int _color;

		//
		// Setup method
		//

		public void Setup (int color, Vector3 position)
		{
			_color = color;
			base.Setup (position);
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			// _color comes from Setup, so Setup has to run before this method.
			_effectActor = _actorProviderService.GetVFXBBooster (_color);
			_effectActor.SetAnimatorStateHash (VFXBBoosterEffect.IdleHash);
		}
	}
}
