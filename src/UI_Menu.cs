/// <summary>
/// Adds nothing to UI_Panel; only the type differs.
/// </summary>
public class UI_Menu : UI_Panel {
}
