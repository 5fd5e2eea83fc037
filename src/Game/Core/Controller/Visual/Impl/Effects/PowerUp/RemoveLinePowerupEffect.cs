/*
 * Shows a line power-up effect. The provider picks the actor by orientation, and the actor is
 * started in either the start or the end animator state depending on the phase flag.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.PowerUp
{
	public class RemoveLinePowerupEffect : EffectAnimation
	{
		public RemoveLinePowerupEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Hash
		//

		private static readonly int StartHash = Animator.StringToHash ("PowerupLineStart");
		private static readonly int EndHash = Animator.StringToHash ("PowerupLineEnd");

		//
		// Data
		//

		private bool _isHorizontal;
		/// <summary>
		/// This flag chooses between the two phases.
		/// </summary>
		private bool _phaseStart;

		//
		// Setup method
		//

		public void Setup (Vector3 position, bool isHorizontal, bool phaseStart)
		{
			_isHorizontal = isHorizontal;
			_phaseStart = phaseStart;
			base.Setup (position);
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetRemoveLinePowerup (_isHorizontal);
			// Example: phaseStart set to true gives the "PowerupLineStart" state, while false
			// gives "PowerupLineEnd".
			_effectActor.SetAnimatorStateHash (_phaseStart ? RemoveLinePowerupEffect.StartHash : RemoveLinePowerupEffect.EndHash);
		}
	}
}
