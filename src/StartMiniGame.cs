/*
 * Starts the next mini-game on a click, alternating between memory and fruit slicing. The chosen
 * game's settings go into its manager's static fields before its scene loads, and the turn is
 * saved through GlobalVariables.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class StartMiniGame : MonoBehaviour, IPointerClickHandler
{
    public static MiniGameType miniGameType = MiniGameType.Memory;

    public void OnPointerClick(PointerEventData eventData)
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick);

        if (miniGameType == MiniGameType.Memory)
        {
            // Random.Range with integers excludes its upper bound, so r is 0 to 5 and the start
            // time is 90 to 140 in steps of 10.
            int[] timeRange = new int[] { 90, 100, 110, 120, 130, 140 };
            int r = UnityEngine.Random.Range(0, timeRange.Length);
            MemoryGameManager.startingTime = timeRange[r];

            MemoryGameManager.levelToUnlock = transform.parent.parent.GetSiblingIndex() + 1;
            MemoryGameManager.currentLevel = 1;


            // Flipped before saving, so the stored turn is the one the next press will play.
            miniGameType = MiniGameType.FruitSlice;
            GlobalVariables.SaveMiniGameType();

            SceneManager.LoadScene("MemoryGame");
        }
        else
        {

            SpriteSlicer2DDemoManager.levelToUnlock = transform.parent.parent.GetSiblingIndex() + 1;
            // The grandparent's sibling index picks the level: index 5 unlocks level 6 and reads
            // entry 1, so this branch needs an index of at least 4.
            SpriteSlicer2DDemoManager.pointsToScore = GameManager.instance.miniGamesLevelUnlock[transform.parent.parent.GetSiblingIndex() - 4].pointsToScore;

            miniGameType = MiniGameType.Memory;
            GlobalVariables.SaveMiniGameType();

            SceneManager.LoadScene("MiniGameFruitSlice");
        }
    }
}
