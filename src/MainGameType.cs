/// <summary>
/// The level categories that LevelManager tracks.
/// </summary>
public enum MainGameType
{
    PICTURE,
    DOMESTIC,
    INTERNATIONAL
}
