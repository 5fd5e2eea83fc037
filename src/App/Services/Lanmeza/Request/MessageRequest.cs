/*
 * Builds an outgoing message from addressing fields plus a content dictionary keyed by fixed tags
 * for text, image, caption and action. Each Add method inserts its own tag, so each one can be
 * called at most once per request, because Dictionary.Add throws on a repeated key.
 */
using System;
using System.Collections.Generic;


namespace Modules.App.Services.Lanmeza.Request
{   
	public class MessageRequest   
	{

		private readonly string textMessage   = "#txt";
		private readonly string imageMessage  = "#img";
		private readonly string captionMessage = "#caption";
		private readonly string actionMessage = "#action";


		public string token;

		public string dest;

		public string tag;

		public int seq;

		public Type.MessageType type;

		public Dictionary<string, string> message;


		public MessageRequest()
		{
			message = new Dictionary<string, string>();
		}


		public void AddTextMessage(string  value)
		{
			message.Add(this.textMessage, value);
		}


		public void AddImageMessage(string value)
		{
			message.Add(this.imageMessage, value);
		}


		public void AddCaptionMessage(string value)
		{
			message.Add(this.captionMessage, value);
		}


		public void AddActionMessage(string value)
		{
			message.Add(this.actionMessage, value);
		}


	}
}
