/// <summary>
/// Plain data record for one player entry, holding the name, image URL, score, score count and id.
/// </summary>
public class BowlingFriend
{
    public string friendName;
    public string friendImageUrl;
    public int friendScore;
    public int friendScoreCount;
    public string friendUID;
}
