using kairo.unity.util;

using game;

namespace form {
	/// <summary>
	/// The use-item screen's fields and start.
	/// </summary>
	public partial class SubForm : MyFormBase {
		public Counter useItemdaiseikouBlink_;
		public bool useItemNoEffect_;
		public bool useItemBuildLvUp_;
		public string useItemStr_;
		public int useItemFindSeed_;
		public int useItemStep_;
		public bool useItemLvUpBlock_;
		public int useItemStateUpBuildFontHeight_;
		public string useItemStateUpBuildStr_;
		public int[] useItemPoint_;
		public int[] useItemOldParam_;
		public int[] useItemUpDownOrg_;
		public int[] useItemUpDown_;
		public int useItemPos_;
		public int useItemFrame_;
		public int[] useItemAddPoint_;
		public bool useItemDaiseikou_;
		public bool useItemUpParamFlag_;
		public int[] useItemKairo_;
		public int useItemNoneFrame_;
		public int useItemWait_;
		public int useItemNextLv_;

		/// <summary>
		/// Readies the use-item screen for the building with the items that the player holds.
		/// Whoever opens it puts it in AppData.form_.
		/// </summary>
		public SubForm(MapChip chip) {
			workChip_ = chip;
			foreach (data.Item item in ap_.item_) {
				if (0 < item.GetHaveNum())
					workVec_.AddElement(item);
			}
		}

		public override bool Process() {
			return ProUseItem();
		}
	}
}
