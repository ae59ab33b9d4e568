/// <summary>
/// Which controller the player is using, so prompts can show its buttons.
/// </summary>
public static class BFInputManager
{
    private static ControllerUIProfile _controllerProfile = ControllerUIProfile.Keyboard;
    public static ControllerUIProfile ControllerProfile
    {
        get { return _controllerProfile; }
        set { _controllerProfile = value; }
    }

    /// <summary>
    /// The emoji of the current controller's action button, as emoji.json names it.
    /// </summary>
    public static string EmojiNameForCurrentController()
    {
        return "button_" + _controllerProfile.ToString().ToLowerInvariant();
    }
}
