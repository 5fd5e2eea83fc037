/*
 * Exercises the service from a test scene. It restores a saved token from SQLite, fetches the
 * user's profile, shows it with an avatar, then fills a scroll list with friend rows that can send
 * test messages. Start, LogInLanmeza and OnConnection all lead into EventConnection, which does
 * nothing until lanmeza.AccessToken is set. Each of its outcomes writes the token and the
 * asked-session flag back through save, so the next run either resumes the session or asks again.
 */
using System.Collections;


using UnityEngine;
using UnityEngine.UI;


using P31RestKit;

using Modules.App.Services.Lanmeza;
using Modules.App.Services.Lanmeza.Request;
using Modules.App.Services.Lanmeza.Response;
using Modules.App.Services.Network;
using Modules.App.Models;

using Modules.App.Services.SQLite;
using Modules.App.Services.SQLite.Wrap;

namespace Modules.App.Services.Lanmeza.Test
{
	public class TestLanmezaAPI : MonoBehaviour
	{
		public LanmezaService                   lanmeza;
		public SQLGameService 				  SQLGameService;
		public PlayerModel              	  PlayerModel;
		public FriendsModel             	  FriendsModel;

		public GameObject             		  DialogTypeSession;
		public GameObject                     DialogNoInternet;
		public GameObject                     DialogErrorConnect;

		public Transform                      scrollPanel;
		public GameObject                     prefabFriend;
		public Text                           ID;
		public Text                           Name;
		public Text                           Photo;
		public Text                           Status;
		public Image                          Avatar;

		/// <summary>
		/// Points at whichever instance ran Awake last.
		/// </summary>
		public static TestLanmezaAPI Instance;


		/// <summary>
		/// Runs before Start, so the database and models exist by the time Start reads them; any
		/// values assigned to these fields beforehand are replaced.
		/// </summary>
		void Awake()
		{
			Instance           = this;
			SQLGameService     = new SQLGameService();
			SQLGameService     . Initialize("test.sql");
			PlayerModel        = new PlayerModel();
			FriendsModel       = new FriendsModel();

		}     

		/// <summary>
		/// Static so that data classes such as FriendListResponse can log without an instance;
		/// output goes to the Other debug group.
		/// </summary>
		public static void DebugLog(string value)
		{
			Common.Utils.DebugUtils.Log(value, Common.Utils.DebugGroup.Other );
		}


		void Start()
		{
			DebugLog("Try  Test TestCoroutine");
			StartCoroutine( TestCoroutine() );


			// Restores the flag and token that save wrote; with no stored player, the model keeps
			// its defaults.
			SqlPlayer player = SQLGameService.GetPlayer();

			if (player != null)
			{
				PlayerModel.CurrentPlayer.IsAskedTypeSession = player.askedTypeSession;
				PlayerModel.CurrentPlayer.Token              = player.token;
			}


			// This first call returns at once unless the service already holds a token.
			EventConnection();

			// A user who was never asked picks a session type from the dialog; otherwise a saved
			// token is handed to the service and the profile is requested with it.
			if (!PlayerModel.CurrentPlayer.IsAskedTypeSession)
			{
				DialogTypeSession.SetActive(true);
			}
			else if(!string.IsNullOrEmpty(PlayerModel.CurrentPlayer.Token)) 
			{
				lanmeza.AccessToken = PlayerModel.CurrentPlayer.Token;
				EventConnection();
			}
		}


		/// <summary>
		/// Logs, waits one frame, then logs again, so the second line appears after Start has
		/// returned.
		/// </summary>
		IEnumerator TestCoroutine()
		{
			DebugLog("Start Coroutine");

			yield return null;

			DebugLog("Coroutine Complete");

		}


		public void OnConnection()
		{
			// The callback is set before Connection so that EventConnection runs once connecting
			// finishes; because the field is static, this replaces any earlier handler.
			LanmezaService.OnConnectionComplete = EventConnection;

			lanmeza.Connection();
		}


