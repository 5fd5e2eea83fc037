/*
 * Static tuning values for removing actors: a per-frame share of 0.1 and a fixed temporary
 * position of (100, 100, 0).
 */
using UnityEngine;

namespace Modules.Game.Core.Data.Types.Const.Actor
{
    public class ActorConfigs
    {
        public static readonly float RemoveActorsPerFramePercent = 0.1f;
        public static readonly Vector3 RemoveActorsTempPosition = new Vector3(100f, 100f, 0f);
    }
}
