/*
 * Holds a friend-list response keyed by an encoded id and undoes that encoding after parsing.
 * ReplaceASCIICodesInFriends logs each entry, decodes each photo string in place and rebuilds
 * AppAddressBook under decoded keys, so AppAddressBook must be set before it is called.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Modules.App.Services.Lanmeza.Response
{
	public class FriendListResponse
	{
		public int status;
		public Dictionary<string, FriendResponse> AppAddressBook;

		public FriendListResponse()
		{
		}

		public void ReplaceASCIICodesInFriends()
		{
			Dictionary<string ,FriendResponse> temp = new Dictionary<string, FriendResponse>();

			foreach(KeyValuePair<string, FriendResponse> pair in AppAddressBook)
			{
				Test.TestLanmezaAPI.DebugLog(pair.Value.Name + "\n" + pair.Key + "\n" + ReplaceASCIICodes(pair.Key) + "\n\n");
				pair.Value.Photo = ReplaceASCIICodes(pair.Value.Photo);
				temp.Add(ReplaceASCIICodes(pair.Key), pair.Value);
			}

			AppAddressBook = temp;
		}

		/// <summary>
		/// Decodes only %2B and %2F and leaves other escapes as they are; for example, "a%2Bb%2Fc"
		/// becomes "a+b/c".
		/// </summary>
		string ReplaceASCIICodes(string str)
		{
			str = str.Replace("%2B", "+");
			return str.Replace("%2F", "/");
		}
	}

	public class FriendResponse
	{		 		
		public string Name;

		public string Photo;

		public bool Has;

		public string Language;

		public FriendResponse()
		{
		}


	}
}
