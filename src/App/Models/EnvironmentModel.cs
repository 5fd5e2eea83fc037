/*
 * Stores the array of in-game environments and looks one up by its Number.
 */
using Modules.App.Data.Environments;
using Modules.App.Models.Base;

namespace Modules.App.Models
{
    public class EnvironmentModel : ModelBase
    {
        private InGameEnvironment[] _inGameEnvironments;
        
        public EnvironmentModel()
        {
        }
        
        #region Properties
        
        /// <summary>
        /// May be null until assigned; GetInGameEnvironmentByNumber handles that case.
        /// </summary>
        public InGameEnvironment[] InGameEnvironments
        {
            get { return _inGameEnvironments; }
            set { _inGameEnvironments = value; }
        }

        /// <summary>
        /// Linear search that returns the first environment whose Number equals the argument, or
        /// null when the array is unset or nothing matches.
        /// </summary>
        public InGameEnvironment GetInGameEnvironmentByNumber(int number)
        {
            if(_inGameEnvironments == null)
            {
                return null;
            }

            InGameEnvironment environment = null;
            for(int i = 0, lenght = _inGameEnvironments.Length; i < lenght; i++)
            {
                var currentEnvironment = _inGameEnvironments[i];
                if(currentEnvironment.Number == number)
                {
                    environment = currentEnvironment;
                    break;
                }
            }

            return environment;
        }
        #endregion
    }
}
