/*
 * Plain data pairing a journey number with footer and header sprite key strings.
 */
namespace Modules.App.Services.Resource.Sprites
{
    public class InGameJourneyBackgroundConfig 
    {
        public int JourneyNumber;
        public string FooterSprite;
        public string HeaderSprite;
    }
}
