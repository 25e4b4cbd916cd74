// Stand-in for the Master Audio asset: it holds the two volume levels that the game sets and plays nothing.
public class MasterAudio
{
    public static float PlaylistMasterVolume;
    public static float MasterVolumeLevel;
}
