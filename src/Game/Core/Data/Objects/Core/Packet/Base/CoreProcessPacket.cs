/*
 * Base type for the process packets. It carries only a packet type that tells which derived
 * payload is present.
 */
using Modules.Game.Core.Data.Objects.Core.Packet.Types;
using m3core.v3.type;
using m3core.v3.cmp;
using Modules.Game.Core.Data.Types.Enum.Input;
using m3core.v3.api;
using m3core.v3.game.api;

namespace Modules.Game.Core.Data.Objects.Core.Packet.Base
{
	public class CoreProcessPacket
	{
		/// <summary>
		/// Names the kind of payload, so a reader can pick the matching derived packet type.
		/// </summary>
		public CoreProcessPacketType PacketType;
	}
}
