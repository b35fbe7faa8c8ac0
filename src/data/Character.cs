/*
 * Character record: Load parses its name and appearance fields from a string, DrawHuman builds a
 * figure from head and body sprite parts, and Pack and UnPack save and restore the knowledge and
 * satisfaction counters with their next thresholds. Drawing uses the AppData cached by Load. The
 * body resource supplies the animation data and body images, and the head resource supplies the
 * head images. The two ratio methods turn the counters into integer percentages.
 */
namespace data
{
    using main;
    using kairo.unity.ui;
    using namasapp;
    using kairo.unity.util;
    using java.io;

    public class Character : BaseData
    {
        public const int TYPE_BATTLE_CHAR = -1;
        public const int TYPE_BATTLE_ITEM = -2;
        public const int TYPE_BATTLE_EX_KAIRO = -3;
        public const int TYPE_BATTLE_CLIENT = -4;

        public const int TYPE_KAIRO = 0;
        public const int TYPE_ENEMY = 1;
        public const int TYPE_GUEST = 2;

        public const int GENDER_MAN = 0;
        public const int GENDER_WOMAN = 1;

        public const int AGE_NONE = 0;
        public const int AGE_CHILD = 1;
        public const int AGE_ADULT = 2;
        public const int AGE_OLD = 3;

        /// <summary>
        /// Private, yet DrawHuman checks for it, so an age_ of 4 read from data still reaches those
        /// branches.
        /// </summary>
        private const int AGE_BABY = 4;

        /// <summary>
        /// Indices into one sprite part's int array as returned by GetSprites; index 0 is not read
        /// here.
        /// </summary>
        private const int PARTS_SWAP_ID = 1;
        private const int PARTS_WIDTH = 2;
        private const int PARTS_HEIGHT = 3;
        private const int PARTS_X = 4;
        private const int PARTS_Y = 5;
        private const int PARTS_IMG_X = 6;
        private const int PARTS_IMG_Y = 7;

        /// <summary>
        /// Pixel offsets added to head parts: a Y nudge per age, and an X nudge for adult heads in
        /// poses 1 and 2.
        /// </summary>
        private const int HAIR_ADJ_ADULT = 1;
        private const int HAIR_ADJ_CHILD = 2;
        private const int HAIR_ADJ_OLD = 3;
        private const int HAIR_ADJ_FRONT = 1;

        public string name_ = string.Empty;
        public int type_;
        public int headID_;
        public int bodyID_;
        public int age_;
        public int gender_;
        public int generation_;
        public int planet_;
        /// <summary>
        /// Thresholds start at 10 so the ratio methods do not divide by zero on a fresh character;
        /// UnPack overwrites them.
        /// </summary>
        public int nextSatisfaction_ = 10;
        public int nextKnowledge_ = 10;
        public int satisfaction_;
        public int knowledge_;

        public const int NEXT_MAX_SATIXFACTION = 10000000;
        public const int NEXT_MAX_KNOWLEDGE = 500000;

        /// <summary>
        /// Assigned only in Load, while Draw and DrawHuman dereference it, so at least one Load
        /// must run before any drawing.
        /// </summary>
        private static AppData ap_;

        public static Character Load(string dat)
        {
            if (ap_ == null)
            {
                ap_ = AppData.GetInstance();
            }

            // Fields are read from the shared stream in initializer order: name, type, head, body,
            // age, gender, generation, planet; the data string must follow that order.
            StringUtilEx.SetStrStream(dat);

            return new Character
            {
                name_ = StringUtilEx.GetStrStreamStr(),
                type_ = StringUtilEx.GetStrStreamInt(),
                headID_ = StringUtilEx.GetStrStreamInt(),
                bodyID_ = StringUtilEx.GetStrStreamInt(),
                age_ = StringUtilEx.GetStrStreamInt(),
                gender_ = StringUtilEx.GetStrStreamInt(),
                generation_ = StringUtilEx.GetStrStreamInt(),
                planet_ = StringUtilEx.GetStrStreamInt()
            };

        }

        /// <summary>
        /// sebID selects the animation in the body resource; out-of-range frames are clamped inside
        /// DrawHuman.
        /// </summary>
        public void Draw(Graphics g, int sebID, int x, int y, int frame)
        {
            DrawHuman(g, x, y, sebID, frame, bodyID_, headID_, age_);
        }

