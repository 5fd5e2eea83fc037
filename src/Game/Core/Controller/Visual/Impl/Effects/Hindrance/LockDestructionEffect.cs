/*
 * Shows a lock destruction effect using a provider actor that takes no parameters, with no
 * animator state set here.
 */
using Modules.Game.Core.Controller.Visual.Base;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Hindrance
{
	public class LockDestructionEffect : EffectAnimation
	{
		public LockDestructionEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_effectActor = _actorProviderService.GetLockDestruction ();
		}
	}
}
