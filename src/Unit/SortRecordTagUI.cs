/*
 * Sort tag that remembers which player record it sorts by and passes that record and itself to
 * onClickSortTag when clicked.
 */
namespace Unit {
    public class SortRecordTagUI : SortTagUI {
        public delegate void dgOnClickSortTag (UnitEnum.PlayerRecord type, SortRecordTagUI uiTag);

        public UnitEnum.PlayerRecord recType;

        public SortRecordTagUI.dgOnClickSortTag onClickSortTag{ get; set; }

        public void Apply(UnitEnum.PlayerRecord type, string strName, bool bActive = false, bool bLesser = false)
        {
            // Set before the base call so later clicks report the new record.
            this.recType = type;
            base.Apply (strName, bActive, bLesser);
        }

        public void OnClickEvent()
        {
            if( this.onClickSortTag != null )
                this.onClickSortTag( this.recType, this );
        }
    }
}
