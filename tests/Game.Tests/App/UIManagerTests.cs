/*
 * Walks the UI service's popup stack. Back with nothing open shows the quit popup. A loading popup
 * stacked on it ignores Back and names it as its previous popup, and hiding the loading popup
 * uncovers it again. HideCurrentPopups closes a shop and rate-us pair at once.
 */
using Xunit;

namespace Game.Tests.App
{
    public class UIManagerTests
    {
        [Fact]
        public void PopupStack_TopPopupIsCurrentAndBackClosesOnlyWhatItMay()
        {
            var app = AppSession.Start();
            var ui = app.Inject.UIService;
            Assert.False(ui.HasOpenedPopups());

            // Back with no popup open opens the quit popup.
            app.Back();
            Assert.Same(ui.QuitGamePopup, ui.GetCurrentPopup());

            ui.ShowLoadingPopup();
            Assert.Same(ui.LoadingPopup, ui.GetCurrentPopup());
            Assert.Same(ui.QuitGamePopup, ui.LoadingPopup.GetPreviousPopup());
            // Back is ignored while the loading popup is on top.
            app.Back();
            Assert.Same(ui.LoadingPopup, ui.GetCurrentPopup());

            ui.HideLoadingPopup();
            Assert.False(ui.LoadingPopup.IsVisible());
            Assert.Same(ui.QuitGamePopup, ui.GetCurrentPopup());

            // Back on the quit popup closes it and leaves no popup open.
            app.Back();
            Assert.False(ui.HasOpenedPopups());
            Assert.False(ui.QuitGamePopup.IsVisible());

            ui.ShowShopPopup();
            ui.ShowRateUsPopup();
            ui.HideCurrentPopups();
            Assert.False(ui.HasOpenedPopups());
            Assert.False(ui.ShopPopup.IsVisible());
        }
    }
}