        /// <summary>
        /// Each part of the frame is handled by its swap id: 0 draws the head image at index head,
        /// any other non-negative id draws the body image at index body, and a negative id skips
        /// the part.
        /// </summary>
        public void DrawHuman(Graphics g, int x, int y, int sebID, int frame, int body, int head, int age)
        {
            ResourceManager res = ap_.resBody_;


            // This branch draws parts in list order. The other branch draws the same list in
            // reverse, so draw order depends on pose and age.
            if (sebID < 4 || (sebID == 8 && age != AGE_OLD) || age == AGE_NONE || sebID == 9 ||
                (sebID == 6 && age != AGE_OLD) || (sebID == 5 && age == AGE_OLD) ||
                (sebID == 4 && age == AGE_OLD) || (sebID == 7 && age == AGE_OLD))
            {
                // Frames past the end are clamped to the last one, so with 6 frames, frame 9 draws
                // frame 5; a negative frame passes through unchanged.
                if (res.seb[sebID].GetMaxFrame() - 1 < frame)
                {
                    frame = res.seb[sebID].GetMaxFrame() - 1;
                }

                int[][] draws = res.seb[sebID].GetSprites(frame);
                for (int i = 0; i < draws.Length; ++i)
                {
                    int[] draw = draws[i];
                    Image[] img = ap_.resBody_.img;
                    int num = body;
                    int hairAdjY = 0;
                    int hairAdjX = 0;
                    if (draw[PARTS_SWAP_ID] >= 0)
                    {
                        if (draw[PARTS_SWAP_ID] == 0)
                        {
                            num = head;
                            img = ap_.resHead_.img;
                            // Head Y offsets are +2 for child, old and baby and +1 for adult; in
                            // this branch adult heads also shift X by +1 in pose 1 and -1 in pose
                            // 2.
                            if (age == AGE_CHILD)
                            {
                                hairAdjY = HAIR_ADJ_CHILD;
                            }

                            if (age == AGE_ADULT)
                            {
                                hairAdjY = HAIR_ADJ_ADULT;
                                if (sebID == 1)
                                {
                                    hairAdjX = HAIR_ADJ_FRONT;
                                }

                                if (sebID == 2)
                                {
                                    hairAdjX = -HAIR_ADJ_FRONT;
                                }
                            }

                            if (age == AGE_OLD)
                            {
                                hairAdjY = HAIR_ADJ_CHILD;
                                // For old heads in poses 0 to 3 or 9, a part whose image Y entry
                                // is -26 is moved down 3 instead of 2.
                                if (sebID < 4 || sebID == 9)
                                {
                                    if (draw[PARTS_IMG_Y] == -26)
                                    {
                                        hairAdjY = HAIR_ADJ_OLD;
                                    }
                                }

                            }
                            if (age == AGE_BABY)
                            {
                                hairAdjY = HAIR_ADJ_CHILD;
                            }
                        }
                        // Draws the part at x and y plus its offset entries and any head
                        // adjustment, then passes its width, height and X and Y entries.
                        g.DrawImage(img[num], x + draw[PARTS_IMG_X] + hairAdjX,
                          y + draw[PARTS_IMG_Y] + hairAdjY, draw[PARTS_WIDTH],
                          draw[PARTS_HEIGHT], draw[PARTS_X],
                          draw[PARTS_Y]);
                    }
                }
            }
            else
            {
                // Same clamping of frame to the last frame as in the first branch.
                if (res.seb[sebID].GetMaxFrame() - 1 < frame)
                {
                    frame = res.seb[sebID].GetMaxFrame() - 1;
                }

                int[][] draws = res.seb[sebID].GetSprites(frame);
                // Walks the parts from last to first, so the order in which parts overlap is the
                // reverse of the first branch.
                for (int i = draws.Length - 1; 0 <= i; i--)
                {
                    int[] draw = draws[i];
                    Image[] img = ap_.resBody_.img;
                    int hairAdjY = 0;
                    int num = body;
                    // This branch applies the same Y offsets by age but no X shift and no -26
                    // case.
                    if (draw[PARTS_SWAP_ID] >= 0)
                    {
                        if (draw[PARTS_SWAP_ID] == 0)
                        {
                            num = head;
                            img = ap_.resHead_.img;
                            if (age == AGE_CHILD)
                            {
                                hairAdjY = HAIR_ADJ_CHILD;
                            }

                            if (age == AGE_ADULT)
                            {
                                hairAdjY = HAIR_ADJ_ADULT;
                            }

                            if (age == AGE_OLD)
                            {
                                hairAdjY = HAIR_ADJ_CHILD;
                            }

                            if (age == AGE_BABY)
                            {
                                hairAdjY = HAIR_ADJ_CHILD;
                            }
                        }
                        g.DrawImage(img[num], x + draw[PARTS_IMG_X],
                          y + draw[PARTS_IMG_Y] + hairAdjY, draw[PARTS_WIDTH],
                          draw[PARTS_HEIGHT], draw[PARTS_X],
                          draw[PARTS_Y]);
                    }
                }
            }
        }

        /// <summary>
        /// Truncated integer percentage: knowledge 7 with a threshold of 10 gives 70, and 15 gives
        /// 150; a zero threshold throws DivideByZeroException, and knowledge_ * 100 exceeds int
        /// range once knowledge_ passes 21,474,836.
        /// </summary>
        public int GetKnowRatio()
        {
            return knowledge_ * 100 / nextKnowledge_;
        }

        /// <summary>
        /// Computed the same way as GetKnowRatio: satisfaction 3 with a threshold of 10 gives 30,
        /// and a zero threshold throws.
        /// </summary>
        public int GetSatisfactionRatio()
        {
            return satisfaction_ * 100 / nextSatisfaction_;

        }

        /// <summary>
        /// Writes four ints in a fixed order that UnPack reads back in the same order, so the two
        /// methods must change together.
        /// </summary>
        public void Pack(OutputStream output)
        {
            StreamUtil.WriteInt(output, knowledge_);
            StreamUtil.WriteInt(output, nextKnowledge_);
            StreamUtil.WriteInt(output, satisfaction_);
            StreamUtil.WriteInt(output, nextSatisfaction_);
        }

        public void UnPack(InputStream input)
        {
            knowledge_ = StreamUtil.ReadInt(input);
            nextKnowledge_ = StreamUtil.ReadInt(input);
            satisfaction_ = StreamUtil.ReadInt(input);
            nextSatisfaction_ = StreamUtil.ReadInt(input);
        }
    }
}
