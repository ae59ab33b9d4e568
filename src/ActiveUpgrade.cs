/// <summary>
/// An upgrade the player holds, with the uses it has left; -1 means it never runs out.
/// </summary>
public class ActiveUpgrade
{
    private readonly UpgradeType _type;
    public UpgradeType Type { get { return _type; } }

    private int _uses;
    public int Uses { get { return _uses; } }

    public ActiveUpgrade(UpgradeType type, int uses)
    {
        _type = type;
        _uses = uses;
    }
}
