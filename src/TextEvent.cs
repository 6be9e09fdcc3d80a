using UnityEngine;

namespace EscapeSystem {
	/// <summary>
	/// Reads the dialogue sheets in Resources/Text: one row a line, "index&lt;TAB&gt;text".
	/// </summary>
	public class TextEvent {
		public static string Read (string sheet, int index) {
			TextAsset asset = Resources.Load<TextAsset> ("Text/" + sheet);
			foreach (string line in asset.text.Split ('\n')) {
				string[] cols = line.TrimEnd ('\r').Split ('\t');
				if (cols.Length == 2 && cols [0] == index.ToString ()) {
					return cols [1];
				}
			}
			return string.Empty;
		}
	}
}
