/*
 * Holds a player for PlayerTool; its List also fills PlayerTypeName from the type that TypeID
 * refers to.
 */
namespace BusinessEntity
{
    public class Player
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int TypeID { get; set; }
        public int PokerSiteID { get; set; }
        public string PlayerColor { get; set; }
        public string PlayerTypeName { get; set; }
    }
}
