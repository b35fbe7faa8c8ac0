namespace data
{
    using main;
    using namasapp;

    public class MapBlock : BaseData
    {
        public string name_;
        public int attribute_;
        public int Lv_;
        public int homeCapacity_;
        public int createMax_;

        /// <summary>
        /// Chip ids by row.
        /// </summary>
        public int[][] block_;

        /// <summary>
        /// Rows of stat index, minimum value, next block index.
        /// </summary>
        public int[][] lvUpScript_;

        /// <summary>
        /// Packed order is id, name, attribute, Lv, home capacity, create max, block_, lvUpScript_.
        /// </summary>
        public static MapBlock Load(string dat)
        {
            StringUtilEx.SetStrStream(dat);
            MapBlock block = new MapBlock
            {
                id_ = StringUtilEx.GetStrStreamInt(),
                tag_ = string.Empty,
                name_ = StringUtilEx.GetStrStreamStr(),
                attribute_ = StringUtilEx.GetStrStreamInt(),
                Lv_ = StringUtilEx.GetStrStreamInt(),
                homeCapacity_ = StringUtilEx.GetStrStreamInt(),
                createMax_ = StringUtilEx.GetStrStreamInt(),
                block_ = AppData.UnpackDoubleArray(),
                lvUpScript_ = AppData.UnpackDoubleArray(),
            };
            StringUtilEx.CloseStrStream();
            return block;
        }

        public int GetWidth()
        {
            return block_[0].Length;
        }

        public int GetHeight()
        {
            return block_.Length;
        }
    }
}
