/*
 * Holds one river action noted for a player and game type, with its description.
 */
namespace BusinessEntity
{
    public class PlayerRiverAction
    {
        public int PlayerID { get; set; }
        public string ActionID { get; set; }
        public string Description { get; set; }
        public int GameTypeID { get; set; }
    }
}
