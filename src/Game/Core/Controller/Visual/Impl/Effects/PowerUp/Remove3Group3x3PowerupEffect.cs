/*
 * Shows a power-up effect using a provider actor that takes no parameters; no animator state is
 * set here.
 */
using Modules.Game.Core.Controller.Visual.Base;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.PowerUp
{
	public class Remove3Group3x3PowerupEffect : EffectAnimation
	{
		public Remove3Group3x3PowerupEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetRemove3Group3x3Powerup ();
		}
	}
}
