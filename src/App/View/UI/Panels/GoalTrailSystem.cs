/*
 * Animates up to 16 pooled trail images that fly from a start point to a target along an upward
 * arc, fading in and then out. Each emission calls TargetDone once, when its flight is 85% done.
 * Emite takes the next slot in a ring and starts it, and Update moves every active slot forward
 * and hides the finished ones. The pool arrays are created in Start, so Emite must not run before
 * Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels
{
    public class GoalTrailSystem : MonoBehaviour
    {
        private const float TrasholdEvent = 0.85f;
        /// <summary>
        /// Slots are reused in a ring, so a 17th emission while all 16 are in flight takes over the
        /// slot that was started earliest.
        /// </summary>
        private const int poolSize = 16;
        /// <summary>
        /// Progress per second is globalSpeed divided by the distance, so a 200 unit flight takes 5
        /// seconds and raises TargetDone after 4.25 seconds; the same value also sets the arc
        /// height in Update.
        /// </summary>
        private const float globalSpeed = 40;

        public Action TargetDone;

        [SerializeField] private GameObject _goalTrailPrefub;
        [SerializeField] private Sprite _element;

        private GameObject[] _trails;
        private float[] _lerpFactors;
        private float[] _speeds;
        private Vector2[] _targets;
        private Vector2[] _starts;
        private bool[] _eventDone;
        private int _currentTrail;
        private float _z;

        private bool _isAnimate = false;

        void Start()
        {
            GetComponent<Canvas>().overrideSorting = true;

            _z = transform.position.z;

            _trails = new GameObject[poolSize];
            _lerpFactors = new float[poolSize];
            _speeds = new float[poolSize];
            _targets = new Vector2[poolSize];
            _starts = new Vector2[poolSize];
            _eventDone = new bool[poolSize];

            for (var i = 0; i < poolSize; i++)
            {
                // A value above 1 marks the slot as idle, so Update skips it and Emite's early
                // callback check does not pass.
                _lerpFactors[i] = 1.0001f;
                _speeds[i] = 1.0f;
                _targets[i] = Vector2.zero;
                _starts[i] = Vector2.zero;

                _trails[i] = Instantiate(_goalTrailPrefub, Vector3.zero, Quaternion.identity);
                _trails[i].SetActive(false);

                _trails[i].transform.SetParent(transform);
                _trails[i].transform.localScale = new Vector3(1, 1, 1);

                _trails[i].GetComponent<Image>().sprite = _element;
                _eventDone[i] = true;
            }
        }

        public void Emite(Vector2 startPos, Vector2 targetPos)
        {
            // When the reused slot is still flying and has not fired yet, its callback is raised
            // now. This way every emission produces exactly one TargetDone, and a listener that
            // counts arrivals stays in step.
            if ((_lerpFactors[_currentTrail] < 1) && (!_eventDone[_currentTrail]) && (TargetDone != null))
                TargetDone();

            _lerpFactors[_currentTrail] = 0; // start lerping

            _targets[_currentTrail] = targetPos;
            _starts[_currentTrail] = startPos;

            var dist = Vector3.Distance(targetPos, startPos);
            _speeds[_currentTrail] = globalSpeed / dist;

            _trails[_currentTrail].transform.position = new Vector3(startPos.x, startPos.y, _z);
            _trails[_currentTrail].SetActive(true);
            _eventDone[_currentTrail] = false;

            _currentTrail++;
            if (_currentTrail >= poolSize)
                _currentTrail = 0;

            _isAnimate = true;
        }

        void Update()
        {
            if(_isAnimate)
            {
                var dt = Time.deltaTime;

                // The flag is cleared here and set again by any slot still moving. The frame after
                // the last slot finishes still runs the loop, which hides the finished trails, and
                // then the animation stops.
                _isAnimate = false;
                for (var i = 0; i < poolSize; i++)
                {
                    if (_lerpFactors[i] < 1)
                    {
                        _lerpFactors[i] = Mathf.Min(_lerpFactors[i] + dt * _speeds[i], 1);
                        _isAnimate = true;

                        var factor = _lerpFactors[i] * 3.1415926f;
                        // Eased progress, 0.5 - 0.5cos(πt), starts and ends slowly: t = 0.25 gives
                        // about 0.15 and t = 0.5 gives 0.5.
                        float lerpFactor = 0.5f - 0.5f * Mathf.Cos(factor);

                        // The sine offset raises only the start point, which is then lerped toward
                        // the target. At t = 0.5 the trail is 20 units above the midpoint of the
                        // straight path, and the offset is gone at t = 1.
                        var lerp = Mathf.Sin(factor) * globalSpeed;
                        var opac = Mathf.Sin(factor + 0.22f);

                        var position = Vector2.Lerp(_starts[i] + new Vector2(0, lerp), _targets[i], Mathf.Clamp(lerpFactor, 0, 1));
                        _trails[i].transform.position = new Vector3(position.x, position.y, _z);

                        // Alpha is sin(πt + 0.22) * 2.1 - 0.3, clamped to 0..1: about 0.16 at t =
                        // 0, 1 around mid flight and 0 at t = 1.
                        var color = new Color(1, 1, 1, Mathf.Clamp(opac * 2.1f - 0.3f, 0, 1));

                        _trails[i].GetComponent<Image>().color = color;
                        _trails[i].GetComponent<ParticleSystem>().startColor = color;


                        // Fires before the flight ends so the target can react as the trail
                        // arrives; _eventDone limits it to one call per emission.
                        if ((_lerpFactors[i] >= TrasholdEvent) && (!_eventDone[i]))
                        {
                            _eventDone[i] = true;

                            if (TargetDone != null)
                                TargetDone();
                        }
                    }
                    else
                    {
                        _trails[i].SetActive(false);
                    }
                }
            }
        }

        private void OnDestroy()
        {
            for (var i = 0; i < poolSize; i++)
            {
                Destroy(_trails[i]);
            }
        }
    }
}
