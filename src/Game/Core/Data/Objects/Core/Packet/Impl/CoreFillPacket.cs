/*
 * Packet that carries a list of fill instructions.
 */
using System.Collections.Generic;
using m3core.v3.cmp;
using Modules.Game.Core.Data.Objects.Core.Packet.Base;
using Modules.Game.Core.Data.Objects.Core.Packet.Types;

namespace Modules.Game.Core.Data.Objects.Core.Packet.Impl
{
	public class CoreFillPacket : CoreProcessPacket
	{
		public List<TrafficInstruction> FillInstructions;
	}
}
