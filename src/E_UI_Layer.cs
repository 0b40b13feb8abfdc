/// <summary>
/// Names the UI layers; these panels pass Top, Mid and System to ShowPanel.
/// </summary>
public enum E_UI_Layer
{
    Bot,
    Mid,
    Top,
    System
}
