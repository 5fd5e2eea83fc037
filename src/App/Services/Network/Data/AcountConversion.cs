namespace Modules.App.Services.Network.Data
{
    /// <summary>
    /// Links a numeric user id to a Lanmeza id for the game server.
    /// </summary>
    public class AcountConversion
    {
        public int user_id;
        public string lanmeza_id;
    }

}
