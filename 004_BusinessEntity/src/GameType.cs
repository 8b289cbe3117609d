/*
 * Holds a game type's numeric ID and name, such as 2 and Tournament.
 */
namespace BusinessEntity
{
    public class GameType
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
