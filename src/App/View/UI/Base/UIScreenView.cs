/*
 * Extends the base view with show and hide event sequences and a tracked shown flag. Show raises
 * Showing, then HandlingShow sets the flag, activates the object and raises Showed. Hide mirrors
 * this with Hiding and Hided. Subclasses can override the Handling methods to change what happens
 * between the two events.
 */
namespace Modules.App.View.UI.Base
{
	using System;
	using UnityEngine;

	public class UIScreenView : UIViewBase
	{
		public event Action Showing;
		public event Action Showed;
		public event Action Hiding;
		public event Action Hided;

		protected bool _hideOnInitialize;
		protected bool _isShowed;
		protected bool _isInitialized;

		public GameObject Owner
		{
			get
			{
				return gameObject;
			}
		}


		protected override void Initialize()
		{
			base.Initialize();

			// Hides only on the first Initialize call, only when a subclass asked to be hidden on
			// initialization, and only if Show has not already run. For example, if Show runs
			// before Initialize, the view stays visible.
			if (!_isInitialized && _hideOnInitialize && !_isShowed)
			{
				SetVisible(false);
			}

			_isInitialized = true;
		}

		public override void Show()
		{
			OnShowing();
			HandlingShow();
		}

		public override void Hide()
		{
			OnHiding();
			HandlingHiding();
		}

		protected virtual void HandlingShow()
		{
			_isShowed = true;
			SetVisible(_isShowed);

			OnShowed();
		}

		protected virtual void HandlingHiding()
		{
			_isShowed = false;
			SetVisible(_isShowed);

			OnHided();
		}

		protected virtual void OnShowing()
		{
			if (Showing != null)
			{
				Showing();
			}
		}

		protected virtual void OnShowed()
		{
			if (Showed != null)
			{
				Showed();
			}
		}

		protected virtual void OnHiding()
		{
			if (Hiding != null)
			{
				Hiding();
			}
		}

		protected virtual void OnHided()
		{
			if (Hided != null)
			{
				Hided();
			}
		}
	}
}
