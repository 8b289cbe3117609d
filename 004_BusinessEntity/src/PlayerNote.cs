/*
 * Holds one text note on a player for one game type.
 */
namespace BusinessEntity
{
    public class PlayerNote
    {
        public int PlayerID { get; set; }
        public string Note { get; set; }
        public int GameTypeID { get; set; }
    }
}
