/// <summary>
/// The seconds a flower shop level gives for its orders.
/// </summary>
[System.Serializable]
public struct FlowerShopLevel
{
    public int time;
}
