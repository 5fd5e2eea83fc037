/*
 * Shows a score number. The provider picks a text actor by color, the actor's text is set to the
 * score, and that actor is used as the effect actor.
 */
using System.Globalization;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.View.Actor.Effects.Text;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Impl.Effects.Scores
{
	public class ScoresEffect : EffectAnimation
	{
		public ScoresEffect (Modules.Game.Core.Context.GameContext gameContext) : base (gameContext)
		{
		}

		//
		// Data
		//

		private PowerText _scoresActor;

		private int _scores;
		private int _color;

		//
		// Setup method
		//

		public void Setup (int scores, int color, Vector3 position)
		{
			_scores = scores;
			_color = color;
			base.Setup (position);
		}

		//
		// Overriding methods
		//

		protected override void SetupEffect ()
		{
			_scoresActor = _actorProviderService.GetScoresText (_color);
			// Formatting with the invariant culture keeps the digits the same whatever the device
			// locale is; for example, 1500 becomes "1500".
			_scoresActor.SetText (_scores.ToString (CultureInfo.InvariantCulture));
			_effectActor = _scoresActor;
		}

		protected override void Release ()
		{
			_scoresActor = null;

			base.Release ();
		}
	}
}
