/*
 * Holds one preflop action of a player: action, position and hand, such as F from SB with 72o.
 */
namespace BusinessEntity
{
    public class PlayerPreflopAction
    {
        public int PlayerID { get; set; }
        public string ActionID { get; set; }
        public string PositionID { get; set; }
        public string Hand { get; set; }
        public int Sorting { get; set; }
        public int GameTypeID { get; set; }
    }
}
