/// <summary>
/// The signed-in player's row as sent to the game server; empty strings until the player signs in.
/// </summary>
public class UserData
{
    public string request = string.Empty;
    public string fbId = string.Empty;
    public string name = string.Empty;
    public string emailId = string.Empty;
    public int score;
    public string gameData = string.Empty;
}
