/*
 * Shows a popup for getting lives with the time until the next life, the refill price and,
 * depending on the popup type, the video ad components. Both Setup overloads store the type first,
 * because SetupVideoAdComponents reads that stored type to decide visibility. The timer can be
 * given as minutes, which CustomConverters formats, or as a ready string. The stored type stays
 * readable through GetLivesPopupType. Clicks arrive through inspector-bound methods and are raised
 * again as events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.App.View.UI.Base;
using Common.UI;

namespace Modules.App.View.UI.Popups
{
	public class GetLivesPopup : UIPopupView
	{
		[SerializeField]
		private Text _nextLifeTimerText;
		[SerializeField]
		private Text _refillLifesPriceText;
		[SerializeField]
		private Button _refillLifesButton;
		[SerializeField]
		private RectTransform _videoAdComponents;

		private GetLivesPopupTypes _getLivesPopupType;

		/// <summary>
		/// Close popup.
		/// </summary>
		public event Action CloseButtonClicked;

		/// <summary>
		/// Close popup.
		/// </summary>
		public event Action FaderButtonClicked;

		/// <summary>
		/// Refill lifes.
		/// </summary>
		public event Action RefillButtonClicked;

		/// <summary>
		/// Get free lifes.
		/// </summary>
		public event Action GetFreeButtonClicked;

		public GetLivesPopup() : base()
		{
		}

		public void Setup(float minutes, int price, GetLivesPopupTypes getLivesPopupType)
		{
			// Must be assigned before SetupVideoAdComponents below, which reads it.
			_getLivesPopupType = getLivesPopupType;

			SetNextLifeTimer(minutes);
			SetRefillLifesPrice(price);
			SetupVideoAdComponents();
		}

		public void Setup(string timer, int price, GetLivesPopupTypes getLivesPopupType)
		{
			_getLivesPopupType = getLivesPopupType;

			SetNextLifeTimer(timer);
			SetRefillLifesPrice(price);
			SetupVideoAdComponents();
		}

		public void SetRefillLifesPrice(int price)
		{
			// Negative prices are clamped, so a price of -5 is shown as 0.
			if(price < 0)
				price = 0;

			_refillLifesPriceText.text = price.ToString();
		}

		public void SetNextLifeTimer(string value)
		{
			_nextLifeTimerText.text = value;
		}

		public void SetNextLifeTimer(float minutes)
		{
			_nextLifeTimerText.text = CustomConverters.MinutesToTimeString(minutes);
		}

		public void SetupVideoAdComponents()
		{
			// The ad components are active only for UseVideoAd, and any other type hides them.
			_videoAdComponents.gameObject.SetActive(_getLivesPopupType == GetLivesPopupTypes.UseVideoAd);
		}

		public void SetRefillButtonInteractable(bool isInteractable)
		{
			// Only changes whether the button accepts clicks; the price text is left as it is.
			_refillLifesButton.interactable = isInteractable;
		}

		//Get.

		public GetLivesPopupTypes GetLivesPopupType
		{
			get
			{
				return _getLivesPopupType;
			}
		}

		//Be called from inspector.
		public void OnCloseButtonClicked()
		{
			this.OnCloseClicked();
		}

		/// <summary>
		/// The inspector binding must use this exact method name, which differs from the
		/// RefillButtonClicked event it raises.
		/// </summary>
		public void OnRefillOnButtonClicked()
		{
			this.OnRefillClicked();
		}

		public void OnGetFreeButtonClicked()
		{
			this.OnGetFreeClicked();
		}
		
		public void OnFaderButtonClicked()
		{
			this.OnFaderClicked();
		}
		
		private void OnCloseClicked()
		{
			if (this.CloseButtonClicked != null)
				this.CloseButtonClicked();
		}

		private void OnRefillClicked()
		{
			if (this.RefillButtonClicked != null)
				this.RefillButtonClicked();
		}

		private void OnGetFreeClicked()
		{
			if (this.GetFreeButtonClicked != null)
				this.GetFreeButtonClicked();
		}
		
		private void OnFaderClicked()
		{
			if (this.FaderButtonClicked != null)
				this.FaderButtonClicked();
		}
	}
}
