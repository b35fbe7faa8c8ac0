using kairo.unity.ui;
using kairo.unity.util;

using game;
using main;
using java.util;

namespace form {
	/// <summary>
	/// The base of the forms that AppData runs while one is open.
	/// </summary>
	public abstract class MyFormBase {
		public AppData ap_;
		public Canvas gc_;
		public Vector workVec_ = new Vector();
		/// <summary>
		/// Cursor and top of the list.
		/// </summary>
		public int[] workInts_ = new int[2];
		public MapChip workChip_;
		public Counter workBlink_;
		public int winExeState_;
		public bool active_ = true;
		public bool refresh_;

		protected MyFormBase() {
			ap_ = AppData.GetInstance();
			gc_ = ap_.gc_;
		}

		/// <summary>
		/// One frame of the form.
		/// </summary>
		public abstract bool Process();

		/// <summary>
		/// Closes the form and returns false.
		/// </summary>
		protected bool Pop() {
			ap_.form_ = null;
			return false;
		}

		protected void SetSoftLabel(string left, string right) {
			ap_.SetSoftLabel(left, right);
		}

		/// <summary>
		/// Marks the form for redrawing.
		/// </summary>
		protected void Refresh(bool flag) {
			refresh_ = flag;
		}

		/// <summary>
		/// Puts each argument in place of &lt;0&gt;, &lt;1&gt; …
		/// </summary>
		protected static string LT(string text, params object[] args) {
			for (int i = 0; i < args.Length; i++)
				text = text.Replace("<" + i + ">", args[i].ToString());
			return text;
		}
	}
}
