/*
 * Builds and manages the daily bonus calendar as CalendarItem copies of one prefab placed under a
 * container. Each added item is numbered one past the last item in the list. Later lookups, state
 * changes and removals find items by that day number. Items are destroyed with Destroy while
 * playing and with DestroyImmediate in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels.DailyBonus
{
    public class CalendarItemsPanel : UIPanelView
    {
        [SerializeField] List<CalendarItem> _panelItems;
        [SerializeField] CalendarItem _panelItemPrefab;
        [SerializeField] RectTransform _panelItemConteiner;
        [SerializeField] RewardItemsConfigurationList _rewardItemsConfigurationList;

        /// <summary>
        /// Добавить элемент на форму.
        /// </summary>
        public CalendarItem AddPanelItem(CalendarItemType calendarItemType, RewardTypes rewardType)
        {
            CalendarItem item = Instantiate(_panelItemPrefab);
            // Must come before SetupAvailableReward below, which reads from this list.
            item.SetRewardItemsConfigurationList(_rewardItemsConfigurationList);

            item.Setup(calendarItemType);

            // Days continue from the last item in the list: with days 1, 2, 3 the new item gets 4,
            // and an empty list starts at 1.
            if (_panelItems.Count > 0)
            {
                CalendarItem lastItem = _panelItems[_panelItems.Count - 1];
                item.SetDayNumber(lastItem.DayNumber + 1);
            }
            else
            {
                item.SetDayNumber(1);
            }

            item.SetupAvailableReward(rewardType);

            item.transform.SetParent(_panelItemConteiner.transform, false);

            // The object is named after the prefab plus its day, such as the prefab's name
            // followed by " 4".
            item.name = string.Format("{0} {1}", _panelItemPrefab.name, item.DayNumber);
             
            _panelItems.Add(item);

            return item;
        }

        /// <summary>
        /// Удалить все элементы на форме.
        /// </summary>
        public void ResetAllItems()
        {
            if (_panelItems == null || _panelItems.Count == 0) return;

            for (int i = 0; i < _panelItems.Count; i++)
            {
                // Unity does not allow Destroy in edit mode, so edit-time calls use
                // DestroyImmediate instead.
                if (Application.isPlaying)
                {
                    Destroy(_panelItems[i].gameObject);
                }
                else
                {
                    DestroyImmediate(_panelItems[i].gameObject);
                }
            }

            _panelItems.Clear();
        }

        /// <summary>
        /// Удалить конкретный элемент формы.
        /// </summary>
        public void RemovePanelItem(int dayNumber)
        {
            // The other items keep their numbers. Removing day 2 from days 1 to 4 leaves 1, 3, 4,
            // and the next add gets 5. Removing day 4 instead makes the next add reuse 4.
            CalendarItem itemToDestroy = GetPanelItem(dayNumber);

            if (itemToDestroy != null)
            {
                var indexOfItemToDestroy = _panelItems.IndexOf(itemToDestroy);

                if (Application.isPlaying)
                {
                    Destroy(itemToDestroy.gameObject);
                }
                else
                {
                    DestroyImmediate(itemToDestroy.gameObject);
                }

                if (indexOfItemToDestroy >= 0)
                {
                    _panelItems.RemoveAt(indexOfItemToDestroy);
                }
            }
        }

        /// <summary>
        /// Получить конкретный элемент формы.
        /// </summary>
        public CalendarItem GetPanelItem(int dayNumber)
        {
            // Returns the first item with that day number, or null when none has it.
            return _panelItems.Find(delegate (CalendarItem item)
            {
                return item.DayNumber == dayNumber;
            });
        }

        /// <summary>
        /// Установка состояния, отображаемого элемента.
        /// </summary>
        public void SetupItem(int dayNumber, CalendarItemType calendarItemType)
        {
            // The day must exist, since a missing one gives null and the next call fails;
            // SetItemRewardType has the same requirement.
            CalendarItem item = GetPanelItem(dayNumber);

            item.Setup(calendarItemType);
        }

        /// <summary>
        /// Установка типа награды, отображаемого элемента.
        /// </summary>
        public void SetItemRewardType(int dayNumber, RewardTypes rewardType)
        {
            CalendarItem item = GetPanelItem(dayNumber);

            item.SetupAvailableReward(rewardType);
        }
    }
}
