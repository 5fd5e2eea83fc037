/*
 * Holds one NumberLevel value; a plain record with no logic.
 */
namespace Modules.App.Data.Tutorial
{
	#region using directives

	#endregion

	public class TutorialMark
	{
        #region fields ****************************************

        public int NumberLevel;

        #endregion
    }
}
