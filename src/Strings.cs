/// <summary>
/// The PlayerPrefs keys, one field each, named as they are saved.
/// </summary>
public class Strings
{
    public string High_Score = "High_Score";
    public string coin = "coin";
    public string Playerselected = "Playerselected";
    public string control = "control";
    public string sound = "sound";
    public string music = "music";
    public string ShieldTime = "ShieldTime";
    public string MagnetTime = "MagnetTime";
    public string Rockettime = "Rockettime";
    public string FirstAid = "FirstAid";
}
