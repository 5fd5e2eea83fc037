/*
 * Holds the list of incoming gifts and a selected CurrentGift, with lookup by gift id or by sender
 * friend id and removal of single gifts.
 */
using System.Collections.Generic;
using Modules.App.Data.Gifts;
using Modules.App.Models.Base;

namespace Modules.App.Models
{
    public class GiftsModel
    {
        private List<Gift> _incomingGifts;
        private Gift _currentGift;

        public GiftsModel()
        {
            _incomingGifts = new List<Gift>();
        }

        public List<Gift> IncomingGifts
        {
            get { return _incomingGifts; }
            set { _incomingGifts = value; }
        }

        public Gift CurrentGift
        {
            get { return _currentGift; }
            set { _currentGift = value; }
        }

        /// <summary>
        /// Reads the list directly, so it throws if IncomingGifts was set to null.
        /// </summary>
        public int IncomingGiftsCount
        {
            get { return _incomingGifts.Count; }
        }

        #region Public Methods

        /// <summary>
        /// Returns the first gift with this Id, or null if none.
        /// </summary>
        public Gift GetGiftById(string id)
        {
            return _incomingGifts.Find(gift => gift.Id == id);
        }

        /// <summary>
        /// FindAll returns a new list, empty when nothing matches, so changing it does not change
        /// IncomingGifts.
        /// </summary>
        public List<Gift> GetGiftsByFriendId(string friendId)
        {
            return _incomingGifts.FindAll(gift => gift.Friend.Id == friendId);
        }
        public List<Gift> GetGiftsByFriend(Data.Users.Friend friend)
        {
            return GetGiftsByFriendId(friend.Id); 
        }

        /// <summary>
        /// Removes only the first gift with this id; later duplicates stay.
        /// </summary>
        public void RemoveGiftById(string id)
        {
            var gift = GetGiftById(id);
            if (gift != null)
            {
                _incomingGifts.RemoveAt(_incomingGifts.IndexOf(gift));
            }
        }

        /// <summary>
        /// Does nothing for a null gift or one not in the list; IndexOf finds it through the gift's
        /// Equals.
        /// </summary>
        public void RemoveGift(Gift gift)
        {
            if (gift != null)
            {
                int idx = _incomingGifts.IndexOf(gift);
                if (idx >= 0)
                {
                    _incomingGifts.RemoveAt(idx);
                }
            }
        }
        #endregion
    }
}
