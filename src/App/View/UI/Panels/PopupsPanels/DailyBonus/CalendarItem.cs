/*
 * One day of the daily bonus calendar. Setup stores the state and shows the one image for Done,
 * Available or NotAvailable. SetDayNumber writes the day label. SetupAvailableReward looks up the
 * reward's configuration in the shared list and applies its icon, position and scale. The
 * configuration list must be set, in the inspector or through SetRewardItemsConfigurationList,
 * before the reward is set up.
 */
using UnityEngine;
using UnityEngine.UI;

using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels.DailyBonus
{
    public class CalendarItem : UIViewBase
    {
        [SerializeField] Image _doneImage;
        [SerializeField] Image _availableImage;
        [SerializeField] Image _availableRewardImage; //reward content
        [SerializeField] Image _notAvailableImage;
        [SerializeField] Text _notAvailableDayText; //day number as text
        [SerializeField] RewardItemsConfigurationList _rewardItemsConfigurationList;

        [SerializeField] int _dayNumber;
        private RewardTypes _rewardType;

        /// <summary>
        /// New items count as NotAvailable until Setup is called.
        /// </summary>
        private CalendarItemType _calendarItemType = CalendarItemType.NotAvailable;

        public int DayNumber
        {
            get { return _dayNumber; }
        }

        public CalendarItemType CalendarItemType
        {
            get { return _calendarItemType; }
        }

        public RewardTypes RewardType
        {
            get { return _rewardType; }
        }

        public void SetRewardItemsConfigurationList(RewardItemsConfigurationList rewardItemsConfigurationList)
        {
            _rewardItemsConfigurationList = rewardItemsConfigurationList;
        }

        public void Setup(CalendarItemType calendarItemType)
        {
            _calendarItemType = calendarItemType;

            // A value other than these three hides all three images.
            SetDoneImageActive(_calendarItemType == CalendarItemType.Done);
            SetAvailableImageActive(_calendarItemType == CalendarItemType.Available);
            SetNotAvailableImageActive(_calendarItemType == CalendarItemType.NotAvailable);
        }

        public void SetDayNumber(int dayNumber)
        {
            // Zero or negative numbers become 1: 0 gives 1, -3 gives 1, and 5 stays 5.
            _dayNumber = dayNumber <= 0 ? 1 : dayNumber;

            _notAvailableDayText.text = _dayNumber.ToString();
        }

        public void SetupAvailableReward(RewardTypes rewardType)
        {
            _rewardType = rewardType;

            // Find returns null when no configuration matches the type, and the next line would
            // then fail, so every RewardTypes value in use needs an entry.
            RewardItemConfiguration rewardConfig = _rewardItemsConfigurationList.GetRewardItemConfiguration(_rewardType);

            _availableRewardImage.sprite = rewardConfig.Icon;
            // Native size is applied before the configured scale, so the scale multiplies the
            // sprite's own size.
            _availableRewardImage.SetNativeSize();
            _availableRewardImage.transform.localPosition = rewardConfig.Position;
            _availableRewardImage.transform.localScale = rewardConfig.Scale;
        }

        public void SetDoneImageActive(bool isActive)
        {
            _doneImage.gameObject.SetActive(isActive);
        }

        public void SetAvailableImageActive(bool isActive)
        {
            _availableImage.gameObject.SetActive(isActive);
        }

        public void SetNotAvailableImageActive(bool isActive)
        {
            _notAvailableImage.gameObject.SetActive(isActive);
        }
    }
}
