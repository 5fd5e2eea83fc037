/*
 * Shows a hindrance destruction effect. The provider picks the actor by level, and the level stays
 * readable through Level after Setup.
 */
using Modules.Game.Core.Controller.Visual.Base;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Hindrance
{
	public class BaseDestructionEffect : EffectAnimation
	{
		public BaseDestructionEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Data
		//

		private int _level;

		//
		// Properties
		//

		public int Level {
			get {
				return _level;
			}
		}

		//
		// Setup method
		//

		public void Setup (int level, Vector3 position)
		{
			// Level is stored before base.Setup, since SetupEffect needs it to choose the actor.
			_level = level;
			base.Setup (position);
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			// No animator state hash is set here, only the actor is chosen.
			_effectActor = _actorProviderService.GetBaseDestruction (_level);
		}
	}
}
