/*
 * Purchase request data; IsTestInApp converts the isTestInApp bool to 1 for true and 0 for false.
 */
namespace Modules.App.Services.Network.Data
{
	public class InAppArgs
	{
		public int userId;
		public string signedData;
        public string receipt;
        public bool isTestInApp;

        public int IsTestInApp
        {
            get
            {
                return isTestInApp ? 1 : 0;
            }
        }
	}
}
