/*
 * Holds an action's text ID, such as F, and its description.
 */
namespace BusinessEntity
{
    public class Actionn
    {
        public string ID { get; set; }
        public string Description { get; set; }
    }
}
