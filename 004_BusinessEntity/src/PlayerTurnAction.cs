/*
 * Holds one turn action noted for a player and game type.
 */
namespace BusinessEntity
{
    public class PlayerTurnAction
    {
        public int PlayerID { get; set; }
        public string ActionID { get; set; }
        public string Description { get; set; }
        public int GameTypeID { get; set; }
    }
}
