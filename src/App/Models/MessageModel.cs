/*
 * Holds the message list in a plain settable field, which stays null until something assigns it.
 */
#region

using System.Collections.Generic;
using Modules.App.Data.Messages;
using Modules.App.Models.Base;

#endregion

namespace Modules.App.Models
{
    public class MessageModel : ModelBase
    {
        private List<Message> _messages;

        public List<Message> Messages
        {
            get { return _messages; }
            set { _messages = value; }
        }
    }
}
