/*
 * Packet that describes one input: the ids and coordinates involved, the input kind and the
 * result.
 */
using Modules.Game.Core.Data.Objects.Core.Packet.Base;
using Modules.Game.Core.Data.Objects.Core.Packet.Types;
using m3core.v3.type;
using m3core.v3.cmp;
using Modules.Game.Core.Data.Types.Enum.Input;

namespace Modules.Game.Core.Data.Objects.Core.Packet.Impl
{
	public class CoreInputPacket : CoreProcessPacket
	{
		/// <summary>
		/// InputIds and InputCoords are separate arrays that are not tied together by any code
		/// here.
		/// </summary>
		public int[] InputIds;
		public PVector2[] InputCoords;
		public CoreInputType InputType;
		public TypeInputResult InputResult;
	}
}
