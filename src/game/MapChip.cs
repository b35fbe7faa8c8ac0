namespace game
{
    using data;
    using main;

    public class MapChip
    {
        private static AppData ap_ = null;

        public int blockIndex_;

        /// <summary>
        /// The building's top-left cell.
        /// </summary>
        public int ax_;
        public int ay_;

        public int runningCost_;
        public int lookPrice_;
        public int satisfaction_;
        public int knowledge_;

        /// <summary>
        /// Use count of each item on this building, by item id.
        /// </summary>
        public byte[] itemUseNum_;

        public ChipModel chip_;

        public MapChip()
        {
            if (ap_ == null)
            {
                ap_ = AppData.GetInstance();
            }
        }

        public MapBlock GetMapBlock()
        {
            return ap_.mapBlock_[blockIndex_];
        }

        /// <summary>
        /// Returns {percent, limited}: percent is 100 less 20 for each earlier use of the item here,
        /// not below 0, and limited is 0 for a club-limited item, else 1.
        /// </summary>
        public int[] GetItemEffectRatio(int itemId)
        {
            int percent = 100 - 20 * itemUseNum_[itemId];
            if (percent < 0)
            {
                percent = 0;
            }
            return new int[] { percent, ap_.item_[itemId].limited_ ? 0 : 1 };
        }

        /// <summary>
        /// Gives the cell a copy of chip model id and clears its item use counts.
        /// </summary>
        public void Setup(Map map, int id)
        {
            chip_ = new ChipModel(ap_.chipModel_[id]);
            itemUseNum_ = new byte[ap_.item_.Length];
        }
    }
}
