/*
 * Plain holder for connection state: a connected flag and a LastCheck value, both set and read by
 * outside code with no checks, defaulting to false and zero.
 */
using Modules.App.Models.Base;

namespace Modules.App.Models
{
    public class ConnectionModel : ModelBase
    {
        #region Member Vars

        private bool _isConnected;
        private long _lastCheck;

        #endregion

        public ConnectionModel()
        {
        }
        
        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }

        public long LastCheck
        {
            get { return _lastCheck; }
            set { _lastCheck = value; }
        }
    }
}
