/*
 * Scene component whose button handlers call DailyBonusPopup's calendar methods with values set in
 * the inspector. Adding uses the item type and reward type. Removal, item setup and reward changes
 * use the day number. Each click reads the current serialized values.
 */
using UnityEngine;
using Modules.App.View.UI.Popups;
using Modules.App.View.UI.Panels.PopupsPanels.DailyBonus;

public class CalendarItemAdder : MonoBehaviour 
{
    [SerializeField]
    private DailyBonusPopup _dailyBonusPopup;

    [SerializeField]
    private CalendarItemType _calendarItemType;

    [SerializeField]
    private RewardTypes _rewardTypes;

    /// <summary>
    /// The day targeted by the remove, setup and reward calls; adding ignores it.
    /// </summary>
    [SerializeField]
    private int _dayNumber;

    public void OnAddButtonClicked()
    {
        _dailyBonusPopup.AddCalendarPanelItem(_calendarItemType, _rewardTypes);
    }

    public void OnResetAllButtonClicked()
    {
        _dailyBonusPopup.ResetAllCalendarPanelItems();
    }

    public void OnRemoveCalendarItemButtonClicked()
    {
        _dailyBonusPopup.RemoveCalendarPanelItem(_dayNumber);
    }

    public void OnSetupCalendarItemButtonClicked()
    {
        _dailyBonusPopup.SetupCalendarItem(_dayNumber, _calendarItemType);
    }

    public void OnSetupCalendarItemAvaliableRewardButtonClicked()
    {
        _dailyBonusPopup.SetCalendarItemRewardType(_dayNumber, _rewardTypes);
    }
}
