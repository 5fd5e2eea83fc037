/*
 * Test UI for the game. It holds inspector-assigned buttons, texts and two panels, shows or hides
 * each button by activating its GameObject, and writes goal, progress and result text in Russian.
 * SetTargetText and SetTargetProgressText both build their text with GetTargetString. That method
 * turns an ITarget's configuration and move limit into a multi-line summary, reading either the
 * required values or the collected ones. The two panel getters hand panels to callers that fit the
 * camera to them.
 */
using m3core.v3.api;
using m3core.v3.type;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.Game.Test.Game.View
{
    public class GameTestView : MonoBehaviour
    {
        [SerializeField]
        private Button _initializeGameButton;
        [SerializeField]
        private Button _startGameButton;
        [SerializeField]
        private Button _restartGameButton;
        [SerializeField]
        private Button _continueGameButton;
        [SerializeField]
        private Button _stopGameButton;
        [SerializeField]
        private Button _releaseGameButton;
        [SerializeField]
        private Button _snozzcumberPowerUpButton;
        [SerializeField]
        private Button _netPowerUpButton;
        [SerializeField]
        private Button _frobscottlePowerUpButton;
        [SerializeField]
        private Button _dreamTrumpetPowerUpButton;
        [SerializeField]
        private Button _casePowerUpButton;
        [SerializeField]
        private Button _approveInputButton;
        [SerializeField]
        private Button _cancelInputButton;
        [SerializeField]
        private Text _targetText;
        [SerializeField]
        private Text _targetProgressText;
        [SerializeField]
        private Text _targetResultText;
        [SerializeField]
        private Text _gameResultText;
        [SerializeField]
        private RectTransform _rectPanel1;
        [SerializeField]
        private RectTransform _rectPanel2;

        #region Public

        /// <summary>
        /// Each Set…Visible method toggles the button's whole GameObject, so a hidden button also
        /// stops receiving clicks.
        /// </summary>
        public void SetInitializeGameButtonVisible(bool isVisible)
        {
            _initializeGameButton.gameObject.SetActive(isVisible);
        }

        public void SetStartGameButtonVisible(bool isVisible)
        {
            _startGameButton.gameObject.SetActive(isVisible);
        }

        public void SetRestartGameButtonVisible(bool isVisible)
        {
            _restartGameButton.gameObject.SetActive(isVisible);
        }

        public void SetContinueGameButtonVisible(bool isVisible)
        {
            _continueGameButton.gameObject.SetActive(isVisible);
        }

        public void SetStopGameButtonVisible(bool isVisible)
        {
            _stopGameButton.gameObject.SetActive(isVisible);
        }

        public void SetReleaseGameButtonVisible(bool isVisible)
        {
            _releaseGameButton.gameObject.SetActive(isVisible);
        }

        public void SetSnozzcumberPowerUpButtonVisible(bool isVisible)
        {
            _snozzcumberPowerUpButton.gameObject.SetActive(isVisible);
        }

        public void SetNetPowerUpButtonVisible(bool isVisible)
        {
            _netPowerUpButton.gameObject.SetActive(isVisible);
        }

        public void SetFrobscottlePowerUpButtonVisible(bool isVisible)
        {
            _frobscottlePowerUpButton.gameObject.SetActive(isVisible);
        }

        public void SetDreamTrumpetPowerUpButtonVisible(bool isVisible)
        {
            _dreamTrumpetPowerUpButton.gameObject.SetActive(isVisible);
        }

        public void SetCasePowerUpButtonVisible(bool isVisible)
        {
            _casePowerUpButton.gameObject.SetActive(isVisible);
        }

        public void SetApproveInputButtonVisible(bool isVisible)
        {
            _approveInputButton.gameObject.SetActive(isVisible);
        }

        public void SetCancelInputButtonVisible(bool isVisible)
        {
            _cancelInputButton.gameObject.SetActive(isVisible);
        }

        public void SetTargetText(ITarget target)
        {
            // A null target leaves the previous goal text in place rather than clearing it.
            if (target == null)
            {
                return;
            }

            string str = GetTargetString(target);
            // The goal line is the "Цель уровня:" label followed by the full summary, so the text
            // spans several lines.
            string targetText = string.Format("Цель уровня: {0}", str);
            _targetText.text = targetText;
        }

        public void SetTargetProgressText(ITarget targetProgress)
        {
            if (targetProgress == null)
            {
                return;
            }

            // Passing true switches GetTargetString to collected and current values instead of
            // required and base ones.
            string str = GetTargetString(targetProgress, true);
            string targetProgressText = string.Format("Прогресс цели: {0}", str);
            _targetProgressText.text = targetProgressText;
        }

        public void SetTargetResultText(bool isComplete)
        {
            // false gives the failed label and true the achieved one.
            _targetResultText.text = string.Format("Цель: {0}", (isComplete == false) ? "Провалена" : "Достигнута");
        }

        public void SetGameResultText(bool isFinished)
        {
            // false shows the game as in progress, true as finished.
            _gameResultText.text = string.Format("Игра: {0}", (isFinished == false) ? "В процессе" : "Завершена");
        }

        public void ClearTargetResultText()
        {
            // Result texts are emptied rather than hidden, so the label objects stay active.
            _targetResultText.text = string.Empty;
        }

        public void ClearGameResultText()
        {
            _gameResultText.text = string.Empty;
        }

        /// <summary>
        /// The mediator uses panel 1 for height fitting and panel 2 for width fitting.
        /// </summary>
        public RectTransform GetRectPanel1()
        {
            return _rectPanel1;
        }

        public RectTransform GetRectPanel2()
        {
            return _rectPanel2;
        }

        #endregion

        #region Private

        /// <summary>
        /// Builds five newline-separated sections in a fixed order: title, moves, score, floor and
        /// elements. Each section is empty unless its data exists, but the separators remain, so
        /// absent sections leave blank lines.
        /// </summary>
        private string GetTargetString(ITarget target, bool isTargetProgress = false)
        {
            if (target == null)
            {
                return string.Empty;
            }

            List<m3core.v3.cmp.TrSetting> trSettings = target.configuration;
            m3core.v3.cmp.TrLimitation trLimitation = target.limitation;
            // List.Find returns null when no setting of that type exists, which switches the
            // matching section below off. FindAll returns an empty list instead.
            m3core.v3.cmp.TrSetting hightScoreTaskSettings = trSettings.Find(settings => settings.type == TypeTrSetting.USER_SCORE);
            m3core.v3.cmp.TrSetting scoreTaskSettings = trSettings.Find(settings => settings.type == TypeTrSetting.SCORE);
            m3core.v3.cmp.TrSetting floorTaskSettings = trSettings.Find(settings => settings.type == TypeTrSetting.FLOOR);
            List<m3core.v3.cmp.TrSetting> elementTaskSettingsList = trSettings.FindAll(settings => settings.type == TypeTrSetting.ELEMENT);

            string movesStr = string.Empty;
            if (trLimitation != null)
            {
                // The goal shows the base move allowance and progress shows the current value;
                // with no limitation, the moves line is empty.
                int numberOfMoves = (isTargetProgress == false) ? trLimitation.baseValue : trLimitation.currentValue;
                movesStr = string.Format("Количество ходов: {0}", numberOfMoves);
            }

            string scoreStr = string.Empty;
            if (scoreTaskSettings != null)
            {
                // Progress mode reads the collected value from the USER_SCORE setting, not the
                // SCORE setting. When that setting is absent, the SCORE setting's collected value is used.
                int needRollScore = (isTargetProgress == false) ? scoreTaskSettings.needToCollected : ((hightScoreTaskSettings != null) ? hightScoreTaskSettings.collected : scoreTaskSettings.collected);
                // The yes/no line only reports whether the target type is HIGHT_SCORE; the number
                // on the next line is shown either way.
                string targetTypeScoreStr = string.Format("Набрать очки: {0}", (target.type == TypeTarget.HIGHT_SCORE) ? "Да" : "Нет");
                // For example, a HIGHT_SCORE goal needing 5000 reads "Набрать очки: Да", then
                // "5000" on the next line.
                scoreStr = string.Format("{0}\n{1}", targetTypeScoreStr, needRollScore);
            }

            string floorStr = string.Empty;
            if (floorTaskSettings != null)
            {
                // Goal mode shows the required floor count and progress mode the collected count.
                int countFloor = (isTargetProgress == false) ? floorTaskSettings.needToCollected : floorTaskSettings.collected;
                bool needCheckFloor = (target.type == TypeTarget.CLEAR_FLOOR);
                string targetTypeFloorStr = string.Format("Очистить подложки: {0}", (needCheckFloor == false) ? "Нет" : "Да");
                string countFloorStr = string.Empty;
                // The floor count is appended only for a CLEAR_FLOOR target; other types show just
                // the "Нет" line.
                if (needCheckFloor)
                {
                    countFloorStr = string.Format("\n{0}", countFloor);
                }
                floorStr = string.Format("{0}{1}", targetTypeFloorStr, countFloorStr);
            }

            string elementStr = string.Empty;
            if (elementTaskSettingsList.Count > 0)
            {
                // Element settings are listed whenever present, but the "Да" flag is set only for
                // RECIPE and RECIPE_SPECIAL targets.
                bool needCheckElement = (target.type == TypeTarget.RECIPE) || (target.type == TypeTarget.RECIPE_SPECIAL);
                string targetTypeElementStr = string.Format("Собрать элементы: {0}", (needCheckElement == false) ? "Нет" : "Да");
                string countElementStr = string.Empty;
                // The list starts on a new line under the header.
                countElementStr = "\n";
                for (int i = 0, limit = elementTaskSettingsList.Count; i < limit; i++)
                {
                    m3core.v3.cmp.TrSetting elementTaskSettings = elementTaskSettingsList[i];
                    // Each element setting's component carries the colour code and element type
                    // shown in its entry.
                    m3core.v3.cmp.TrComponent trComponent = elementTaskSettings.component;

                    string colorStr;
                    // Colour codes 1 to 6 map to blue, green, orange, red, purple and yellow; any
                    // other code is labelled "нет".
                    switch (trComponent.color)
                    {
                        case 1:
                        {
                            colorStr = "синий";
                            break;
                        }
                        case 2:
                        {
                            colorStr = "зелёный";
                            break;
                        }
                        case 3:
                        {
                            colorStr = "оранжевый";
                            break;
                        }
                        case 4:
                        {
                            colorStr = "красный";
                            break;
                        }
                        case 5:
                        {
                            colorStr = "фиолетовый";
                            break;
                        }
                        case 6:
                        {
                            colorStr = "жёлтый";
                            break;
                        }
                        default:
                        {
                            colorStr = "нет";
                            break;
                        }
                    }

                    string typeElementStr = string.Empty;
                    // Only JEWEL, STONE and GRAB have labels; other element types leave the type
                    // text empty.
                    switch (trComponent.typeElement)
                    {
                        case TypeElement.JEWEL:
                        {
                            typeElementStr = "кристалл";
                            break;
                        }
                        case TypeElement.STONE:
                        {
                            typeElementStr = "камень";
                            break;
                        }
                        case TypeElement.GRAB:
                        {
                            typeElementStr = "нижний ряд";
                            break;
                        }
                    }

                    int countElement = (isTargetProgress == false) ? elementTaskSettings.needToCollected : elementTaskSettings.collected;
                    // Entries are numbered from 1, e.g. "1) Цвет: синий, Кол-во: 10, Тип:
                    // кристалл" for colour code 1, count 10, JEWEL.
                    countElementStr += string.Format("{0}) {1}", i + 1, string.Format("Цвет: {0}, Кол-во: {1}, Тип: {2}", colorStr, countElement, typeElementStr));

                    // A newline goes between entries but not after the last, so two entries give
                    // the header, entry 1 and entry 2 on three lines.
                    if (i < limit - 1)
                    {
                        countElementStr += "\n";
                    }
                }

                elementStr = string.Format("{0}{1}", targetTypeElementStr, countElementStr);
            }

            string typeStr = string.Empty;
            // RECIPE_SPECIAL gets the same "нижний ряд" wording as the GRAB element label. Any
            // unlisted target type leaves the title line empty.
            switch (target.type)
            {
                case TypeTarget.HIGHT_SCORE:
                {
                    typeStr = "Набрать очки";
                    break;
                }
                case TypeTarget.CLEAR_FLOOR:
                {
                    typeStr = "Очистить подложки";
                    break;
                }
                case TypeTarget.RECIPE:
                {
                    typeStr = "Собрать элементы";
                    break;
                }
                case TypeTarget.RECIPE_SPECIAL:
                {
                    typeStr = "Нижний ряд";
                    break;
                }
            }

            string returnStr = string.Format("{0}\n{1}\n{2}\n{3}\n{4}",
                typeStr,
                movesStr,
                scoreStr,
                floorStr,
                elementStr);
            return returnStr;
        }

        #endregion
    }
}
