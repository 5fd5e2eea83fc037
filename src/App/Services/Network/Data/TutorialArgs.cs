

/*
 * A tutorial outcome for a user, with a power-up id and count.
 */
namespace Modules.App.Services.Network.Data
{
    public class TutorialArgs
    {
        public int UserId;
        public int TutorialId;
        public int CompletionState;
        public int PowerUpId;
        public int PowerUpCount;
    }

}
