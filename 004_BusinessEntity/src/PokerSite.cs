/*
 * Holds a poker site's numeric ID and name, such as 1 and Home game.
 */
namespace BusinessEntity
{
    public class PokerSite
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
