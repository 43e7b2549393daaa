/// <summary>
/// Indices into SoundController.SoundClips.
/// </summary>
public enum Sounds
{
    BonusReward = 19,
    Wheel = 20
}
