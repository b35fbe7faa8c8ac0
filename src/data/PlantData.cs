namespace data
{
    using main;
    using namasapp;

    public class PlantData
    {
        public string name_;

        /// <summary>
        /// Rows of item id, least use count.
        /// </summary>
        public int[][] script_;

        public int findFlag_;

        public bool found_;

        /// <summary>
        /// Packed order is name, script.
        /// </summary>
        public static PlantData Load(string dat)
        {
            StringUtilEx.SetStrStream(dat);
            PlantData plant = new PlantData
            {
                name_ = StringUtilEx.GetStrStreamStr(),
                script_ = AppData.UnpackDoubleArray(),
            };
            StringUtilEx.CloseStrStream();
            return plant;
        }

        /// <summary>
        /// True once: when every row holds and the plant was not found before. It then records the
        /// plant as found and sets findFlag_ to 1.
        /// </summary>
        public bool CheckScript(byte[] itemUseNum)
        {
            if (found_)
            {
                return false;
            }
            foreach (int[] row in script_)
            {
                if (itemUseNum[row[0]] < row[1])
                {
                    return false;
                }
            }
            found_ = true;
            findFlag_ = 1;
            return true;
        }
    }
}
