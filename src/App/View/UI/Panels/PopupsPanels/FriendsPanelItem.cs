/*
 * One leaderboard row for the scroller. Setup takes a LevelScore's friend avatar, friend name and
 * numeric score and writes them into the image and texts. The name chooses between two fonts using
 * LocalizationService.IsSupportedName. The score is formatted with commas as thousands separators.
 */
using Modules.App.Services.Localization;
using EnhancedUI.EnhancedScroller;
using Modules.App.Data.Levels;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels
{
    public class FriendsPanelItem : EnhancedScrollerCellView
    {
        [SerializeField]
        private Image _avatarImage;

        [SerializeField]
        private Text _nameText;

        [SerializeField]
        private Text _scoreText;

        [SerializeField]
        private Font _defaultFont;

        [SerializeField]
        private Font _font;

        /// <summary>
        /// Reads back the displayed name; FriendsPanel.FindFriendByName matches rows on this value.
        /// </summary>
        public string Name
        {
            get
            {
                return _nameText.text;
            }
        }

        public void Setup(LevelScore score)
        {
            Setup(score.Friend.Avatar, score.Friend.Name, score.NumberScore);
        }

        public void Setup(Sprite avatar, string name, int score)
        {
            SetAvatar(avatar);
            SetName(name);
            SetScore(score);
        }

        public void SetAvatar(Sprite avatar)
        {
            _avatarImage.sprite = avatar;
            _avatarImage.SetNativeSize();
        }

        public void SetName(string name)
        {
            // Names accepted by the localization service use _font; any other name falls back to
            // _defaultFont.
            if (LocalizationService.IsSupportedName(name))
            {
                _nameText.font = _font;
            }
            else
            {
                _nameText.font = _defaultFont;
            }

            _nameText.text = name;
        }

        public void SetScore(int score)
        {
            // A negative score leaves the previous text in place.
            if (score >= 0)
            {
                string stringScore = score.ToString();
                if (stringScore.Length > 3)
                {
                    float splits = (float)stringScore.Length / 3;
                    // splits becomes the comma count. 7 digits give 2.33, which is kept and
                    // truncated to 2. 6 digits give exactly 2.0, which is reduced to 1 so that no
                    // comma lands before the first digit.
                    splits = splits - (int)splits != 0 ? splits : splits - 1;

                    int lenght = stringScore.Length;
                    for (int x = 0; x < (int)splits; x++)
                    {
                        // Commas are inserted right to left. lenght drops by 2 per pass and the
                        // index also drops by x, so each comma sits three digits left of the
                        // previous one: 1234567 becomes 1234,567 and then 1,234,567.
                        stringScore = stringScore.Insert(lenght - 3 - x, ",");
                        lenght -= 2;
                    }
                }

                _scoreText.text = stringScore;
            }
        }
    }
}
