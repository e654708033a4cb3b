/// <summary>
/// SimplePanel subtype with no members of its own; Scenes uses it for the GameDieP page.
/// </summary>
public class DieHudController : SimplePanel {
}
