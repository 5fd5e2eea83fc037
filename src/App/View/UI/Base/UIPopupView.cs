/*
 * A popup screen view that delegates its open and close animations to an optional serialized
 * animation control. The length getters and PlayCloseAnimation return 0 when no control is
 * assigned. The popup also exposes a serialized modal flag and stores a previous-popup reference
 * that callers set and read back.
 */
namespace Modules.App.View.UI.Base
{
	using UnityEngine;

	public class UIPopupView : UIScreenView 
	{
		[SerializeField]
		private UIPopupAnimationControl _animationControl;
		[SerializeField]
		private bool _isModalPopup;
		private UIPopupView _previousPopup;

		public bool IsOpenedFromHistroy { get; set; }

		public bool IsModalPopup { get { return _isModalPopup; } }

		/// <summary>
		/// Returns the length reported by PlayClose, or 0 when no animation control is assigned.
		/// </summary>
		public float PlayCloseAnimation()
		{
			float animationLength = 0;

			if (_animationControl != null)
			{
				animationLength = _animationControl.PlayClose();
			}
			return animationLength;
		}

		public void StopAnimation()
		{
			_animationControl.StopAnimation();
		}

		public float GetCloseClipLength()
		{
			float clipLength = 0;

			if (_animationControl != null)
			{
				clipLength = _animationControl.GetCloseClipLength();
			}

			return clipLength;
		}

		public float GetOpenClipLength()
		{
			float clipLength = 0;

			if (_animationControl != null)
			{
				clipLength = _animationControl.GetOpenClipLength();
			}

			return clipLength;
		}

		public void SetPreviousPopup(UIPopupView popup)
		{
			_previousPopup = popup;
		}

		public UIPopupView GetPreviousPopup()
		{
			return _previousPopup;
		}
	}
}
