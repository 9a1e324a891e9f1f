using System.Collections.Generic;

/// <summary>
/// Whether a decoration level was decorated, and the sprite index chosen for each decoration.
/// </summary>
[System.Serializable]
public struct GardenDecorationLevel
{
    public bool decorated;
    public List<int> indexesOfSprites;
}
