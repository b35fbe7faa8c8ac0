/*
 * Map chip record: Load parses an id, sprite index, road value, fence id and gate and field bytes
 * from a string. Frame advances and Draw renders the chip's animation through the chip resource of
 * the shared AppData. Pack and UnPack keep only the current animation frame.
 */
namespace data
{
    using main;
    using kairo.unity.ui;
    using kairo.unity.util;
    using namasapp;
    using java.io;

    public class ChipModel : BaseData
    {

        public static int[][] baseDrawInfo_;


        /// <summary>
        /// Shared by all chips and filled by whichever constructor runs first, so any chip can draw
        /// once one chip exists.
        /// </summary>
        public static AppData ap_ = null;

        public int seb_;

        public int animFrame_;

        public int baseType_;

        public int walkCost_;

        public int road_;//道判定 0x00000000

        public int fenceID_ = -1;
        
        public sbyte gate_ = 1;
        
        public sbyte field_ = 1; 

        public ChipModel()
        {
            if (ap_ == null)
            {
                ap_ = AppData.GetInstance();
            }
        }

        /// <summary>
        /// Copies the loaded fields but not animFrame_ or walkCost_, so the copy starts at frame 0
        /// with walkCost_ 0.
        /// </summary>
        public ChipModel(ChipModel chip)
        {
            if (ap_ == null)
            {
                ap_ = AppData.GetInstance();
            }
            id_ = chip.id_;
            tag_ = chip.tag_;
            baseType_ = chip.baseType_;
            seb_ = chip.seb_;
            road_ = chip.road_;
            fenceID_ = chip.fenceID_;
            gate_ = chip.gate_;
            field_ = chip.field_;
        }
        public static ChipModel Load(string dat)
        {
            ChipModel chip = new ChipModel();
            StringUtilEx.SetStrStream(dat);
            chip.id_ = StringUtilEx.GetStrStreamInt();
            // tag_ is not in the data string and is always set empty.
            chip.tag_ = string.Empty;

            chip.seb_ = StringUtilEx.GetStrStreamInt();
            chip.road_ = StringUtilEx.GetStrStreamInt(); 
            chip.fenceID_ = StringUtilEx.GetStrStreamInt();

            // The cast keeps only the low byte, so parsed values outside -128 to 127 wrap around;
            // for example 200 becomes -56.
            chip.gate_ = (sbyte)StringUtilEx.GetStrStreamInt();
            chip.field_ = (sbyte)StringUtilEx.GetStrStreamInt();
            // Closes the shared string stream after the six reads.
            StringUtilEx.CloseStrStream();
            return chip;


        }

        public void Pack(OutputStream output)
        {
            StreamUtil.WriteInt(output, animFrame_);
        }

        public void UnPack(InputStream input)
        {
            animFrame_ = StreamUtil.ReadInt(input);
        }

        /// <summary>
        /// Unlike Frame and Draw, this does not test for a negative seb_, so seb_ -1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public Seb GetSeb()
        {
            return ap_.resChip_.seb[seb_];
        }

        public void Frame()
        {
            // Wraps the animation: with 4 frames, frame 3 steps to 0. As in Draw, a negative seb_
            // means no sprite, so the frame stays; a sprite with 0 frames throws.
            if (seb_ < 0)
            {
                return;
            }
            animFrame_ = (animFrame_ + 1) % ap_.resChip_.seb[seb_].GetMaxFrame();
        }

        public void Draw(Graphics g,  int x, int y)
        {
            if (seb_ < 0)
            {
                return;
            }

            else
            {

                ap_.resChip_.DrawSeb(g, x, y, seb_, animFrame_);

            }
        }

        public void NewGame()
        {
        }


    }
}
