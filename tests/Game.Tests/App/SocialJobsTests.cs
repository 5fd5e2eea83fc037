using Host;
using Modules.App.Services.State.Types;
using Modules.App.View.UI.Panels.PopupsPanels.Inbox;
using Modules.App.View.UI.Panels.PopupsPanels.SocialActivity;
using Modules.App.View.UI.Popups;
using Modules.Map;
using UnityEngine;
using Xunit;

namespace Game.Tests.App
{
    public class SocialJobsTests
    {
        /// <summary>A first run that connects the messaging account from the menu: into level 1.</summary>
        static AppSession ConnectedInLevelOne(string account)
        {
            Device.MessagingAccount = account;
            var app = AppSession.Start();
            Runtime.RunUntil(() => false, 200);
            Device.Tap("UI/menuWindow/ConnectButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));
            return app;
        }

        /// <summary>A first run that connects the messaging account from the menu, wins level 1 and goes to the map.</summary>
        static AppSession ConnectedPlayerOnTheMap(string account)
        {
            var app = ConnectedInLevelOne(account);
            app.PlayToEnd();
            var result = Device.Find("UI/levelTargetPopup");
            var newRecord = Device.Find("UI/newRecordPopup");
            Assert.True(Runtime.RunUntil(() => result.activeInHierarchy || newRecord.activeInHierarchy, 1800));
            // A score above the friend's (a bomb's area falls at random) first shows the friends beaten.
            if (newRecord.activeInHierarchy) Device.Tap("UI/newRecordPopup/CloseButton");
            Assert.True(Runtime.RunUntil(() => result.activeInHierarchy, 300));
            Device.Tap("UI/levelTargetPopup/buttonsPanel/NextButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));
            return app;
        }

        /// <summary>The path of names from the root to the object, as the device's taps name it.</summary>
        static string PathOf(Transform part)
        {
            return part.parent == null ? part.name : PathOf(part.parent) + "/" + part.name;
        }

        // From the map, the social popup sends a gift to a friend who plays and an invite to a contact who does not: both
        // through the messaging app and the server, each earning social points. The friend accepts the gift from the inbox.
        [Fact]
        public void AGiftAndAnInviteAreSentAndTheGiftIsAcceptedFromTheInbox()
        {
            using var servers = AppSession.StartServers();
            try
            {
                ConnectedPlayerOnTheMap("u2");
                var app = ConnectedPlayerOnTheMap("u1");
                Runtime.RunUntil(() => false, 60);
                var player = app.Inject.PlayerModel.CurrentPlayer;
                int points = player.SocialPoints;
                Device.Tap("UI/lobbyWindow/ButtonSocialPoints");
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/socialActivityPopup").activeInHierarchy, 100));
                Runtime.RunUntil(() => false, 10);
                var gift = System.Array.Find(Object.FindObjectsOfType<GiftPanelItem>(), item => item.name.EndsWith("(Clone)"));
                Device.Tap(PathOf(gift.transform) + "/SendGiftButton");
                Assert.True(Runtime.RunUntil(() => AppSession.Received("social_gift_send"), 300));
                Assert.True(Runtime.RunUntil(() => player.SocialPoints > points, 100));
                points = player.SocialPoints;

                Device.Tap("UI/socialActivityPopup/tabsPanel/giftPanel/TurnOnInviteButton");
                Runtime.RunUntil(() => false, 10);
                var invite = System.Array.Find(Object.FindObjectsOfType<InvitePanelItem>(), item => item.name.EndsWith("(Clone)"));
                Device.Tap(PathOf(invite.transform) + "/InviteButton");
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/inviteConfirmPopup").activeInHierarchy, 100));
                Device.Tap("UI/inviteConfirmPopup/ConfirmInviteButton");
                Assert.True(Runtime.RunUntil(() => AppSession.Received("social_invite"), 300));
                Assert.True(Runtime.RunUntil(() => player.SocialPoints > points, 100));

                Device.MessagingAccount = "u2";
                app = AppSession.Start();
                Runtime.RunUntil(() => false, 200);
                Device.Tap("UI/menuWindow/ConnectButton");
                Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 1800));
                Runtime.RunUntil(() => false, 60);
                Device.Tap("UI/lobbyWindow/ButtonMessage");
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/inboxMessagesPopup").activeInHierarchy, 100));
                Runtime.RunUntil(() => false, 10);
                var message = System.Array.Find(Object.FindObjectsOfType<MessagesPanelItem>(), item => item.name.EndsWith("(Clone)"));
                Device.Tap(PathOf(message.transform) + "/AcceptButton");
                Assert.True(Runtime.RunUntil(() => AppSession.Received("social_gift_accept"), 300));
            }
            finally { Device.MessagingAccount = "u1"; }
        }

