/*
 * Declares xBusinessProperties, a class with only an empty constructor.
 */
namespace altaTec.XmlConfiguration
{
    public class xBusinessProperties
    {
        public xBusinessProperties()
        {
        }
    }
}
