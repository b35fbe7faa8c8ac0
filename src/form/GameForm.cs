namespace form {
	/// <summary>
	/// The map screen behind the sub forms.
	/// </summary>
	public class GameForm {
		public bool resetOffscreen_;

		/// <summary>
		/// Marks the map's picture for redrawing.
		/// </summary>
		public void ResetOffscreen() {
			resetOffscreen_ = true;
		}
	}
}
