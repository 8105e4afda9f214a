/*
 * Holds the current equipment sort and filter choice, starting at High and All; the setters simply
 * overwrite either value.
 */
namespace TeamManage
{
    public class EquipSetInfo
    {
        /// <summary>
        /// Private setters keep changes going through SetSortType and SetFilterType.
        /// </summary>
        public TeamManage.Equip.EquipSortType sortType { get; private set; }

        public TeamManage.Equip.EquipFilterType filterType { get; private set; }

        public EquipSetInfo()
        {
            sortType = TeamManage.Equip.EquipSortType.High;

            filterType = TeamManage.Equip.EquipFilterType.All;
        }

        public void SetFilterType(TeamManage.Equip.EquipFilterType type)
        {
            filterType = type;
        }

        public void SetSortType(TeamManage.Equip.EquipSortType type)
        {
            sortType = type;
        }
    }
}