		/// <summary>
		/// Fetches the profile and picks one of three branches: no stored token means a first
		/// login, a nonzero status clears the stored session, and otherwise the stored session is
		/// shown.
		/// </summary>
		public void EventConnection()
		{
			DebugLog("Event Connection \n\n");

			if (string.IsNullOrEmpty(lanmeza.AccessToken)) 
				return;
			

			lanmeza.GetUserProfile((profile) =>
			{                 
				// On a first login, the service token is stored and saved before the UI is filled,
				// and only this branch starts status checking for the user.
				if (string.IsNullOrEmpty(PlayerModel.CurrentPlayer.Token)) 
				{
					PlayerModel.CurrentPlayer.Token             = lanmeza.AccessToken;
					PlayerModel.CurrentPlayer.IsAskedTypeSession = true;
					DialogTypeSession.SetActive(false);
					save();

					DebugLog(profile.Id);
					DebugLog(profile.Name);
					DebugLog(profile.Photo);
					DebugLog(profile.status + string.Empty);

					ID.text     = "ID : " + profile.Id;
					Name.text   = "Name : " + profile.Name;
					Photo.text  = "Photo : " + profile.Photo;
					Status.text = "Status : " + profile.status + string.Empty;

					lanmeza.DownloadPhoto(profile.Photo, (texture) =>
					{
						if (texture != null)
						{
							// Builds a sprite over the whole texture with a centred pivot.
							Avatar.sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
						}
                    });

					lanmeza.StartCheckingPlayerStatus(profile.Id);
					GetFriends();
				}
				else if (profile.status != 0) 
				{
					PlayerModel.CurrentPlayer.Token              = null;
					PlayerModel.CurrentPlayer.IsAskedTypeSession = false;
					save();

				} 
				else 
				{
					// A stored token with status 0 shows the profile and friends without saving
					// anything.
					DialogTypeSession.SetActive(false);

					DebugLog(profile.Id);
					DebugLog(profile.Name);
					DebugLog(profile.Photo);
					DebugLog(profile.status + string.Empty);

					ID.text     = "ID : " + profile.Id;
					Name.text   = "Name : " + profile.Name;
					Photo.text  = "Photo : " + profile.Photo;
					Status.text = "Status : " + profile.status + string.Empty;

					lanmeza.DownloadPhoto(profile.Photo, (texture) =>
					{
						if (texture != null)
						{
							Avatar.sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
						}
					});

					GetFriends();
				}



				}, (errorCode) =>
                {
	                //error 
		            DialogErrorConnect.SetActive(true); 
		            // A failed profile call drops the session and shows both dialogs so the user
		            // can connect again.
		            DialogTypeSession.SetActive(true); 
					PlayerModel.CurrentPlayer.Token              = null;
	                PlayerModel.CurrentPlayer.IsAskedTypeSession = false;
	                save();
	            });
		}


		/// <summary>
		/// Shows the no-internet dialog instead of connecting when NetworkService reports no
		/// connection.
		/// </summary>
		public void LogInLanmeza()
		{

			if (!NetworkService.IsConnect())
			{
				DialogNoInternet.SetActive(true); 
			}
			else
			{
				OnConnection();
			}

		
		}

		/// <summary>
		/// Sends an invitation to one friend with text, image and caption, but with no action
		/// entry.
		/// </summary>
		public void SendMessage1(string id)
		{
			// The counter lives in PlayerPrefs, and GetInt returns 0 for a missing key, so the
			// first message gets seq 1 and tag "SummerCampaing#1". It is stored before sending, so
			// the next message gets a new value.
			int seq = PlayerPrefs.GetInt("seq");
			seq++;
			PlayerPrefs.SetInt("seq", seq);

			MessageRequest request =  new MessageRequest();
			request.token = lanmeza.AccessToken;
			request.dest = id;
			request.tag = "SummerCampaing#" + seq;
			request.seq = seq;
			request.type = Type.MessageType.Invitation;
			request.AddTextMessage("Message Type 1 : a message for our lanmeza user.");
			request.AddImageMessage("https://files.example/s/invite/you%27re_invited.jpg?dl=1");
			request.AddCaptionMessage("Click To Play [ 1 ]");;

			lanmeza.SendLanmezaMessage(request, (response) => 
			{

			}, (error) => 
			{
			});
		}


