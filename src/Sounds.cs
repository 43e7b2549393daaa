/// <summary>
/// Indices into SoundController.SoundClips.
/// </summary>
public enum Sounds
{
    BonusReward = 19
}

public static class __s
{
    public const int wheel = 20;
}
