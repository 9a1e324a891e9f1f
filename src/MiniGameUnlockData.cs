/// <summary>
/// The points the fruit slice game asks for to unlock a map level.
/// </summary>
[System.Serializable]
public struct MiniGameUnlockData
{
    public int pointsToScore;
}
