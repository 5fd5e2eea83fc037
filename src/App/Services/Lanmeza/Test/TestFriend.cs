/*
 * Drives one friend row in the test list. TestLanmezaAPI fills its fields and Id, and its button
 * handlers forward to that owner's send methods.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.Services.Lanmeza.Test
{
	public class TestFriend : MonoBehaviour 
	{
		public  Image  Avatar;

		public  Text   Name;

		public  Text   Status;

		public  string Id;


		public TestLanmezaAPI mainTest;

		public GameObject[] buttons;

		/// <summary>
		/// Needs at least four buttons: a friend who has the game gets buttons 1 to 3 shown and
		/// button 0 hidden, and any other friend gets the reverse.
		/// </summary>
		public void SetHasGame(bool state)
		{
			if (state)
			{
				buttons[0].SetActive(false);
				buttons[1].SetActive(true);
				buttons[2].SetActive(true);
				buttons[3].SetActive(true);
			}
			else
			{
				buttons[0].SetActive(true);
				buttons[1].SetActive(false);
				buttons[2].SetActive(false);
				buttons[3].SetActive(false);
			}
		}

		public void SendMessage1()
		{
			mainTest.SendMessage1(Id);
		}

		public void SendMessage2()
		{
			mainTest.SendMessage2(Id);
		}

		public void SendMessage3()
		{
			mainTest.SendMessage3(Id);
		}

		public void SendMessage4()
		{
			mainTest.SendMessage4();
		}
	}
}
