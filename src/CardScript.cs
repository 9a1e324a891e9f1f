/*
 * A memory-game card that flips when clicked and, once two cards are face up, checks them as a
 * pair. Clicked cards go into the static MemoryGameManager.clickedCards list, which every card
 * shares and which holds at most two. The second click starts CheckCards, which waits half a
 * second and compares the two cards' index values. A mismatch flips both back and frees them; a
 * match marks them done, raises the hit and pair counts, rewrites the score text and may advance
 * or unlock a level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CardScript : MonoBehaviour
{
	public Sprite image;
	public int index;
	public bool done;
	public bool turned;
	public Coroutine checkCards;
	private Animator anim;

	private void Start()
	{
		GetComponent<SpriteRenderer>().sprite = MemoryGameManager.memoryGameManager.backImage;
		anim = GetComponent<Animator>();
		turned = false;
		done = false;
	}

	private void OnMouseDown()
	{
		Debug.Log("Memory game klik na karticu!");
		// A click counts only when neither pause flag is set, fewer than two cards are waiting,
		// and this card is not matched or already face up, so one card cannot fill both slots.
		if (!MemoryGameManager.gamePaused && MemoryGameManager.clickedCards.Count < 2 && !done && !turned && !Timer.instance.gamePaused)
		{
			MemoryGameManager.clickedCards.Add(this);
			anim.Play("TurnFront");
			turned = true;
			if (MemoryGameManager.clickedCards.Count == 2)
			{
				// Each card keeps its own handle, so this stops only a check this same card
				// started earlier.
				if (checkCards != null)
				{
					StopCoroutine(checkCards);
				}
				checkCards = StartCoroutine(CheckCards());
			}
		}
	}

	public void TurnToImage()
	{
		GetComponent<SpriteRenderer>().sprite = image;
	}

	public void TurnToBack()
	{
		GetComponent<SpriteRenderer>().sprite = MemoryGameManager.memoryGameManager.backImage;
	}

	public void Paired()
	{
		GetComponent<SpriteRenderer>().sprite = null;
		GetComponent<Animator>().Play("CardIdle");
	}

	private IEnumerator CheckCards()
	{
		// While this delay runs the list still holds two cards, so clicks on any other card are
		// rejected.
		yield return new WaitForSeconds(0.5f);
		if (MemoryGameManager.clickedCards[0].index != MemoryGameManager.clickedCards[1].index)
		{
			MemoryGameManager.clickedCards[0].gameObject.GetComponent<Animator>().Play("TurnBack");
			MemoryGameManager.clickedCards[1].gameObject.GetComponent<Animator>().Play("TurnBack");
			MemoryGameManager.clickedCards[0].GetComponent<CardScript>().turned = false;
			MemoryGameManager.clickedCards[1].GetComponent<CardScript>().turned = false;
			MemoryGameManager.clickedCards.Clear();
		}
		else
		{
			MemoryGameManager.clickedCards[0].done = true;
			MemoryGameManager.clickedCards[0].gameObject.GetComponent<Animator>().Play("DoneAnimation");
			MemoryGameManager.clickedCards[1].done = true;
			MemoryGameManager.clickedCards[1].gameObject.GetComponent<Animator>().Play("DoneAnimation");
			MemoryGameManager.clickedCards.Clear();
			MemoryGameManager.hits++;
			MemoryGameManager.pairs++;
			// Example: pairs 3, pointsForPair 10, levelsPassed 1, pointsForCompletedLevel 50 gives
			// 3*10 + 1*50 = 80.
			MemoryGameManager.memoryGameManager.pointsText.text = (MemoryGameManager.pairs * MemoryGameManager.memoryGameManager.pointsForPair + MemoryGameManager.levelsPassed * MemoryGameManager.memoryGameManager.pointsForCompletedLevel).ToString();
			// hits is not reset here; each case pairs a hit total with values of currentLevel - 1,
			// e.g. hits 3 with currentLevel 3 or 4 calls SetAppropriateLevel.
			switch (MemoryGameManager.hits)
			{
			case 2:
				if (MemoryGameManager.currentLevel - 1 == 1)
				{
					MemoryGameManager.memoryGameManager.SetAppropriateLevel();
				}
				break;
			case 3:
				if (MemoryGameManager.currentLevel - 1 == 2 || MemoryGameManager.currentLevel - 1 == 3)
				{
					MemoryGameManager.memoryGameManager.SetAppropriateLevel();
				}
				break;
			case 6:
				if (MemoryGameManager.currentLevel - 1 == 4 || MemoryGameManager.currentLevel - 1 == 5)
				{
					MemoryGameManager.memoryGameManager.SetAppropriateLevel();
				}
				break;
			case 8:
				if (MemoryGameManager.currentLevel - 1 == 6)
				{
					GameManager.instance.UnlockLevel(MemoryGameManager.levelToUnlock);
					Timer.instance.gamePaused = true;
					GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMessage("CONGRATULATIONS!", "Level successfully unlocked!");
					MemoryGameManager.memoryGameManager.SetAppropriateLevel();
				}
				break;
			// Unlike case 8, this unlock pauses the timer and shows a popup but does not call
			// SetAppropriateLevel.
			case 10:
				if (MemoryGameManager.currentLevel - 1 == 6 || MemoryGameManager.currentLevel - 1 == 7)
				{
					GameManager.instance.UnlockLevel(MemoryGameManager.levelToUnlock);
					Timer.instance.gamePaused = true;
					GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMessageCustomMessageText("Level successfully unlocked!");
				}
				break;
			}
		}
	}
}
