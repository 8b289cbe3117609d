/*
 * Holds a player type's ID, name and description; the description may be null.
 */
namespace BusinessEntity
{
    public class PlayerType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
