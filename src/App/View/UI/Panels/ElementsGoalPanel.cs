/*
 * Shows collection goals as one GoalElement per goal type; ElementsGoalPanel finds the element for
 * a type in its serialized list and passes each call on to it. A GoalElement shows either a
 * remaining count or, once complete, a done image with a flare animation. When a GoalTrailSystem
 * is assigned, count and completion updates after Setup are queued and a trail is sent toward the
 * element. Each arrival callback then applies the oldest queued value, where 0 means done. Setup
 * must run before any update, because it creates that queue.
 */
using System.Collections.Generic;
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels
{
    public class ElementsGoalPanel : UIViewBase
    {
        [SerializeField]
        private List<GoalElement> _goalElements;
        /// <summary>
        /// List.Find returns the first element whose type matches, or null when none does; with
        /// null, every forwarding method below throws, so each type passed in must be in the list.
        /// </summary>
        public GoalElement GetGoalElement(GoalElementType goalElementType)
        {
            return _goalElements.Find(element => element.GoalElementType == goalElementType);
        }

        /// <summary>
        /// Only hides the elements; their text, queue and trail subscription stay as they are until
        /// Setup runs again.
        /// </summary>
        public void ResetGoalElements()
        {
            for (int i = 0; i < _goalElements.Count; i++)
            {
                _goalElements[i].SetGoalElementActive(false);
            }
        }

        public void SetupGoalElement(GoalElementType goalElementType, int needCount, bool isComplete)
        {
            GetGoalElement(goalElementType).Setup(needCount, isComplete);
        }

        public void SetGoalElementActive(GoalElementType goalElementType, bool isActive)
        {
            GetGoalElement(goalElementType).SetGoalElementActive(isActive);
        }

        public void SetElementGoalCountTextValue(GoalElementType goalElementType, Vector2 position, int count)
        {
            GetGoalElement(goalElementType).SetGoalCountTextValue(position, count);
        }

        public void SetElementGoalCountTextActive(GoalElementType goalElementType, bool isActive)
        {
            GetGoalElement(goalElementType).SetGoalCountTextActive(isActive);
        }

        public void SetElementDoneImageActive(GoalElementType goalElementType, Vector2 position, bool isActive)
        {
            GetGoalElement(goalElementType).SetDoneImageActive(position, isActive);
        }
    }
    
    public class GoalElement : UIViewBase
    {
        [SerializeField]
        private Text _goalCountText;
        [SerializeField]
        private Image _doneImage;
        [SerializeField]
        private Animation _flareAnimation;
        [SerializeField]
        private GoalElementType _goalElementType;
        [SerializeField]
        private UICollectorVFXControl _uiCollectorVFX=null;
        [SerializeField]
        private GoalTrailSystem _trailsSystem = null;
        [SerializeField]
        AnimationCurve _delayCurve;

        bool _isSetting = false;
        Queue<int> _countsQueue;
        float _timer;
        
        public GoalElementType GoalElementType => _goalElementType;

        /// <summary>
        /// Marks the next count update as immediate and clears pending trail results. Subscription
        /// happens here, and repeated calls keep a single TargetDone handler.
        /// </summary>
        public void Setup(int needCount, bool isComplete)
        {
            _isSetting = true;
            // A fresh queue drops values still waiting for trails. A trail already in flight may
            // then find the queue empty, and TargetDone returns without changing anything.
            _countsQueue = new Queue<int>();
            _timer = -1;
            SetGoalElementActive(true);
            // Because _isSetting was just set, this call writes the text directly and clears the
            // flag, so every later call takes the queued path. For example, needCount 5 shows "5",
            // while 0 or less shows empty text.
            SetGoalCountTextValue(Vector2.zero, needCount);
            SetGoalCountTextActive(!isComplete);
            // With isComplete true and a trail system present, this call queues a 0 and emits a
            // trail from Vector2.zero, so the done image appears only when that trail reports its
            // arrival.
            SetDoneImageActive(Vector2.zero, isComplete);
            if (_trailsSystem!=null)
            {
                _trailsSystem.TargetDone -= TargetDone;
                _trailsSystem.TargetDone += TargetDone;
            }
        }

        private void OnDestroy()
        {
            if (_trailsSystem != null)
                _trailsSystem.TargetDone -= TargetDone;
        }

        public void SetGoalElementActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        /// <summary>
        /// After the setting call, a count is not shown at once when trails exist: it waits in the
        /// queue for TargetDone, while a trail flies from elPosition to this element's world x and
        /// y. Without trails the count is written directly, and 0 shows as "0", not as empty text.
        /// </summary>
        public void SetGoalCountTextValue(Vector2 elPosition, int count)
        {
            if (_isSetting)
            {
                _goalCountText.text = count <= 0 ? string.Empty : count.ToString();
                _isSetting = false;
            }
            else
            {
                if (_trailsSystem != null)
                {
                    _countsQueue.Enqueue(count);
                    var pos = new Vector2(transform.position.x, transform.position.y);
                    _trailsSystem.Emite(elPosition, pos);                    
                }
                else
                    _goalCountText.text = count.ToString();
            }

        }

        public void SetGoalCountTextActive(bool isActive)
        {
            _goalCountText.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Hiding takes effect at once. Showing either queues 0 as the done marker for TargetDone
        /// or, without trails, switches to the done state immediately; the done image needs a
        /// BoosterVFXControl component, because GetComponent's result is used without a check.
        /// </summary>
        public void SetDoneImageActive(Vector2 elPosition, bool isActive)
        {
            if (!isActive)
                _doneImage.gameObject.SetActive(isActive);
            else
            {
                if (_trailsSystem != null)
                {
                    _countsQueue.Enqueue(0);
                    var pos = new Vector2(transform.position.x, transform.position.y);
                    _trailsSystem.Emite(elPosition, pos);
                }
                else
                {
                    _goalCountText.text = string.Empty;
                    _goalCountText.gameObject.SetActive(false);
                    _doneImage.gameObject.SetActive(true);
                    _doneImage.GetComponent<BoosterVFXControl>().isPlay = true;
                    _flareAnimation.Play();

                }
            }
        }
        /// <summary>
        /// Runs once per trail arrival and takes values in the order they were queued, whichever
        /// trail arrives first. A positive value replaces the count and 0 switches to the done
        /// state, so queued 4 then 0 shows "4" and then the done image.
        /// </summary>
        void TargetDone()
        {
            if (_countsQueue.Count == 0)
                return;
            var c = _countsQueue.Dequeue();
            if (c > 0)
            {
                _goalCountText.text = c.ToString();
                if (_uiCollectorVFX != null)
                    _uiCollectorVFX.StartCountAnimation(1);
            }
            else
            {
                if (_uiCollectorVFX != null)
                    _uiCollectorVFX.StartCountAnimation(1);
                _goalCountText.text = string.Empty;
                _goalCountText.gameObject.SetActive(false);
                _doneImage.gameObject.SetActive(true);
                _doneImage.GetComponent<BoosterVFXControl>().isPlay = true;
                _flareAnimation.Play();
            }            
        }

        int maxCount = 15;
    }
}
