/*
 * Scene harness for ClientService. Start builds and initializes its own ClientService, so the
 * AppContext singleton must already exist at that point. TakeLife forwards its flag to the service
 * and then calls UpdateProfile.
 */
using Modules.App.Services.Network;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.Services.Client.Test
{
    public class TestBaseClient : MonoBehaviour
    {
        public ClientService BaseClient;
        public NetworkService NetworkService;
        public Text Lifes;
        public Text Coins;
        public Text SocialPoint;
        public Text HasHookLife;
        public Text Timer;
        public InputField NumberLevel;
        public InputField ScoreLevel;

        private void Start()
        {
            BaseClient = new ClientService();
            BaseClient.Initialize();

            UpdateProfile();
        }

        private void Update()
        {
        }

        private void UpdateProfile()
        {
        }
        
        public void TakeLife(bool value)
        {
            BaseClient.TakeLife(value);
            UpdateProfile();
        }

        public void AddLife()
        {
            UpdateProfile();
        }

        public void RemoveLife()
        {
            UpdateProfile();
        }

        public void SetLevelProgress()
        {
        }

        private int parseInt(string value)
        {
            // Null or empty input reads as 0, while any other non-numeric text makes int.Parse
            // throw.
            if (string.IsNullOrEmpty(value)) return 0;
            return int.Parse(value);
        }
    }
}
