/*
 * Tests for a four-player board game, each run on a scene made by Scene.Build and read through the
 * GameControl.instance singleton. Most tests set static or cell state, then call land, which puts
 * a player on a cell and runs that cell's logic coroutine until Frames reports idle. They then
 * check each player's money, the pot in GameControl.bankHaveMoney, cell owners and sprite names.
 * Other tests check board dragging, loading the board text, and the purchase round trip through
 * SdkContorl and LobbyControl.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Game state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts on a freshly built scene.
    /// </summary>
    readonly Scene scene = Scene.Build();
    /// <summary>
    /// Declared after scene because field initializers run in order, so this is read only after
    /// Scene.Build has run.
    /// </summary>
    readonly GameControl game = GameControl.instance;

    /// <summary>
    /// The player lands on the cell as after a roll: the cell's rule runs to its end.
    /// </summary>
    static PlayerControl land(int playerIndex, int cellIndex)
    {
        GameControl game = GameControl.instance;
        PlayerControl player = game.playerList[playerIndex];
        // The static current-player index is set to the lander, as a roll would leave it, before
        // the rule runs.
        GameControl.playerIndex = playerIndex;
        player.setPosition(cellIndex);
        game.StartCoroutine(game.cellControlList[cellIndex].logic(player));
        // RunUntilIdle must return true, so a rule that never settles fails here instead of
        // leaving later asserts to read a half-finished turn.
        Assert.True(Frames.RunUntilIdle());
        return player;
    }

    /// <summary>
    /// Returns every player's money in list order, so a whole-array compare also catches a transfer
    /// to the wrong player.
    /// </summary>
    int[] money()
    {
        return game.playerList.ConvertAll(player => player.money).ToArray();
    }

    [Fact]
    public void Start_LaysOutTheBoardAndThePlayers()
    {
        Assert.Equal(40, game.cellControlList.Count);
        Assert.Equal(22, game.cellBuildControlList.Count);
        CellControl temple = game.cellControlList[39];
        Assert.Equal(CellType.build, temple.cellData.type);
        Assert.Equal(new[] { 50, 200, 600, 1400, 2000 }, temple.cellData.roadToll);
        // The 21 in the sprite name matches the second field of the board text's last line,
        // "build,21,...".
        Assert.Equal("temple_21", temple.spx.sprite.name);
        Assert.False(temple.build_1.activeSelf || temple.build_2.activeSelf || temple.build_3.activeSelf || temple.build_big.activeSelf);
        Assert.Equal(CellType.gotoPrison, game.cellControlList[30].cellData.type);
        Assert.Equal(4, game.playerList.Count);
        Assert.All(game.playerList, player => Assert.True(player.money == 1500 && player.positionIndex == 0));
    }

    [Fact]
    public void Roll_WalksTheDiceAppliesTheCellAndPassesTheTurn()
    {
        // With seed 1 the dice come to 3, so player 0 moves from cell 0 to cell 3 and claims it.
        Random.InitState(1);
        game.OnClick_Roll();
        game.OnClick_Roll(); // ignored: a turn is under way
        Assert.True(Frames.RunUntilIdle());
        PlayerControl player = game.playerList[0];
        Assert.Equal(3, GameControl.rollDiceNum);
        Assert.Equal(3, player.positionIndex);
        Assert.Equal(0, game.cellControlList[3].bean.forWho);
        Assert.Equal(1, GameControl.playerIndex);
        // Only player 0 moved, and the turn has passed to player 1.
        Assert.Equal(new[] { 0, 0, 0 }, new[] { game.playerList[1].positionIndex, game.playerList[2].positionIndex, game.playerList[3].positionIndex });

        // A prisoner only counts down.
        game.playerList[1].outPrsionNum = 2;
        scene.Run("roll");
        Assert.Equal(1, game.playerList[1].outPrsionNum);
        Assert.Equal(0, game.playerList[1].positionIndex);
        Assert.Equal(2, GameControl.playerIndex);
    }

    [Fact]
    public void Temple_IsGrantedThenCostsItsTollByLevel()
    {
        CellControl temple = game.cellControlList[1];
        PlayerControl owner = land(0, 1);
        Assert.Equal(0, temple.bean.forWho);
        Assert.Contains(temple, owner.haveCardsList);
        Assert.True(temple.spx_color.gameObject.activeSelf);
        Assert.Equal("color_0", temple.spx_color.sprite.name);

        // At level 2 this cell's toll comes to 30, paid from player 1 to player 0: 1500+30 and
        // 1500-30.
        temple.bean.buildLv = 2;
        land(1, 1);
        Assert.Equal(new[] { 1530, 1470, 1500, 1500 }, money());
        land(0, 1); // one's own
        owner.outPrsionNum = 1;
        // Landing on one's own cell, or on a cell whose owner has outPrsionNum above 0, moves no
        // money.
        land(2, 1); // the owner is in prison
        Assert.Equal(new[] { 1530, 1470, 1500, 1500 }, money());
    }

    /// <summary>
    /// Lands on the card cell with many seeds, each on a new game, until every card has shown; the
    /// lander's money and the pot change as the card shown says. Player 1 owns 2 chapels and a center;
    /// player 4 is out.
    /// Then a held out-of-prison card is not drawn again.
    /// </summary>
    void assertCards(int cellIndex, string deck, int[] moneyByCard, int[] potByCard, int outPrsionCard)
    {
        HashSet<int> shown = new HashSet<int>();
        // Each pass rebuilds the scene, so the effects of one card never carry into the next seed;
        // the 500 cap keeps a card that never shows from looping forever.
        for (int seed = 0; shown.Count < moneyByCard.Length; seed++)
        {
            Assert.True(seed < 500);
            Scene.Build();
            CellControl chapels = GameControl.instance.cellControlList[1], center = GameControl.instance.cellControlList[3];
            chapels.setData(0);
            center.setData(0);
            chapels.bean.buildLv = 2;
            center.bean.buildLv = 4;
            GameControl.instance.playerList[0].haveCardsList.AddRange(new[] { chapels, center });
            GameControl.instance.playerList[3].isOut = true;
            Random.InitState(seed);
            PlayerControl player = land(0, cellIndex);
            string card = GameControl.instance.spx_suiji.sprite.name;
            Assert.StartsWith(deck, card);
            // The card index comes after the deck name and an underscore, e.g. "providence_3"
            // gives 3.
            int index = int.Parse(card.Substring(deck.Length + 1));
            // The money change and the pot are read per card: for providence_3 the lander goes to
            // 1350 (-150) and the pot to 150; for providence_4 the lander gains 400 and the pot
            // stays 0.
            Assert.True(moneyByCard[index] == player.money - 1500 && potByCard[index] == GameControl.bankHaveMoney, card + ": " + (player.money - 1500) + ", pot " + GameControl.bankHaveMoney);
            // A held out-of-prison card must appear exactly when the card shown is outPrsionCard.
            Assert.Equal(index == outPrsionCard, player.haveYellowOutPrsionCard || player.haveBlueOutPrsionCard);
            shown.Add(index);
        }

        int drawsOutPrsionCard = 0;
        // Finds the first seed whose first Range draw over the deck size gives the out-of-prison
        // card, then reuses it with both static sent flags set.
        while (true)
        {
            Random.InitState(drawsOutPrsionCard);
            if (Random.Range(0, moneyByCard.Length) == outPrsionCard)
            {
                break;
            }
            drawsOutPrsionCard++;
        }
        Scene.Build();
        GameControl.isSendYellowOutPrsionCard = GameControl.isSendBlueOutPrsionCard = true;
        Random.InitState(drawsOutPrsionCard);
        land(0, cellIndex);
        // With both cards already given out, that seed must show some other card.
        Assert.NotEqual(deck + "_" + outPrsionCard, GameControl.instance.spx_suiji.sprite.name);
    }

    [Fact]
    public void Providence_AppliesTheCardShown()
    {
        assertCards(7, "providence", new[] { 50, -100, 0, -150, 400, -15, 150, 0 },
            new[] { 0, 0, 0, 150, 0, 15, 0, 0 }, 2);
    }

    [Fact]
    public void Storehouse_AppliesTheCardShown()
    {
        assertCards(2, "storehouse", new[] { -180, 0, 400, 0, -100, -25, 20, -50, 100, -100, 100, -45, 100, 100, 10 },
            new[] { 180, 0, 0, 0, 100, 25, 0, 50, 0, 100, 0, 45, 0, 0, 0 }, 1);
    }

    [Fact]
    public void GoToPrison_GlidesToCell10AndWaits()
    {
        float start = Frames.time;
        PlayerControl player = land(0, 30);
        // The glide to prison takes at least 5 seconds of Frames time, and the piece ends exactly
        // on cell 10.
        Assert.True(Frames.time - start >= 5.0f);
        Assert.Equal(10, player.positionIndex);
        Assert.Equal(game.cellControlList[10].transform.position, player.transform.position);
        Assert.Equal(GameControl.outPrsionNum, player.outPrsionNum);
        Assert.True(GameControl.isMoveDone);
    }

    [Fact]
    public void Pot_GoesToTheLanderThenGivesNothing()
    {
        GameControl.bankHaveMoney = 120;
        // A lander takes the whole pot, 1500+120, and the pot drops to 0; a second landing on the
        // empty pot changes nothing.
        land(0, 20);
        Assert.Equal(1620, game.playerList[0].money);
        Assert.Equal(0, GameControl.bankHaveMoney);
        land(0, 20);
        Assert.Equal(1620, game.playerList[0].money);
    }

    [Fact]
    public void Gray_OfferingGrowsWithTheGrayCellsOwned()
    {
        // Player 1 takes the gray cells one at a time, and the offering doubles with each owned:
        // 25, 50, 100, 200.
        int[] grayCells = { 5, 15, 25, 35 }, offerings = { 25, 50, 100, 200 };
        for (int i = 0; i < 4; i++)
        {
            land(1, grayCells[i]);
            int[] before = money();
            land(0, grayCells[i]);
            Assert.Equal(before[0] - offerings[i], game.playerList[0].money);
            Assert.Equal(before[1] + offerings[i], game.playerList[1].money);
        }
        int[] owner = money();
        land(1, 5);
        // An owner landing on its own gray cell pays nothing.
        Assert.Equal(owner, money());
    }

    [Fact]
    public void Yellow_OfferingIsTheDiceTimes5Or10()
    {
        // With a roll of 8, one yellow cell owned asks 8×5=40; with both owned it asks 8×10=80, so
        // player 1 gains 120 in all.
        GameControl.rollDiceNum = 8;
        land(1, 12);
        land(0, 12);
        Assert.Equal(1500 - 40, game.playerList[0].money);
        land(1, 28);
        land(0, 28);
        Assert.Equal(1500 - 40 - 80, game.playerList[0].money);
        Assert.Equal(1500 + 120, game.playerList[1].money);
    }

    [Fact]
    public void Tithing_GivesATenthRoundedDownToThePot()
    {
        game.playerList[0].money = 257;
        // A tenth of 257 in integer division is 25, so the player keeps 232 and the pot gets 25.
        land(0, 4);
        Assert.Equal(232, game.playerList[0].money);
        Assert.Equal(25, GameControl.bankHaveMoney);
    }

    [Fact]
    public void EndOfALanding_ShowsThePotAndRefreshesTheBuildings()
    {
        GameControl.bankHaveMoney = 70;
        CellControl temple = game.cellControlList[39];
        temple.bean.buildLv = 4;
        // Landing on cell 10 also updates the pot text and the buildings of cell 39, a cell other
        // than the one landed on.
        land(0, 10);
        Assert.Equal("70", game.t_value.text);
        Assert.True(temple.build_big.activeSelf);
    }

    [Fact]
    public void Cell_ShowsItsOwnerAndBuildings()
    {
        CellControl temple = game.cellControlList[1];
        for (int playerId = 0; playerId < 4; playerId++)
        {
            temple.setData(playerId);
            Assert.Equal("color_" + playerId, temple.spx_color.sprite.name);
        }
        // A player id of 4 hides the color, while 0 to 3 show color_0 to color_3.
        temple.setData(4);
        Assert.False(temple.spx_color.gameObject.activeSelf);

        GameObject[] buildings = { temple.build_1, temple.build_2, temple.build_3, temple.build_big };
        // Levels 1 to 3 add small buildings one by one; level 4 shows only the big one.
        string[] shownByLevel = { "0000", "1000", "1100", "1110", "0001" };
        for (int level = 0; level <= 4; level++)
        {
            temple.bean.buildLv = level;
            temple.refresh();
            Assert.Equal(shownByLevel[level], string.Concat(System.Array.ConvertAll(buildings, building => building.activeSelf ? "1" : "0")));
        }

        temple.setData(2);
        // reset clears the owner to -1 and hides the color and the buildings; a gray cell loses
        // its color too.
        temple.reset();
        Assert.Equal(-1, temple.bean.forWho);
        Assert.False(temple.spx_color.gameObject.activeSelf || temple.build_big.activeSelf);

        CellControl gray = game.cellControlList[5];
        gray.setData(2);
        gray.reset();
        Assert.False(gray.spx_color.gameObject.activeSelf);
    }

    [Fact]
    public void Drag_MovesTheBoardWithinBoundsAndThePiecesFollow()
    {
        // A drag of 300,-100 moves the board to 3,-1; player 0 sits on cell 0, which is 5,-5 from
        // the board, so at 8,-6.
        scene.Run("drag 300 -100");
        Assert.Equal(new Vector3(3, -1, 0), scene.board.transform.position);
        Assert.Equal(game.cellControlList[0].transform.position, game.playerList[0].transform.position);
        Assert.Equal(new Vector3(8, -6, 0), game.playerList[0].transform.position);

        // A huge drag stops at the bound 10,-7.
        scene.Run("drag 5000 -5000");
        Assert.Equal(new Vector3(10, -7, 0), scene.board.transform.position);

        // With isRollDone false the drag is ignored and the board stays put.
        GameControl.isRollDone = false; // a card is shown
        scene.Run("drag -300 0");
        Assert.Equal(new Vector3(10, -7, 0), scene.board.transform.position);
    }

    [Fact]
    public void TextData_ReadsTrimmedLines()
    {
        string[] lines = MyTools.splitTxt(MyTools.loadTxt("board"));
        Assert.Equal(40, lines.Length);
        Assert.Equal("start,0", lines[0]);
        Assert.Equal("build,21,50,200,600,1400,2000", lines[39]);
        // Lines are trimmed and empty ones dropped: " a\nb\n\n" gives two entries.
        Assert.Equal(new[] { "a", "b" }, MyTools.splitTxt(" a\nb\n\n"));
    }

    /// <summary>
    /// Checks that the purchase flags are unchanged and both buy buttons are still shown.
    /// </summary>
    void assertUnpaid(int isDisAds, int isUnlockCustom)
    {
        Assert.Equal(new[] { isDisAds, isUnlockCustom }, new[] { GameData.isDisAds, GameData.isUnlockCustom });
        Assert.True(LobbyControl.instance.go_ads[0].activeSelf && LobbyControl.instance.go_unlockCustom.activeSelf);
    }

    [Fact]
    public void Purchase_RequestReachesThePhoneAsPay()
    {
        StringWriter output = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(output);
        int isDisAds = GameData.isDisAds, isUnlockCustom = GameData.isUnlockCustom;
        scene.Run("pay 1");
        // The console is restored before any assert, so later output goes back to the test runner.
        System.Console.SetOut(console);
        // The pay(1) call must come on the line after the runOnUiThread call.
        Assert.Matches(@"currentActivity\.runOnUiThread\(.*\n.*currentActivity\.pay\(1\)", output.ToString());
        assertUnpaid(isDisAds, isUnlockCustom);
    }

    [Fact]
    public void BuyButton_StoreAnswersUnpaid()
    {
        int isDisAds = GameData.isDisAds, isUnlockCustom = GameData.isUnlockCustom;
        scene.Run("buy");
        assertUnpaid(isDisAds, isUnlockCustom);
    }

    [Fact]
    public void Purchase_PaidAnswerUnlocksAndSaves()
    {
        // Answer "0" hides the ads button and saves isDisAds as 1, but leaves the custom unlock on
        // offer until answer "1".
        SdkContorl.instance.successCallBack("0");
        Assert.False(LobbyControl.instance.go_ads[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("isDisAds"));
        Assert.True(LobbyControl.instance.go_unlockCustom.activeSelf);
        SdkContorl.instance.successCallBack("1");
        Assert.False(LobbyControl.instance.go_unlockCustom.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("isUnlockCustom"));
    }

    [Fact]
    public void Panel_ClosesOnItsAnimationEvent()
    {
        scene.Run("close");
        Assert.False(scene.panel.activeSelf);
    }
}
