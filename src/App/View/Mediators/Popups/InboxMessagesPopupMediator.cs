/*
 * Runs the inbox popup that lists incoming gifts and lets the player accept them. Each time the
 * popup is shown, Setup rebuilds the list and picks one of three panels from the token and the
 * gift count, and the reward signals are listened to only while the popup is visible. Accepting a
 * gift first checks the connection. It then either asks the server to accept the gift when Lanmeza
 * is connected, or grants the reward locally. Both paths remove the gift from GiftsModel, refresh
 * the lobby message count, show a reward popup and switch to the empty panel once no gifts remain.
 * GiftsModel.CurrentGift links the accept flow to the reward signal handlers.
 */
using Modules.App.Data.Gifts;
using Modules.App.Data.Rewards;
using Modules.App.Data.Users;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Panels.PopupsPanels.Inbox;
using Modules.App.View.UI.Popups;
using System.Collections.Generic;

namespace Modules.App.View.Mediators.Popups
{
    public class InboxMessagesPopupMediator : PopupViewMediator
    {
        private InboxMessagesPopup _inboxMessagesPopup;

        protected override void Activation()
        {
            _inboxMessagesPopup = (InboxMessagesPopup) _view;
            _inboxMessagesPopup.Showing += InboxMessagesPopup_Showing;
            _inboxMessagesPopup.Hiding += InboxMessagesPopup_Hiding;
            _inboxMessagesPopup.AcceptButtonClicked += InboxMessagesPopup_AcceptClicked;
            _inboxMessagesPopup.ConnectButtonClicked += InboxMessagesPopup_ConnectClicked;
            _inboxMessagesPopup.CloseButtonClicked += InboxMessagesPopup_CloseClicked;
            // The avatar listener stays active for the whole activation, unlike the reward
            // listeners, which are tied to showing.
            _appInject.FriendAvatarUpdateSignal.AddListener(InboxMessagesPopup_UpdateFriendAvatars);
        }

        protected override void Deactivation()
        {
            _inboxMessagesPopup.Showing -= InboxMessagesPopup_Showing;
            _inboxMessagesPopup.Hiding -= InboxMessagesPopup_Hiding;
            _inboxMessagesPopup.AcceptButtonClicked -= InboxMessagesPopup_AcceptClicked;
            _inboxMessagesPopup.ConnectButtonClicked -= InboxMessagesPopup_ConnectClicked;
            _inboxMessagesPopup.CloseButtonClicked -= InboxMessagesPopup_CloseClicked;
            _inboxMessagesPopup = null;
            _appInject.FriendAvatarUpdateSignal.RemoveListener(InboxMessagesPopup_UpdateFriendAvatars);
        }

        private void InboxMessagesPopup_Showing()
        {
            _appInject.SoundService.PlayOpenPopupSfx();
            // The reward listeners are added on show and removed in Hiding, so they react only
            // while the popup is visible.
            _appInject.RewardSuccessSignal.AddListener(App_RewardSuccess);
            _appInject.RewardFailedSignal.AddListener(App_RewardFailed);
            Setup();
        }

        private void InboxMessagesPopup_Hiding()
        {
            _appInject.SoundService.PlayClosePopupSfx();
            _appInject.RewardSuccessSignal.RemoveListener(App_RewardSuccess);
            _appInject.RewardFailedSignal.RemoveListener(App_RewardFailed);
        }

        private void InboxMessagesPopup_CloseClicked()
        {
            _appInject.SoundService.PlayCloseClickSfx();
            _appInject.UIService.Hide(_inboxMessagesPopup);
        }

