namespace data
{
    using namasapp;

    public class Item
    {
        public int ID_;
        public int newFlag_;
        public int haveNum_;
        public int itemAddCost_;
        public int itemlookPrice_;
        public int itemAddSatisfaction_;
        public int itemAddKnow_;
        public int goodAttribute_;
        public int badAttribute_;

        /// <summary>
        /// True for an item limited to the club's members.
        /// </summary>
        public bool limited_;

        /// <summary>
        /// Packed order is id, held number, cost, look, satisfaction, knowledge, good attribute,
        /// bad attribute, limited (0 or 1).
        /// </summary>
        public static Item Load(string dat)
        {
            StringUtilEx.SetStrStream(dat);
            Item item = new Item
            {
                ID_ = StringUtilEx.GetStrStreamInt(),
                haveNum_ = StringUtilEx.GetStrStreamInt(),
                itemAddCost_ = StringUtilEx.GetStrStreamInt(),
                itemlookPrice_ = StringUtilEx.GetStrStreamInt(),
                itemAddSatisfaction_ = StringUtilEx.GetStrStreamInt(),
                itemAddKnow_ = StringUtilEx.GetStrStreamInt(),
                goodAttribute_ = StringUtilEx.GetStrStreamInt(),
                badAttribute_ = StringUtilEx.GetStrStreamInt(),
                limited_ = StringUtilEx.GetStrStreamInt() != 0,
            };
            StringUtilEx.CloseStrStream();
            return item;
        }

        public int GetHaveNum()
        {
            return haveNum_;
        }

        public void AddNum(int num)
        {
            haveNum_ += num;
        }

        /// <summary>
        /// 0 when the attribute is the item's good one, 2 when it is its bad one, else 1.
        /// </summary>
        public int CheckCombi(int attribute)
        {
            if (attribute == goodAttribute_)
            {
                return 0;
            }
            return attribute == badAttribute_ ? 2 : 1;
        }
    }
}
