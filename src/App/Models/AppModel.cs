/*
 * Holds the AppSettings passed to Initialize and exposes it read-only through Settings; Settings
 * is null before Initialize and again after Release.
 */
using Modules.App.Data.Settings;
using Modules.App.Models.Base;

namespace Modules.App.Models
{
    public class AppModel : ModelBase
    {
        #region Member Vars
        private AppSettings _appSettings;
        #endregion

        public AppModel()
        {
        }

        #region Properties
        public AppSettings Settings { get { return _appSettings; } }
        #endregion

        public void Initialize(AppSettings appSettings)
        {
            _appSettings = appSettings;
        }

        public void Release()
        {
            _appSettings = null;
        }
    }
}
