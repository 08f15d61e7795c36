/*
 * Declares an empty MediaList class in the IxneVo namespace with a default constructor.
 */
namespace IxneVo
{
    public class MediaList
    {
        public MediaList()
        {
        }
    }
}
