using TMPro;

/// <summary>
/// The text window and its label.
/// </summary>
public class UI_Text : UI_Panel {
	public TextMeshProUGUI label;
}
