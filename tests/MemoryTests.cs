/*
 * Plays the memory card mini-game end to end. A map start button loads the game, and cards are
 * dealt in pairs. Matching pairs score points, and completing a round adds a bonus and deals more
 * cards. After enough rounds a map level is unlocked and a message pop-up appears. A second test
 * lets the countdown expire and checks that the cards stop taking clicks. Cards are turned by
 * sending OnMouseDown, and Host.Run advances time so turn-back and done animations can finish.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MemoryTests : Play
{
    /// <summary>
    /// Cards in play per round, indexed by currentLevel - 1: at level 2 the first 4 of the 20 cards
    /// are used, and at level 3 the first 6.
    /// </summary>
    private static readonly int[] Dealt = { 0, 4, 6, 6, 12, 12, 16, 20 };

    private void BuildMemoryGame()
    {
        MemoryGameManager game = Add<MemoryGameManager>("MemoryGameManager");
        game.cardBacks = new[] { new Sprite() };
        game.listOfAllSprites = Enumerable.Range(0, 10).Select(i => new Sprite { name = "card" + i }).ToList();
        game.selectedSprites = new System.Collections.Generic.List<Sprite>();
        game.cards = Enumerable.Range(0, 20).Select(i => Card("Cards/" + i)).ToArray();
        game.pointsText = Add<Text>("Canvas/Points");
        game.pointsForPair = 10;
        game.pointsForCompletedLevel = 100;
        game.timeForLevelCompleted = 5;
        game.menuManager = Obj("Canvas");
        game.finishedGamePanel = PopUp("Canvas/PopUps/PopUpFinished");
        game.finishMessage = Add<Text>("Canvas/PopUps/PopUpFinished/Message");
        Add<Text>("Canvas/Timer");
        Add<Timer>("Canvas/Timer");
        Add<MenuManager>("Canvas");
        PopUp("Canvas/PopUps/PopUpTimeUp");
        MessagePopUp();
    }

    private CardScript Card(string path)
    {
        Add<SpriteRenderer>(path);
        Add<Animator>(path);
        return Add<CardScript>(path);
    }

    /// <summary>
    /// Only the dealt prefix of the card array, so undealt cards are never turned.
    /// </summary>
    private CardScript[] Cards { get { return MemoryGameManager.memoryGameManager.cards.Take(Dealt[MemoryGameManager.currentLevel - 1]).ToArray(); } }

    private void Turn(CardScript card) { Host.Message(card.gameObject, "OnMouseDown"); }

    private void Solve()
    {
        // Cards sharing an index form a pair. Both cards are turned, then 0.6 seconds pass before
        // the next pair, with an extra 0.4 seconds at the end.
        foreach (IGrouping<int, CardScript> pair in Cards.GroupBy(c => c.index).ToList())
        {
            Turn(pair.First());
            Turn(pair.Last());
            Host.Run(0.6f);
        }
        Host.Run(0.4f);
    }

    [Fact]
    public void TheMemoryGame()
    {
        Open("Map", () => Obj("Canvas/Levels/1/Mini/Start").AddComponent<StartMiniGame>());
        Obj("Canvas/Levels/2/Mini/Start").AddComponent<StartMiniGame>();
        Host.AddScene("MemoryGame", BuildMemoryGame);
        Host.Click(Obj("Canvas/Levels/2/Mini/Start"));
        Host.Frame();
        Assert.Equal("MemoryGame", SceneManager.GetActiveScene().name);
        // Starting from level 2's mini button records 2 as the level to unlock and picks a start
        // time of 90 to 140 seconds in steps of ten. It also stores FruitSlice as the mini-game
        // type.
        Assert.Equal(2, MemoryGameManager.levelToUnlock);
        Assert.Contains((int)MemoryGameManager.startingTime, new[] { 90, 100, 110, 120, 130, 140 });
        Assert.Equal(MiniGameType.FruitSlice, StartMiniGame.miniGameType);
        Assert.Equal("FruitSlice", PlayerPrefs.GetString("MGT"));

        // After 1.1 seconds the first round shows 4 cards with 2 distinct images, which makes two
        // pairs.
        Host.Run(1.1f);
        Assert.Equal(4, Cards.Count(c => c.image != null));
        Assert.Equal(2, Cards.Select(c => c.image).Distinct().Count());
        CardScript[] cards = Cards;
        CardScript other = cards.First(c => c.index != cards[0].index);
        Turn(cards[0]);
        Turn(other);
        Host.Run(0.6f);
        // A mismatch turns both cards back and scores nothing.
        Assert.True(cards[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TurnBack"));
        Assert.False(cards[0].turned || other.turned);
        Assert.Equal("0", MemoryGameManager.memoryGameManager.pointsText.text);

        CardScript match = cards.Last(c => c.index == cards[0].index);
        Turn(cards[0]);
        Turn(match);
        Host.Run(0.6f);
        Assert.True(cards[0].done && match.done);
        Assert.True(match.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DoneAnimation"));
        // A match marks both cards done and adds pointsForPair.
        Assert.Equal("10", MemoryGameManager.memoryGameManager.pointsText.text);

        Turn(cards.First(c => !c.done));
        Turn(cards.Last(c => !c.done));
        Host.Run(1f);
        Assert.Equal(6, Cards.Count(c => c.image != null));
        // Completing the round gives 10 + 10 + 100 = 120 points and deals 6 cards for the next
        // round.
        Assert.Equal("120", MemoryGameManager.memoryGameManager.pointsText.text);
        for (int level = 2; level <= 6; level++)
            Solve();
        Assert.Contains(2, GlobalVariables.unlockedLevels);
        // After five more solved rounds, level 2 is unlocked, the pop-up is titled
        // CONGRATULATIONS! and the timer is paused.
        Assert.Equal("CONGRATULATIONS!", MessageText("Title"));
        Assert.True(Timer.instance.gamePaused);

        Menu message = Obj("Canvas/PopUps/PopUpMessage").GetComponent<Menu>();
        // Closing and resetting the pop-up first lets the next result reopen it.
        message.IsOpen = false;
        message.ResetObject();
        MemoryGameManager.memoryGameManager.StartGame();
        Solve();
        Assert.True(message.gameObject.activeSelf && message.IsOpen);
        Assert.Equal("Level successfully unlocked!", MessageText("Message"));
        Assert.True(Timer.instance.gamePaused);

        MemoryGameManager.memoryGameManager.FinishedGame();
        Assert.True(Obj("Canvas/PopUps/PopUpFinished").activeSelf);
        Assert.Contains(Obj("Canvas/PopUps/PopUpFinished/Message").GetComponent<Text>().text, new[] { "Great job!", "Well done!", "Congratulations!", "Awesome!" });
        // A restart returns to level 2 with the timer running and 4 cards dealt.
        MemoryGameManager.memoryGameManager.RestartCurrentLevel();
        Host.Frame();
        Host.Run(1.5f);
        Assert.Equal(2, MemoryGameManager.currentLevel);
        Assert.False(Timer.instance.gamePaused);
        Assert.Equal(4, Cards.Count(c => c.image != null));
    }

    [Fact]
    public void TimeUpDisablesTheCards()
    {
        MemoryGameManager.startingTime = 6;
        Open("MemoryGame", BuildMemoryGame);
        // With startingTime 6 the timer reads 0:06, and by 2.5 seconds its text colour has a zero
        // green channel.
        Assert.Equal("0:06", Obj("Canvas/Timer").GetComponent<Text>().text);
        Host.Run(2.5f);
        Assert.Equal(0f, Obj("Canvas/Timer").GetComponent<Text>().color.g);
        Host.Run(5f);
        Assert.Equal("0:00", Obj("Canvas/Timer").GetComponent<Text>().text);
        Assert.True(Obj("Canvas/PopUps/PopUpTimeUp").activeSelf);
        // When time runs out every card, dealt or not, is disabled, so a turn leaves clickedCards
        // empty.
        Assert.True(MemoryGameManager.memoryGameManager.cards.All(c => !c.enabled));
        Turn(Cards[0]);
        Assert.Empty(MemoryGameManager.clickedCards);
    }
}
