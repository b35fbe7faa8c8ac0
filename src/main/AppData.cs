namespace main
{
    using kairo.unity.ui;
    using namasapp;

    public class AppData
    {
        private static AppData instance_ = null;

        public ResourceManager resBody_ = new ResourceManager(10);
        public ResourceManager resHead_ = new ResourceManager(10);
        public ResourceManager resChip_ = new ResourceManager(8);

        public static AppData GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new AppData();
            }
            return instance_;
        }

        /// <summary>
        /// Reads an int[][] from the current string stream: the number of rows, then for each row
        /// its length and its values. "3,2,1,2,0,1,5" is {{1,2},{},{5}}.
        /// </summary>
        public static int[][] UnpackDoubleArray()
        {
            int[][] array = new int[StringUtilEx.GetStrStreamInt()][];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new int[StringUtilEx.GetStrStreamInt()];
                for (int j = 0; j < array[i].Length; j++)
                {
                    array[i][j] = StringUtilEx.GetStrStreamInt();
                }
            }
            return array;
        }
    }
}