		/// <summary>
		/// Same steps as SendMessage1, but with the Help type and an action entry.
		/// </summary>
		public void SendMessage2(string id)
		{
			int seq = PlayerPrefs.GetInt("seq");
			seq++;
			PlayerPrefs.SetInt("seq", seq);

			MessageRequest request =  new MessageRequest();
			request.token = lanmeza.AccessToken;
			request.dest = id;
			request.tag = "SummerCampaing#" + seq;
			request.seq = seq;
			request.type = Type.MessageType.Help;
			request.AddTextMessage("Message Type 4 : a message for our lanmeza user.");
			request.AddImageMessage("https://files.example/s/invite/you%27re_invited.jpg?dl=1");
			request.AddCaptionMessage("Click To Play [ 2 ]");
			request.AddActionMessage("vb1022://");

			lanmeza.SendLanmezaMessage(request, (response) => 
			{

			}, (error) => 
			{
			});
		}


		/// <summary>
		/// Same as SendMessage2, but with the BragsBeatMe type.
		/// </summary>
		public void SendMessage3(string id)
		{
			int seq = PlayerPrefs.GetInt("seq");
			seq++;
			PlayerPrefs.SetInt("seq", seq);

			MessageRequest request =  new MessageRequest();
			request.token = lanmeza.AccessToken;
			request.dest = id;
			request.tag = "SummerCampaing#" + seq;
			request.seq = seq;
			request.type = Type.MessageType.BragsBeatMe;
			request.AddTextMessage("Message Type 4 : a message for our lanmeza user.");
			request.AddImageMessage("https://files.example/s/invite/you%27re_invited.jpg?dl=1");
			request.AddCaptionMessage("Click To Play [ 3 ]");
			request.AddActionMessage("vb1022://");

			lanmeza.SendLanmezaMessage(request, (response) => 
			{

			}, (error) => 
			{
			});
		}


		/// <summary>
		/// Takes no friend id: the Reward message goes to destination "0".
		/// </summary>
		public void SendMessage4()
		{
			int seq = PlayerPrefs.GetInt("seq");
			seq++;
			PlayerPrefs.SetInt("seq", seq);

			MessageRequest request =  new MessageRequest();
			request.token = lanmeza.AccessToken;
			request.dest = "0";
			request.tag = "SummerCampaing#" + seq;
			request.seq = seq;
			request.type = Type.MessageType.Reward;
			request.AddTextMessage("Message Type 4 : a message for our lanmeza user.");
			request.AddImageMessage("https://files.example/s/invite/you%27re_invited.jpg?dl=1");
			request.AddCaptionMessage("Click To Play [ 4 ]");
			request.AddActionMessage("vb1022://");

			lanmeza.SendLanmezaMessage(request, (response) => 
			{

			}, (error) => 
			{
			});
		}


		/// <summary>
		/// Each call instantiates one new row per address-book entry under scrollPanel and leaves
		/// existing rows in place.
		/// </summary>
		void GetFriends()
		{
			lanmeza.GetFriendsList((friends) => 
				{
					foreach (var f in friends.AppAddressBook)
					{
						GameObject cloned = Instantiate(prefabFriend, Vector3.zero, Quaternion.identity);
						cloned.SetActive(true);
						TestFriend friend = cloned.GetComponent<TestFriend>();
						friend.transform.SetParent(scrollPanel);

						friend.Name.text   = f.Value.Name;
						// The dictionary key becomes the row's Id, which the row's buttons pass on
						// as the message destination.
						friend.Id          = f.Key;
						friend.SetHasGame(f.Value.Has);

						// The photo and the status arrive asynchronously, and each one updates
						// this row through the captured friend variable.
						lanmeza.DownloadPhoto(f.Value.Photo, (texture) =>
						{
							if (texture != null)
							{
								friend.Avatar.sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
							}
						});

						lanmeza.CheckPlayingStatus(friend.Id, (response) => 
						{
							// Shows the raw numeric status rather than a name from
							// LanmezaResponseStatus.
							friend.Status.text = response.status + string.Empty;
						}, null);
					}
				},
				(errorCode) =>
				{
					//error 
					DialogErrorConnect.SetActive(true); 
				}
			);
		}


		/// <summary>
		/// Writes only the asked-session flag and the token, carried to UpdatePlayer in a new
		/// SqlPlayer.
		/// </summary>
		void save()
		{
			SqlPlayer player        = new SqlPlayer();
			player.askedTypeSession = PlayerModel.CurrentPlayer.IsAskedTypeSession;
			player.token            = PlayerModel.CurrentPlayer.Token;

			SQLGameService.UpdatePlayer(player);

		}


	}
}
