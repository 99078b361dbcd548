/// <summary>
/// Fixed IDs of the game.
/// </summary>
public static class Ids
{
    /// the player ID of a save made before any sign-in
    public const string Default_Player_Id = "default_player";
}