        private void InboxMessagesPopup_AcceptClicked(string giftID)
        {
            _appInject.SoundService.PlayClickSfx();
            _appInject.ConnectionService.CheckConnection(() =>
            {
                // The gift is looked up again by id; if the id is unknown, the handler ends and
                // the button is left as it was.
                Gift gift = _appInject.GiftsModel.GetGiftById(giftID);
                if (gift == null)
                {
                    return;
                }

                // The item's accept button is disabled while the accept is in progress, and the
                // server callbacks re-enable it.
                _inboxMessagesPopup.SetItemAcceptButtonInteractable(giftID, false);

                if (_appInject.LanmezaCommands.IsLanmezaConnected())
                {
                    // The server call takes a numeric id, so int.Parse throws if gift.Id is not an
                    // integer string.
                    _appInject.ServerCommands.SocialAcceptGift(int.Parse(gift.Id), (Gift[] gifts) =>
                    {
                        _inboxMessagesPopup.SetItemAcceptButtonInteractable(giftID, true);
                        // Of the two accept paths, only this one removes the list item directly.
                        _inboxMessagesPopup.RemoveMessagesPanelItem(gift.Id);
                        _appInject.GiftsModel.CurrentGift = gift;
                        _appInject.GiftsModel.RemoveGift(gift);
                        
                        _appInject.RewardModel.CurrentReward = gift.Reward;
                        _appInject.AnalyticsService.LogDDNAGiftsEvent("giftReceived", gift);

                        _appInject.UIService.LobbyWindow.SetMessagesCount(_appInject.GiftsModel.IncomingGiftsCount);
                        _appInject.UIService.ShowRewardPopup(RewardPopupTypes.Notification);

                        // The empty panel appears only when the count reaches zero, e.g. accepting
                        // the last of 1 gift leaves 0.
                        if (_appInject.GiftsModel.IncomingGiftsCount == 0)
                        {
                            _inboxMessagesPopup.SetInboxContentPanelType(InboxPanelType.NoMessagesPanel);
                            _inboxMessagesPopup.SetupInboxContentPanel();
                        }
                    }, (int errorCode) =>
                    {
                        // A server error only re-enables the button; the gift stays in the model
                        // and in the list.
                        _inboxMessagesPopup.SetItemAcceptButtonInteractable(gift.Id, true);
                    });
                }
                else
                {
                    // Without a Lanmeza connection, no server call is made and the reward resource
                    // is added to the player directly.
                    _appInject.GiftsModel.CurrentGift = gift;
                    _appInject.AnalyticsService.LogDDNAGiftsEvent("giftReceived", gift);
                    _appInject.RewardModel.CurrentReward = gift.Reward;
                    _appInject.PlayerCommands.AddVirtualResource(gift.Reward.Resource);
                    _appInject.GiftsModel.RemoveGift(gift);
                    _appInject.UIService.LobbyWindow.SetMessagesCount(_appInject.GiftsModel.IncomingGiftsCount);
                    _appInject.UIService.ShowRewardPopup(RewardPopupTypes.Notification);

                    if (_appInject.GiftsModel.IncomingGiftsCount == 0)
                    {
                        _inboxMessagesPopup.SetInboxContentPanelType(InboxPanelType.NoMessagesPanel);
                        _inboxMessagesPopup.SetupInboxContentPanel();
                    }
                }
            }, () =>
            {
                _appInject.UIService.ShowNoInternetConnectionPopup();
            });
        }

        private void App_RewardSuccess(Reward reward)
        {
            // Depends on CurrentGift having been set by the accept flow before this signal fires.
            Gift gift = _appInject.GiftsModel.CurrentGift;
            _appInject.RewardModel.CurrentReward = gift.Reward;
            _appInject.GiftsModel.RemoveGift(gift);
            _inboxMessagesPopup.RemoveMessagesPanelItem(gift.Id);
            
            if (_appInject.GiftsModel.IncomingGiftsCount == 0)
            {
                _inboxMessagesPopup.SetInboxContentPanelType(InboxPanelType.NoMessagesPanel);
                _inboxMessagesPopup.SetupInboxContentPanel();
            }
            _appInject.UIService.LobbyWindow.SetMessagesCount(_appInject.GiftsModel.IncomingGiftsCount);
        }

        private void App_RewardFailed(Reward reward)
        {
            Gift gift = _appInject.GiftsModel.CurrentGift;
            // Re-enables the accept button of the current gift so that the player can try again.
            _inboxMessagesPopup.SetItemAcceptButtonInteractable(gift.Id, true);
        }

        private void InboxMessagesPopup_ConnectClicked()
        {
            _appInject.SoundService.PlayClickSfx();
            _appInject.ConnectionService.CheckConnection(() =>
            {
                _appInject.ConnectToLanmezaSignal.Dispatch();
            }, () =>
            {
                _appInject.UIService.ShowNoInternetConnectionPopup();
            });
        }

        private void InboxMessagesPopup_UpdateFriendAvatars(Friend friend)
        {
            _inboxMessagesPopup.SetMessagesPanelItemAvatar(friend.Id, friend.Avatar);
        }

        private void Setup()
        {
            // Items from a previous showing are cleared before the panel type is chosen.
            _inboxMessagesPopup.ResetAllMessagesPanelItems();
            // A missing token takes precedence over the gift count, so gifts are not listed while
            // disconnected.
            if (!_appInject.LanmezaCommands.HasToken())
            {
                _inboxMessagesPopup.SetInboxContentPanelType(InboxPanelType.NoConnectionPanel);
            }
            else if (_appInject.GiftsModel.IncomingGiftsCount > 0)
            {
                _inboxMessagesPopup.SetInboxContentPanelType(InboxPanelType.MessagesPanel);
                List<Gift> gifts = _appInject.GiftsModel.IncomingGifts;
                _inboxMessagesPopup.SetMessagesItems(gifts);
            }
            else
            {
                _inboxMessagesPopup.SetInboxContentPanelType(InboxPanelType.NoMessagesPanel);
            }
            // Applied last so that whichever panel type was chosen takes effect.
            _inboxMessagesPopup.SetupInboxContentPanel();
        }
    }
}
