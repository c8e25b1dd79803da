/// <summary>
/// The game settings that the menu sets and the loaded level reads.
/// </summary>
public class GameSetup
{
    public static bool ISMULTIPLAYER = false;
    public static bool RUNEVENTS = false;
}
