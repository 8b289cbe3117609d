/*
 * Holds a table position's text ID and name, such as BTN and Button.
 */
namespace BusinessEntity
{
    public class Position
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }
}
