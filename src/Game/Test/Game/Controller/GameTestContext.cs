/*
 * Inspector holder for the bootstrap, settings, level number and tutorial flag used by game tests.
 */
namespace Modules.Game.Test.Game.Controller
{
	using Modules.Game.Core.Data.Objects.Settings;
	using Modules.Game.Core.Setup;
	using UnityEngine;

	public class GameTestContext : MonoBehaviour
	{
		public GameBootstrap GameBootstrap;
		public DebugSettings DebugSettings;
		public FieldSettings FieldSettings;
		public PoolSettings PoolSettings;
		public InputSettings InputSettings;
		public AssetLibrarySettings AssetLibrarySettings;
		public HintsSettings HintsSettings;
		public HintsSettings TutorialHintsSettings;

		public int LevelNumber;
		public bool IsTutorialMode;

		private void Awake()
		{
			// Caps the frame rate when the component awakes.
			Application.targetFrameRate = 60;
		}
	}
}
