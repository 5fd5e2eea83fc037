/*
 * Plain record pairing a message action type and a gift type with a UserId.
 */
namespace Modules.App.Data.Messages
{
	#region using directives

	#endregion

	public class Message {

		#region fields ****************************************

		public MessageActionType ActionType;
		public MessageGiftType GiftType;
		public string UserId;

		#endregion

		#region propertyes ************************************


		#endregion
	}
}
