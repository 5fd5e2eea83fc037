/*
 * Holds one star's slider boundaries, set in the inspector, and the score needed to reach it,
 * which StarProgressBarPanel uses to place progress between stars.
 */
namespace Modules.App.View.UI.Panels
{
    using Modules.App.View.UI.Base;
    using UnityEngine;

    public class ProgressStar : UIViewBase
    {
        [SerializeField]
        private float _leftBoundary;
        [SerializeField]
        private float _rightBoundary;

        private int _needScore;

        public float LeftBoundary
        {
            get { return _leftBoundary; }
        }

        public float RightBoundary
        {
            get { return _rightBoundary; }
        }

        public int NeedScore
        {
            get { return _needScore; }
            // Negative values are stored as 0.
            set { _needScore = value < 0? 0 : value; }
        }
    }
}
