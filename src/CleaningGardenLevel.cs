using System.Collections.Generic;

/// <summary>
/// The trash counts and instructions of one cleaning level, set in the inspector. GameManager
/// counts down its own copy, so a restarted level starts from these numbers again.
/// </summary>
[System.Serializable]
public struct CleaningGardenLevel
{
    public int numberOfLeaves;
    public int numberOfBranches;
    public int numberOfWebs;
    public int numberOfBroomable;
    public int numberOfStains;
    public int numberOfFoams;
    public int numberOfTrash;
    public List<string> instructions;
}
