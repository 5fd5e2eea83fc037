/*
 * Packet that carries the elements to shuffle, plus a flag.
 */
using Modules.Game.Core.Data.Objects.Core.Packet.Base;
using System.Collections.Generic;
using m3core.v3.game.api;
using Modules.Game.Core.Data.Objects.Core.Packet.Types;

namespace Modules.Game.Core.Data.Objects.Core.Packet.Impl
{
	public class CoreShufflePacket : CoreProcessPacket
	{
		public List<GElement> ShuffleElements;
		/// <summary>
		/// Set by whoever builds the packet; no code here reads it.
		/// </summary>
		public bool IsPossibleShuffle;
	}
}
