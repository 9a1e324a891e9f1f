/*
 * Slices fruit and bombs with the pointer in the fruit slice game. While the mouse button is held,
 * the stretch between the last and the current pointer position cuts each object tagged Fruit or
 * Bomb that it crosses. A fruit scores a point and is destroyed; a bomb ends the round at once, as
 * the stopwatch reaching zero does. The points then decide whether the map level unlocks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteSlicer2DDemoManager : MonoBehaviour
{
    public static SpriteSlicer2DDemoManager instance;
    public static int levelToUnlock;
    public static int pointsToScore;

    public Text pointsText;
    public List<SpriteSlicer2DSliceInfo> slicedSpriteInfo = new List<SpriteSlicer2DSliceInfo>();

    private int points;
    private Vector3 lastPosition;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
        {
            // Cast both ways: the first hit going in is where the cut enters, going back where it leaves.
            RaycastHit2D[] exits = Physics2D.LinecastAll(position, lastPosition);
            foreach (RaycastHit2D hit in Physics2D.LinecastAll(lastPosition, position))
            {
                GameObject cut = hit.collider.gameObject;
                if (cut.tag != "Fruit" && cut.tag != "Bomb")
                    continue;

                slicedSpriteInfo.Add(new SpriteSlicer2DSliceInfo
                {
                    SlicedObject = cut,
                    SliceEnterWorldPosition = hit.point,
                    SliceExitWorldPosition = System.Array.Find(exits, e => e.collider == hit.collider).point
                });

                if (cut.tag == "Bomb")
                {
                    SoundManager.Instance.PlaySound(SoundManager.Instance.bomb);
                    StopwatchScript.stopTimer = true;
                    FindObjectOfType<StopwatchScript>().TimeUp();
                    return;
                }

                points++;
                pointsText.text = points.ToString();
                SoundManager.Instance.PlaySound(SoundManager.Instance.sliceFruit);
                SoundManager.Instance.PlaySound(SoundManager.Instance.splashFruit);
                Destroy(cut);
            }
        }
        lastPosition = position;
    }

    public void UnlockLevelIfEnoughPoints()
    {
        if (points >= pointsToScore)
        {
            GameManager.instance.UnlockLevel(levelToUnlock);
            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMessage("CONGRATULATIONS!", "Level successfully unlocked!");
        }
        else
        {
            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.Find("PopUps/PopUpTimeUp").gameObject);
        }
    }
}
