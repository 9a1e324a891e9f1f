using UnityEngine;

/// <summary>
/// Sits on a seed tool; LotDrop gives its grown plant sprite to the lot it is dropped on.
/// </summary>
public class Seed : MonoBehaviour
{
    public Sprite GrownPlantSprite;
}
