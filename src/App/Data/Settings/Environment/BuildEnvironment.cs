/*
 * BuildEnvironment is a ScriptableObject asset that bundles a label, an environment type and the
 * client, testing, server, Lanmeza, Adjust, DeltaDNA and store configurations for one build. Its
 * fields are serialized privately and exposed only through getters, so code can only read them
 * while they stay editable on the asset.
 */
using System;
using UnityEngine;
using Modules.App.Data.Settings.Environment.Types;
using Modules.App.Data.Settings.Configuration.Client;
using Modules.App.Data.Settings.Configuration.Testing;
using Modules.App.Data.Settings.Configuration.Server;
using Modules.App.Data.Settings.Configuration.Social;
using Modules.App.Data.Settings.Configuration.Tracking.Adjust;
using Modules.App.Data.Settings.Configuration.Tracking.Delta;
using Modules.App.Data.Settings.Configuration.Store;

namespace Modules.App.Data.Settings.Environment
{
	#region using directives

	#endregion

	public class BuildEnvironment : ScriptableObject
	{
		#region Fields ********************************************

		[SerializeField] private string _label;
		[SerializeField] private BuildEnvironmentType _type;

		/// <summary>
		/// Each configuration is a [Serializable] class, so Unity stores it inline in this asset
		/// rather than as a separate object.
		/// </summary>
		[SerializeField] private ClientConfiguration _clientConfiguration;
		[SerializeField] private TestingConfiguration _testingConfiguration;
		[SerializeField] private ServerConfiguration _serverConfiguration;
		[SerializeField] private LanmezaConfiguration _lanmezaConfiguration;
		[SerializeField] private AdjustConfiguration _adjustConfiguration;
		[SerializeField] private DeltaDNAConfiguration _deltaConfiguration;
		[SerializeField] private IAPConfiguration _iapConfiguration;

		#endregion

		#region Properties ***************************************

		public string Label
		{
			get	{
				return this._label;
			}
		}
		
		public BuildEnvironmentType Type
		{
			get	{
				return this._type;
			}
		}

		/// <summary>
		/// The getters return the stored instances, not copies, so changing a public field on a
		/// returned configuration changes it for every reader of this asset.
		/// </summary>
		public ClientConfiguration ClientConfiguration
		{
			get	{
				return this._clientConfiguration;
			}
		}

		public TestingConfiguration TestingConfiguration
		{
			get	{
				return this._testingConfiguration;
			}
		}

		public ServerConfiguration ServerConfiguration
		{
			get	{
				return this._serverConfiguration;
			}
		}

		public LanmezaConfiguration LanmezaConfiguration
		{
			get	{
				return this._lanmezaConfiguration;
			}
		}

		public AdjustConfiguration AdjustConfiguration
		{
			get	{
				return this._adjustConfiguration;
			}
		}

		public DeltaDNAConfiguration DeltaConfiguration
		{
			get	{
				return this._deltaConfiguration;
			}
		}

		public IAPConfiguration IAPConfiguration
		{
			get	{
				return this._iapConfiguration;
			}
		}

		#endregion
	}
}
