/*
 * Shows a level popup before a level and after a win or a loss, and its behavior depends on a
 * stored popup type. SetType must be called before Setup, because Setup reads the stored type to
 * configure the info and buttons panels and to choose the highlight and goal panel for each case.
 * The other setters forward goals, scores, lives and friends' leaderboard data to the stars, info,
 * buttons and friends panels. Play, next, retry and connect clicks come from child panel events
 * subscribed in Initialize and removed in Release, while close and fader clicks come from
 * inspector methods. All of them are raised again as this popup's own events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels;
using Modules.App.View.UI.Panels.PopupsPanels;
using Modules.App.Data.Levels;
using Common.UI;

namespace Modules.App.View.UI.Popups
{
	public class LevelTargetPopup : UIPopupView
	{
		/// <summary>
		/// Holds the enum's default value until SetType is called.
		/// </summary>
		private LevelTargetPopupType _levelTargetPopupType;

		[SerializeField]
		private Image _highlightImage;
		[SerializeField]
		private Text _levelNumberText;
		[SerializeField]
		private Button _closeButton;
		[SerializeField]
		private StarsPanel _starsPanel;
		[SerializeField]
		private LevelTargetInfoPanel _infoPanel;
		[SerializeField]
		private ButtonsPanel _buttonsPanel;
		[SerializeField]
		private FriendsScoresPanel _friendsScoresPanel;
		/// <summary>
		/// Exposed through the getters below so other code can locate these buttons' rect
		/// transforms.
		/// </summary>
		[SerializeField]
		private RectTransform _playButtonRect;
		[SerializeField]
		private RectTransform _nextButtonRect;
		[SerializeField]
		private RectTransform _retryButtonRect;

		/// <summary>
		/// Close popup.
		/// </summary>
		public event Action CloseButtonClicked;

		/// <summary>
		/// Close popup.
		/// </summary>
		public event Action FaderButtonClicked;

		/// <summary>
		/// Play level.
		/// </summary>
		public event Action PlayButtonClicked;

		/// <summary>
		/// Show next level.
		/// </summary>
		public event Action NextButtonClicked;

		/// <summary>
		/// Replay level.
		/// </summary>
		public event Action RetryButtonClicked;

		public event Action ConnectButtonClicked;

		/// <summary>
		/// Play star sound
		/// </summary>
		public event Action<int> PlayStarsSound;

		public LevelTargetPopup() : base()
		{
		}

		//Get.

		public LevelTargetPopupType LevelTargetPopupType
		{
			get
			{
				return _levelTargetPopupType;
			}
		}

		public RectTransform PlayButtonRect
		{
			get
			{
				return _playButtonRect;
			}
		}

		public RectTransform NextButtonRect
		{
			get
			{
				return _nextButtonRect;
			}
		}

		public RectTransform RetryButtonRect
		{
			get
			{
				return _retryButtonRect;
			}
		}

		protected override void Initialize()
		{
			base.Initialize();

			// Play, next and retry come from the buttons panel rather than the inspector, and each
			// one is removed again in Release.
			_buttonsPanel.PlayButtonClicked += OnPlayClicked;
			_buttonsPanel.NextButtonClicked += OnNextClicked;
			_buttonsPanel.RetryButtonClicked += OnRetryClicked;
			_friendsScoresPanel.ConnectButtonClicked += OnConnectClicked;
		}

		protected override void Release()
		{
			_buttonsPanel.PlayButtonClicked -= OnPlayClicked;
			_buttonsPanel.NextButtonClicked -= OnNextClicked;
			_buttonsPanel.RetryButtonClicked -= OnRetryClicked;
			_friendsScoresPanel.ConnectButtonClicked -= OnConnectClicked;

			base.Release();
		}

		private void PlayStar1()
		{
			// Raises PlayStarsSound with 1. The sibling methods pass 2 and 3, so one subscriber
			// can pick the sound by star number.
			if (PlayStarsSound != null)
				PlayStarsSound(1);
		}

		private void PlayStar2()
		{
			if (PlayStarsSound != null)
				PlayStarsSound(2);
		}

		private void PlayStar3()
		{
			if (PlayStarsSound != null)
				PlayStarsSound(3);
		}

		public void SetCloseButtonActive(bool isActive)
		{
			_closeButton.gameObject.SetActive(isActive);
		}

		public void SetType(LevelTargetPopupType type)
		{
			_levelTargetPopupType = type;
		}

		public void SetHighlightImageActive(bool isActive)
		{
			_highlightImage.gameObject.SetActive(isActive);
		}

		public void SetLevelNumberTextValue(string levelLocalize, int levelNumber)
		{
			// Trims only spaces from both ends of the localized word and then adds one space and
			// the number, so " Level " and 7 give "Level 7".
			_levelNumberText.text = string.Format("{0} {1}", levelLocalize.Trim(new char[] { ' ' }), levelNumber);
		}

		public void Setup(GoalPanelType goalPanelType)
		{
			// Stars are reset first so stars from an earlier showing are cleared. The info and
			// buttons panels are then set from the stored type.
			ResetStarsPanel();
			SetupInfoPanel(_levelTargetPopupType);
			SetupButtonsPanel(_levelTargetPopupType);

			// Only PreLevel sets up the goal panel, so goalPanelType is ignored after a win or a
			// loss. The highlight shows only after a win, and any other enum value changes neither
			// the highlight nor the goal panel.
			switch(_levelTargetPopupType)
			{
				case LevelTargetPopupType.AfterLevelWin:
					SetHighlightImageActive(true);
					break;
				case LevelTargetPopupType.AfterLevelLose:
					SetHighlightImageActive(false);
					break;
				case LevelTargetPopupType.PreLevel:
					SetupGoalPanel(goalPanelType);
					SetHighlightImageActive(false);
					break;
			}
		}

		public void SetStarsActive(int starsCount, bool isAnimated)
		{
			_starsPanel.SetStarsActive(starsCount, isAnimated);
		}

		public void ResetStarsPanel()
		{
			_starsPanel.Reset();
		}

		public void SetupInfoPanel(LevelTargetPopupType targetLevelPopupType)
		{
			_infoPanel.Setup(targetLevelPopupType);
		}

		public void SetGoalText(string goal)
		{
			_infoPanel.SetGoalText(goal);
		}

		public void SetupGoalPanel(GoalPanelType goalPanelType)
		{
			_infoPanel.SetupGoalPanel(goalPanelType);
		}

		public void SetupGoalElement(GoalElementType goalElementType, int count, bool isComplete)
		{
			_infoPanel.SetupGoalElement(goalElementType, count, isComplete);
		}

		public void SetGoalScoreTextValue(int value)
		{
			_infoPanel.SetGoalScoreTextValue(value);
		}

		public void SetMessageText(string message)
		{
			_infoPanel.SetMessageText(message);
		}

		public void SetResultScoreValue(int score)
		{
			_infoPanel.SetResultScoreValue(score);
		}

		public void SetCharacterActive(LevelTargetPopupType levelTargetPopupType)
		{
			_infoPanel.SetCharacterActive(levelTargetPopupType);
		}

		public void SetupButtonsPanel(LevelTargetPopupType targetLevelPopupType)
		{
			_buttonsPanel.Setup(targetLevelPopupType);
		}

		public void SetLifesCountText(int count)
		{
			_buttonsPanel.SetLifesCountText(count);
		}

		public void SetupFriendsScorePanel(bool isConnected)
		{
			_friendsScoresPanel.Setup(isConnected);
		}

		public void SetFriendsScorePanelActive(bool isActive)
		{
			_friendsScoresPanel.SetVisible(isActive);
		}

		public void SetFriendsLeaderboard(List<LevelScore> leaderboard)
		{
			_friendsScoresPanel.SetFriendsLeaderboard(leaderboard);
		}

		public FriendsPanelItem FindFriendByName(string name)
		{
			return _friendsScoresPanel.FindFriendByName(name);
		}

		public void ResetAllFriends()
		{
			_friendsScoresPanel.ResetAllFriends();
		}

		public void SetConnectMessageText(string message)
		{
			_friendsScoresPanel.SetMessageText(message);
		}

		//Be called from inspector.
		public void OnCloseButtonClicked()
		{
			this.OnCloseClicked();
		}

		public void OnFaderButtonClicked()
		{
			this.OnFaderClicked();
		}
		
		private void OnCloseClicked()
		{
			if (this.CloseButtonClicked != null)
				this.CloseButtonClicked();
		}

		private void OnFaderClicked()
		{
			if (this.FaderButtonClicked != null)
				this.FaderButtonClicked();
		}

		private void OnPlayClicked()
		{
			if (this.PlayButtonClicked != null)
				this.PlayButtonClicked();
		}

		private void OnNextClicked()
		{
			if (this.NextButtonClicked != null)
				this.NextButtonClicked();
		}

		private void OnRetryClicked()
		{
			if (this.RetryButtonClicked != null)
				this.RetryButtonClicked();
		}

		private void OnConnectClicked()
		{
			if (this.ConnectButtonClicked != null)
				this.ConnectButtonClicked();
		}
	}
}
