/*
 * Holds one instance of each app data model so other code can reach them through shared fields.
 * Initialize builds every model, passes the settings only to AppModel, then marks the scope
 * initialized and raises Initialized synchronously. Release calls Release on AppModel alone and
 * then clears every field. Initialize here takes AppSettings, so it is an overload and not an
 * override, and the base parameterless Initialize stays a no-op for this scope.
 */
using Modules.App.Models;
using Modules.App.Context.Scope.Base;

namespace Modules.App.Context.Scope
{
	public class AppModelScope : AppScopeBase
	{
		/// <summary>
		/// Every model field is null until Initialize runs and null again after Release.
		/// </summary>
		public AppModel AppModel;
		public PlayerModel PlayerModel;
		public StoreModel StoreModel;
		public RewardModel RewardModel;
		public PowerUpModel PowerUpModel;
		public LevelModel LevelModel;
		public AssetModel AssetModel;
		public JourneyModel JourneyModel;
		public MessageModel MessageModel;
		public FriendsModel FriendsModel;
		public TipsModel TipsModel;
		public TutorialModel TutorialModel;
		public RateUsModel RateUsModel;
		public SocialModel SocialModel;
		public InGameModel InGameModel;
		public EnvironmentModel EnvironmentModel;
		public StaticModel StaticModel;
		public GiftsModel GiftsModel;
		public ConnectionModel ConnectionModel;

		public AppModelScope(AppContext appContext) : base(appContext)
		{
		}

		public void Initialize(Data.Settings.AppSettings appSettings)
		{
			AppModel = new AppModel();
			PlayerModel = new PlayerModel();
			StoreModel = new StoreModel();
			RewardModel = new RewardModel();
			PowerUpModel = new PowerUpModel();
			// LevelModel is the only model built with an argument: the default level count defined
			// on its own type.
			LevelModel = new LevelModel(LevelModel.DefaultNumberLevels);
			AssetModel = new AssetModel();
			JourneyModel = new JourneyModel();
			MessageModel = new MessageModel();
			FriendsModel = new FriendsModel();
			TipsModel = new TipsModel();
			TutorialModel = new TutorialModel();
			RateUsModel = new RateUsModel();
			SocialModel = new SocialModel();
			InGameModel = new InGameModel();
			EnvironmentModel = new EnvironmentModel();
			StaticModel = new StaticModel();
			GiftsModel = new GiftsModel();
			ConnectionModel = new ConnectionModel();

			// Runs after all models exist, so AppModel can be set up while the other fields are
			// already filled.
			AppModel.Initialize(appSettings);

			// The flag is set before the event so handlers of Initialized already see
			// IsInitialized as true.
			_isInitialized = true;

			OnInitialized();
		}

		public override void Release()
		{
			// Release must follow Initialize: before it, AppModel is null and this call throws
			// NullReferenceException.
			AppModel.Release ();
			AppModel = null;
			PlayerModel = null;
			StoreModel = null;
			RewardModel = null;
			PowerUpModel = null;
			LevelModel = null;
			AssetModel = null;
			JourneyModel = null;
			MessageModel = null;
			FriendsModel = null;
			TipsModel = null;
			TutorialModel = null;
			RateUsModel = null;
			SocialModel = null;
			InGameModel = null;
			EnvironmentModel = null;
			StaticModel = null;
			GiftsModel = null;
			ConnectionModel = null;
		}
	}
}
