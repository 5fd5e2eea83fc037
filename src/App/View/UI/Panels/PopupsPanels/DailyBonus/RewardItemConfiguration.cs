/*
 * Inspector-set data for one reward type: the icon, plus the local position and scale that
 * CalendarItem.SetupAvailableReward applies to its reward image. RewardItemsConfigurationList
 * picks an entry by RewardType.
 */
using UnityEngine;
using UnityEngine.UI;

using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels.DailyBonus
{
    public class RewardItemConfiguration : MonoBehaviour
    {
        [SerializeField] Sprite _iconSprite;
        [SerializeField] Vector3 _position;
        [SerializeField] Vector3 _scale;

        [SerializeField] RewardTypes _rewardTypes;

        public Sprite Icon
        {
            get { return _iconSprite; }
        }

        public Vector3 Position
        {
            get { return _position; }
        }

        public Vector3 Scale
        {
            get { return _scale; }
        }

        public RewardTypes RewardType
        {
            get { return _rewardTypes; }
        }
    }
}
