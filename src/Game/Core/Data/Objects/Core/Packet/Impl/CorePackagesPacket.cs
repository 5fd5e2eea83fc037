/*
 * Packet that wraps a list of packages.
 */
using System.Collections.Generic;
using m3core.v3.api;
using Modules.Game.Core.Data.Objects.Core.Packet.Base;
using Modules.Game.Core.Data.Objects.Core.Packet.Types;

namespace Modules.Game.Core.Data.Objects.Core.Packet.Impl
{
	public class CorePackagesPacket : CoreProcessPacket
	{
		public List<IPackage> Packages;
	}
}
