/*
 * Holds the city grid as rows of cells and stamps buildings onto it. Build reads the block and
 * chip models through AppData, so LoadData must have filled those arrays first.
 */
namespace game
{
    using data;
    using main;

    public class Map
    {
        /// <summary>
        /// Cells by [y][x].
        /// </summary>
        public MapChip[][] mapChip_;

        public Map(int width, int height)
        {
            mapChip_ = new MapChip[height][];
            for (int y = 0; y < height; y++)
            {
                mapChip_[y] = new MapChip[width];
                for (int x = 0; x < width; x++)
                {
                    mapChip_[y][x] = new MapChip();
                }
            }
        }

        /// <summary>
        /// Places a building with its top-left cell at x, y.
        /// </summary>
        public void Build(int blockIndex, int x, int y)
        {
            MapBlock block = AppData.GetInstance().mapBlock_[blockIndex];
            for (int j = 0; j < block.GetHeight(); j++)
            {
                for (int i = 0; i < block.GetWidth(); i++)
                {
                    // Cells are indexed [y][x]. Both x plus the block's width and y plus its
                    // height must stay within the map.
                    MapChip chip = mapChip_[y + j][x + i];
                    chip.blockIndex_ = blockIndex;
                    // Every cell of a building records the same top-left corner, the cell whose
                    // figures LoadData sets.
                    chip.ax_ = x;
                    chip.ay_ = y;
                    chip.Setup(this, block.block_[j][i]);
                }
            }
        }
    }
}
