/*
 * Data record for one chef slot: an id and a star value, where -1 marks an empty slot.
 */
namespace SydaTia.Game
{
    /// <summary>
    /// 厨师数据类型，包含厨师id、星数、能力
    /// </summary>
    public class CookInfo
    {
        int id;
        string ability;
        /// <summary>
        /// CookItem shows the add view for -1, so a new CookInfo starts as an empty slot.
        /// </summary>
        int star = -1;

        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public int Star
        {
            get
            {
                return star;
            }

            set
            {
                star = value;
            }
        }
    }
}
