/// <summary>
/// State shared by the gameplay scripts. LevelOver is cleared whenever a level starts.
/// </summary>
public static class Constants
{
    public static bool starttime;
    public static bool tiltcontrol;
    public static bool steercontrol;
    public static bool LevelOver;
}