        // A contact who plays the game and has won level 1 stands on the map at level 2, the level they reached.
        [Fact]
        public void AFriendStandsOnTheMapAtTheLevelTheyReached()
        {
            using var servers = AppSession.StartServers();
            try
            {
                ConnectedPlayerOnTheMap("u2");
                ConnectedPlayerOnTheMap("u1");
                Runtime.RunUntil(() => false, 60);
                var nodes = Object.FindObjectOfType<MapController>().Nodes;
                Assert.Equal("u2", nodes[1].Friend.Id);
                Assert.Null(nodes[2].Friend);
            }
            finally { Device.MessagingAccount = "u1"; }
        }

        // A win above a friend's record on the level shows the friends beaten; Share brags to them through the messaging app.
        // (The friend's lower record is sent from the friend's device through the game's own server commands.)
        [Fact]
        public void AWinAboveAFriendsRecordBragsToTheFriend()
        {
            using var servers = AppSession.StartServers();
            try
            {
                var friend = ConnectedInLevelOne("u2");
                var level = friend.Inject.LevelsCommands.GetLevel(1);
                level.Result = new Modules.App.Data.Levels.LevelResult { AmountStars = 1, Scores = 100 };
                bool recorded = false;
                friend.Inject.ServerCommands.LevelWinRecords(level, items => recorded = true, error => Assert.Fail("refused " + error));
                Assert.True(Runtime.RunUntil(() => recorded, 300));

                var app = ConnectedInLevelOne("u1");
                app.PlayToEnd();
                var newRecord = Device.Find("UI/newRecordPopup");
                Assert.True(Runtime.RunUntil(() => newRecord.activeInHierarchy, 1800));
                Device.Tap("UI/newRecordPopup/ShareButton");
                Assert.True(Runtime.RunUntil(() => { lock (AppSession.Requests) return AppSession.Requests.Exists(line => line.StartsWith("message u1 -> u2")); }, 300));
            }
            finally { Device.MessagingAccount = "u1"; }
        }

        // A guest on the map connects the messaging account (the resources panel's social points "+", then Connect): the
        // profile and contacts are read, the player logs in under the account and the contacts are registered as friends.
        [Fact]
        public void AGuestOnTheMapConnectsTheMessagingAccount()
        {
            using var servers = AppSession.StartServers();
            var app = AppSession.StartAsGuest();
            app.PlayToEnd();
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 1800));
            Device.Tap("UI/levelTargetPopup/buttonsPanel/NextButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));
            Runtime.RunUntil(() => false, 60);
            Device.Tap("UI/resourcesPanel/AddSocialPointsButton");
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/lanmezaConnectPopup").activeInHierarchy, 100));
            Device.Tap("UI/lanmezaConnectPopup/ConnectButton");
            Assert.True(Runtime.RunUntil(() => AppSession.Received("social_friends_register"), 600));
            var player = app.Inject.PlayerModel.CurrentPlayer;
            Assert.Equal("u1", player.UserId);
            Assert.Equal("Ada", player.Name);
            Assert.True(AppSession.Received("login_lanmeza") || AppSession.Received("register_lanmeza"));
        }

        // A sign-in whose token the messaging app's server refuses falls back to a guest: the connection-failed popup, no
        // token kept.
        [Fact]
        public void ARefusedTokenFallsBackToGuest()
        {
            using var servers = AppSession.StartServers();
            try
            {
                Device.MessagingAccount = "u9";
                var app = AppSession.Start();
                Runtime.RunUntil(() => false, 200);
                Device.Tap("UI/menuWindow/ConnectButton");
                var popup = Device.Find("UI/lanmezaConnectPopup");
                Assert.True(Runtime.RunUntil(() => popup.activeInHierarchy, 300));
                Assert.Equal(LanmezaConnectPopupType.LanmezaConnectionFailed, popup.GetComponent<LanmezaConnectPopup>().LanmezaConnectPopupType);
                Assert.Equal(string.Empty, app.Inject.PlayerModel.CurrentPlayer.Token ?? string.Empty);
                Assert.Equal(StateType.Menu, app.State);
            }
            finally { Device.MessagingAccount = "u1"; }
        }
    }
}
