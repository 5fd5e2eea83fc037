/*
 * Value object that gathers the settings groups for starting a game. HintsSettings appears twice,
 * once for regular hints and once for tutorial hints, each with its own timing.
 */
using Modules.Game.Core.Data.Objects.Settings;

namespace Modules.Game.Core.Data.Objects.VO.Initialize
{
    public class InitializeGameVO
    {
        public DebugSettings DebugSettings;
        public CoreSettings CoreSettings;
        public PoolSettings PoolSettings;
        public AssetLibrarySettings AssetLibrarySettings;
        public HintsSettings HintsSettings;
        public HintsSettings TutorialHintsSettings;
        public InputSettings InputSettings;
        public FieldSettings FieldSettings;
    }
}
