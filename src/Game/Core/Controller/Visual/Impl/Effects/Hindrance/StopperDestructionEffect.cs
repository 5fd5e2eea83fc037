/*
 * Shows a stopper destruction effect using a provider actor that takes no parameters; no animator
 * state is set here.
 */
using Modules.Game.Core.Controller.Visual.Base;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Hindrance
{
	public class StopperDestructionEffect : EffectAnimation
	{
		public StopperDestructionEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetStopperDestruction ();
		}
	}
}
