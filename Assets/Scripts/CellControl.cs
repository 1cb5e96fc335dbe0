/*
 * A board cell's visuals and landing effects. Awake copies the cell's build id into bean and finds
 * the child renderers this cell type uses. setData records an owner and tints the colour overlay,
 * and refresh shows the building level. The logic coroutine applies what happens when a player
 * lands here. It moves money between the player, other players and the bank pool held in
 * GameControl's static fields. It waits on GameControl.isRollDone for card displays and clears
 * GameControl.isMoveDone during forced moves. It ends by refreshing the bank label and the upgrade
 * UI.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CellControl : MonoBehaviour 
{
    /// <summary>
    /// Awake reads this at once, so it must be assigned before the object wakes. Its type decides
    /// which children are looked up and which branch logic runs. cellIndex places the cell on the
    /// 40-step loop used by forced moves, and roadToll is indexed by the current build level.
    /// </summary>
    public BuildData cellData;
    /// <summary>
    /// Awake finds these by name under the cell. Any of them this cell type does not use stays
    /// null.
    /// </summary>
    [HideInInspector]
    public SpriteRenderer spx;
    [HideInInspector]
    public SpriteRenderer spx_color;
    [HideInInspector]
    public GameObject build_1;
    [HideInInspector]
    public GameObject build_2;
    [HideInInspector]
    public GameObject build_3;
    [HideInInspector]
    public GameObject build_big;
    /// <summary>
    /// Runtime state of the cell. forWho holds the owner's player id, with -1 treated as unowned by
    /// logic, and buildLv is the level read by refresh and used as the toll index.
    /// </summary>
    public BuildBean bean = new BuildBean();


    // Use this for initialization
    public void Awake()
    {
        bean.buildID = cellData.buildID;
        // Only build cells fetch spx and the building objects. On every other type spx stays null,
        // and refresh and reset use that null to skip the building visuals.
        if (cellData.type == CellType.build)
        {
            spx = transform.Find("spx").GetComponent<SpriteRenderer>();
            spx_color = transform.Find("spx_color").GetComponent<SpriteRenderer>();
            build_1 = transform.Find("build_1").gameObject;
            build_2 = transform.Find("build_2").gameObject;
            build_3 = transform.Find("build_3").gameObject;
            build_big = transform.Find("build_big").gameObject;
            // buildID indexes GameData.selectTempleList, and that entry's index picks the sprite
            // from spx_cards.
            spx.sprite = GameData.instance.spx_cards[GameData.selectTempleList[cellData.buildID].index];
            // Shows the buildings for whatever level bean already holds, right after wiring.
            refresh();
        }
        else if (cellData.type == CellType.gray || cellData.type == CellType.yellow)
        {
            spx_color = transform.Find("spx_color").GetComponent<SpriteRenderer>();
        }
    }
    /// <summary>
    /// The owner is stored first, so ownership is kept even on cells without an overlay. The
    /// overlay then takes the spx_colorList sprite at the owner's id; ids 0 to 3 each pick a
    /// sprite, and any other id, such as -1, hides it.
    /// </summary>
    public void setData(int playerID)
    {
        bean.forWho = playerID;
        if (spx_color == null)
        {
            return;
        }
        spx_color.gameObject.SetActive(true);
        if (bean.forWho == 0)
        {
            spx_color.sprite = GameControl.instance.spx_colorList[0];
        }
        else if (bean.forWho == 1)
        {
            spx_color.sprite = GameControl.instance.spx_colorList[1];
        }
        else if (bean.forWho == 2)
        {
            spx_color.sprite = GameControl.instance.spx_colorList[2];
        }
        else if (bean.forWho == 3)
        {
            spx_color.sprite = GameControl.instance.spx_colorList[3];
        }
        else
        {
            spx_color.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Levels 1 to 3 show that many small buildings, and level 4 replaces them with build_big
    /// alone. For example, buildLv 2 turns on build_1 and build_2 and hides build_3 and build_big.
    /// buildLv 4 hides all three small ones, and level 0 hides everything.
    /// </summary>
    public void refresh()
    {
        if (spx == null)
        {
            return;
        }
        build_1.SetActive(bean.buildLv >= 1 && bean.buildLv != 4);
        build_2.SetActive(bean.buildLv >= 2 && bean.buildLv != 4);
        build_3.SetActive(bean.buildLv >= 3 && bean.buildLv != 4);
        build_big.SetActive(bean.buildLv >= 4);
    }

    public void reset()
    {
        // The bean is cleared on every cell type. The colour sprite is hidden on build, gray and
        // yellow cells; the buildings are limited to build cells.
        bean.reset();
        if (spx_color != null)
        {
            spx_color.gameObject.SetActive(false);
        }
        if (spx == null)
        {
            return;
        }
        // Same visibility rule as refresh, applied to the level bean.reset leaves behind.
        build_1.SetActive(bean.buildLv >= 1 && bean.buildLv != 4);
        build_2.SetActive(bean.buildLv >= 2 && bean.buildLv != 4);
        build_3.SetActive(bean.buildLv >= 3 && bean.buildLv != 4);
        build_big.SetActive(bean.buildLv >= 4);
    }

    /// <summary>
    /// Waits one frame, then branches on the cell type. Every path, including the early breaks
    /// inside a case, reaches the label and upgrade UI update at the end. Money changes are applied
    /// to the players directly and also announced through showGetMoney.
    /// </summary>
    public IEnumerator logic(PlayerControl player)
    {
        int _addMoney = 0,_rand, value;
        yield return null;
        value = 0;
        switch (cellData.type)
        {
            case CellType.none:
                // Places the player at this cell's position, offset by -1 in x and +1 in y.
                player.transform.position = transform.position + new Vector3(-1, 1, 0);
                break;
            case CellType.build:
                yield return new WaitForEndOfFrame();
                if (bean.forWho == -1)//无主
                {
                    StartCoroutine(GameControl.instance.showTips("The Bishop gives you this Temple as part of your stewardship!"));
                    setData(player.playerId);
                    player.haveCardsList.Add(this);
                }
                else if (bean.forWho != player.playerId)
                {
                    #region 
                    // An owner with outPrsionNum above zero collects nothing this time.
                    if (GameControl.instance.playerList[bean.forWho].outPrsionNum > 0)
                    {
                        StartCoroutine(GameControl.instance.showTips("Player " + (bean.forWho + 1) + " is in Spirit Prison,you don't need to give him any Offerings!"));
                    }
                    else
                    {
                        // The owner receives exactly what the lander pays, roadToll at the current
                        // building level.
                        int value1 = cellData.roadToll[bean.buildLv];
                        player.money -= value1;
                        GameControl.instance.showGetMoney(-value1);
                        StartCoroutine(GameControl.instance.showPayPlayer(bean.forWho, value1, cellData.buildID, false));
                        GameControl.instance.playerList[bean.forWho].money += value1;
                    }
                    #endregion
                }
                else
                {
                    StartCoroutine(GameControl.instance.showTips("You own this Temple!"));
                }
                break;
            case CellType.providence:
                // Draws across the whole yellow sprite set. Index 2, the yellow prison card, is
                // redrawn while isSendYellowOutPrsionCard is true, so it is not dealt again.
                _rand = Random.Range(0, GameControl.instance.spx_random_yellow.Length);
                while (_rand == 2 && GameControl.isSendYellowOutPrsionCard)
                {
                    _rand = Random.Range(0, GameControl.instance.spx_random_yellow.Length);
                }
                StartCoroutine(GameControl.instance.showSuiji(0, _rand));
                // One frame passes after starting the card display before isRollDone is polled.
                // The card's effect is applied only after the display reports done.
                yield return new WaitForEndOfFrame();
                while (!GameControl.isRollDone)
                {
                    yield return null;
                }
                switch (_rand)
                {
                    case 0:
                        player.money += 50;
                        GameControl.instance.showGetMoney(50);
                        break;
                    case 1:
                        // The lander pays 50 to each other player still in the game, with the skip
                        // test using GameControl.playerIndex. With four players and one out, two
                        // are paid and the lander loses 100.
                        _addMoney = 0;
                        for (int i = 0; i < GameControl.instance.playerList.Count; i++)
                        {
                            if (i != GameControl.playerIndex && !GameControl.instance.playerList[i].isOut)
                            {
                                GameControl.instance.playerList[i].money += 50;
                                _addMoney += 50;
                            }
                        }
                        player.money -= _addMoney;
                        GameControl.instance.showGetMoney(-_addMoney);
                        break;
                    case 2:
                        GameControl.isSendYellowOutPrsionCard = true;
                        player.haveYellowOutPrsionCard = true;
                        break;
                    case 3:
                        // Repairs cost 25 per chapel and 100 per center and go into the bank pool;
                        // 3 chapels and 1 center cost 175.
                        _addMoney = player.getChapelNum() * 25;
                        _addMoney += player.getCenterNum() * 100;
                        player.money -= _addMoney;
                        GameControl.instance.showBuildingRepairs(_addMoney, player.getChapelNum(), player.getCenterNum(), 0);
                        GameControl.bankHaveMoney += _addMoney;
                        GameControl.instance.showGetMoney(-_addMoney);
                        break;
                    case 4:
                        // isMoveDone stays false for the whole walk, which blocks map dragging.
                        // The player steps one cell every 0.35 seconds for 40 minus cellIndex
                        // steps, 33 from cell 7. The 400 is added only after the walk ends.
                        GameControl.isMoveDone = false;
                        value = Mathf.Abs(40 - cellData.cellIndex);
                        while (value > 0)
                        {
                            yield return new WaitForSeconds(0.35f);
                            player.addPosition(1);
                            value--;
                        }
                        GameControl.isMoveDone = true;
                        player.money += 400;
                        GameControl.instance.showGetMoney(400);
                        break;
                    case 5:
                        GameControl.bankHaveMoney += 15;
                        player.money -= 15;
                        GameControl.instance.showGetMoney(-15);
                        break;
                    case 6:
                        player.money += 150;
                        GameControl.instance.showGetMoney(150);
                        break;
                    case 7:
                        GameControl.isMoveDone = false;
                        // Picks a random entry of cellBuildControlList, redrawing while it has
                        // this cell's own cellIndex.
                        int _randBuildPositionId = Random.Range(0, GameControl.instance.cellBuildControlList.Count);
                        CellControl _cc = GameControl.instance.cellBuildControlList[_randBuildPositionId];
                        while (_cc.cellData.cellIndex == cellData.cellIndex)
                        {
                            _randBuildPositionId = Random.Range(0, GameControl.instance.cellBuildControlList.Count);
                            _cc = GameControl.instance.cellBuildControlList[_randBuildPositionId];
                        }
                        // The walk always goes forward around 40 cells. From cell 7 to 25 is 18
                        // steps, and from 7 to 3 wraps to 40 - 4 = 36 steps.
                        if (_cc.cellData.cellIndex > cellData.cellIndex)
                        {
                            value = Mathf.Abs(cellData.cellIndex - _cc.cellData.cellIndex);
                        }
                        else
                        {
                            value = 40 - Mathf.Abs(cellData.cellIndex - _cc.cellData.cellIndex);
                        }
                        while (value > 0)
                        {
                            yield return new WaitForSeconds(0.35f);
                            player.addPosition(1);
                            value--;
                        }
                        // On arrival, an unowned target is handed over as on a normal landing. A
                        // build target owned by someone else costs twice its current toll, and all
                        // of it goes to the owner.
                        if (_cc.bean.forWho == -1)//无主
                        {
                            StartCoroutine(GameControl.instance.showTips("The Bishop gives you this Temple as part of your stewardship!"));
                            _cc.setData(player.playerId);
                            player.haveCardsList.Add(_cc);
                        }
                        else if (_cc.cellData.type == CellType.build && _cc.bean.forWho != player.playerId)
                        {
                            int value1 = _cc.cellData.roadToll[_cc.bean.buildLv];
                            player.money -= value1 * 2;
                            GameControl.instance.playerList[_cc.bean.forWho].money += value1 * 2;
                            GameControl.instance.showGetMoney(-value1 * 2);
                            StartCoroutine(GameControl.instance.showPayPlayer(_cc.bean.forWho, value1 * 2, _cc.cellData.buildID, true));
                        }
                        else if (_cc.cellData.type == CellType.build && _cc.bean.forWho == player.playerId)
                        {
                            StartCoroutine(GameControl.instance.showTips("You own this Temple!"));
                        }
                        GameControl.isMoveDone = true;
                        break;
                }
                break;
            case CellType.bishopsStoreHouse:
                // Same draw rule for the blue set: index 1, the blue prison card, is redrawn while
                // isSendBlueOutPrsionCard is true.
                _rand = Random.Range(0, GameControl.instance.spx_random_blue.Length);
                while (_rand == 1 && GameControl.isSendBlueOutPrsionCard)
                {
                    _rand = Random.Range(0, GameControl.instance.spx_random_blue.Length);
                }
                StartCoroutine(GameControl.instance.showSuiji(1, _rand));
                while (!GameControl.isRollDone)
                {
                    yield return null;
                }
                switch (_rand)
                {
                    case 0:
                        // Here repairs cost 40 per chapel and 100 per center, paid into the bank
                        // pool.
                        _addMoney = player.getChapelNum() * 40;
                        _addMoney += player.getCenterNum() * 100;
                        player.money -= _addMoney;
                        GameControl.instance.showBuildingRepairs(_addMoney, player.getChapelNum(), player.getCenterNum(), 1);
                        GameControl.bankHaveMoney += _addMoney;
                        GameControl.instance.showGetMoney(-_addMoney);
                        break;
                    case 1:
                        GameControl.isSendBlueOutPrsionCard = true;
                        player.haveBlueOutPrsionCard = true;
                        break;
                    case 2:
                        GameControl.isMoveDone = false;
                        value = Mathf.Abs(40 - cellData.cellIndex);
                        while (value > 0)
                        {
                            yield return new WaitForSeconds(0.35f);
                            player.addPosition(1);
                            value--;
                        }
                        GameControl.isMoveDone = true;
                        player.money += 400;
                        GameControl.instance.showGetMoney(400);
                        break;
                    case 3:
                        GameControl.isMoveDone = false;
                        // A five-second tween carries the player to cell 10. Its OnComplete
                        // callback sets isMoveDone and the logical position, and the loop below
                        // keeps the camera on the player each frame until then. The jail counter
                        // is set only after arrival.
                        player.transform.DOMove(GameControl.instance.cellControlList[10].transform.position, 5.0f).OnComplete(() => {
                            GameControl.isMoveDone = true;
                            player.setPosition(10);
                        });
                        while (!GameControl.isMoveDone)
                        {
                            player.setCameraPosition();
                            yield return 0;
                        }
                        player.outPrsionNum =GameControl.outPrsionNum;
                        break;
                    case 4:
                        GameControl.bankHaveMoney += 100;
                        player.money -= 100;
                        GameControl.instance.showGetMoney(-100);
                        break;
                    case 5:
                        GameControl.bankHaveMoney += 25;
                        player.money -= 25;
                        GameControl.instance.showGetMoney(-25);
                        break;
                    case 6:
                        player.money += 20;
                        GameControl.instance.showGetMoney(20);
                        break;
                    case 7:
                        GameControl.bankHaveMoney += 50;
                        player.money -= 50;
                        GameControl.instance.showGetMoney(-50);
                        break;
                    case 8:
                        player.money += 100;
                        GameControl.instance.showGetMoney(100);
                        break;
                    case 9:
                        GameControl.bankHaveMoney += 100;
                        player.money -= 100;
                        GameControl.instance.showGetMoney(-100);
                        break;
                    case 10:
                        _addMoney = 0;
                        // Every player other than the current one pays 50. Eliminated players are skipped.
                        for (int i = 0; i < GameControl.instance.playerList.Count; i++)
                        {
                            if (i != GameControl.playerIndex && !GameControl.instance.playerList[i].isOut)
                            {
                                GameControl.instance.playerList[i].money -= 50;
                                _addMoney += 50;
                            }
                        }
                        // The current player collects the total, 50 for each player who paid.
                        player.money += _addMoney;
                        GameControl.instance.showGetMoney(_addMoney);
                        break;
                    case 11:
                        GameControl.bankHaveMoney += 45;
                        player.money -= 45;
                        GameControl.instance.showGetMoney(-45);
                        break;
                    case 12:
                        player.money += 100;
                        GameControl.instance.showGetMoney(100);
                        break;
                    case 13:
                        player.money += 100;
                        GameControl.instance.showGetMoney(100);
                        break;
                    case 14:
                        player.money += 10;
                        GameControl.instance.showGetMoney(10);
                        break;
                }
                break;
            case CellType.gotoPrison:
                GameControl.isMoveDone = false;
                // Same five-second trip to cell 10 as the blue prison card, with the jail counter
                // set once the tween has finished.
                player.transform.DOMove(GameControl.instance.cellControlList[10].transform.position, 5.0f).OnComplete(() => {
                    GameControl.isMoveDone = true;
                    player.setPosition(10);
                });
                while (!GameControl.isMoveDone)
                {
                    player.setCameraPosition();
                    yield return 0;
                }
                player.outPrsionNum = GameControl.outPrsionNum;
                break;
            case CellType.getBankPrice:
                // An empty pool ends the case without a tip. Otherwise the lander takes the whole
                // pool and it drops to zero.
                if (GameControl.bankHaveMoney == 0)
                {
                    break;
                }
                player.money += GameControl.bankHaveMoney;
                GameControl.instance.showGetMoney(GameControl.bankHaveMoney);
                StartCoroutine(GameControl.instance.showTips("You receive " + GameControl.bankHaveMoney + " Free Blessings!"));
                GameControl.bankHaveMoney = 0;
                break;
            case CellType.gray:
                if (bean.forWho == -1)//无主
                {
                    StartCoroutine(GameControl.instance.showTips("The Bishop gives you this Temple as part of your stewardship!"));
                    setData(player.playerId);
                    player.haveCardsList.Add(this);
                }
                else
                {
                    #region 
                    _addMoney = 0;
                    List<int> playerIDList = new List<int>();
                    List<int> playerIDMoneyList = new List<int>();
                    PlayerControl playerTemp;
                    playerTemp = GameControl.instance.playerList[bean.forWho];
                    int _tempMoney = 0;
                    // The owner collects only from another player. The amount follows how many
                    // gray cells the owner holds: 1, 2, 3 or 4 give 25, 50, 100 or 200, and any
                    // other count gives nothing.
                    if (player.playerId != playerTemp.playerId)
                    {
                        if (playerTemp.getGrayNum() == 1)
                        {
                            playerTemp.money += 25;
                            _addMoney += 25;
                            _tempMoney = 25;
                        }
                        else if (playerTemp.getGrayNum() == 2)
                        {
                            playerTemp.money += 50;
                            _addMoney += 50;
                            _tempMoney = 50;
                        }
                        else if (playerTemp.getGrayNum() == 3)
                        {
                            playerTemp.money += 100;
                            _addMoney += 100;
                            _tempMoney = 100;
                        }
                        else if (playerTemp.getGrayNum() == 4)
                        {
                            playerTemp.money += 200;
                            _addMoney += 200;
                            _tempMoney = 200;
                        }
                        if (_tempMoney > 0)
                        {
                            playerIDList.Add(playerTemp.playerId);
                            playerIDMoneyList.Add(_tempMoney);
                        }
                    }

                    // With nothing owed, as when owners land on their own cell, the switch is left
                    // without a charge or payment dialog.
                    if (_addMoney == 0)
                    {
                        break;
                    }
                    player.money -= _addMoney;
                    // Gray payments pass 1 and -1 here, where the yellow branch passes 0 and the
                    // dice total.
                    GameControl.instance.showPayOffice(1,cellData.buildID,playerIDList,playerIDMoneyList,-1);
                    GameControl.instance.showGetMoney(-_addMoney);
                    #endregion
                }
                break;
            case CellType.yellow:
                if (bean.forWho == -1)//无主
                {
                    StartCoroutine(GameControl.instance.showTips("The Bishop gives you this Temple as part of your stewardship!"));
                    setData(player.playerId);
                    player.haveCardsList.Add(this);
                }
                else
                {
                    #region 
                    _addMoney = 0;
                    List<int> playerIDList = new List<int>();
                    List<int> playerIDMoneyList = new List<int>();
                    PlayerControl playerTemp;
                    playerTemp = GameControl.instance.playerList[bean.forWho];
                    int _tempMoney = 0;
                    if (player.playerId != playerTemp.playerId)
                    {
                        // Rent scales with the dice total in GameControl.rollDiceNum: 5 times it
                        // for one yellow cell owned and 10 times for two. A roll of 8 therefore
                        // costs 40 or 80, and any other count charges nothing.
                        if (playerTemp.getYellowNum() == 1)
                        {
                            playerTemp.money += 5 * GameControl.rollDiceNum;
                            _addMoney += 5 * GameControl.rollDiceNum;
                            _tempMoney = 5 * GameControl.rollDiceNum;
                        }
                        else if (playerTemp.getYellowNum() == 2)
                        {
                            playerTemp.money += 10 * GameControl.rollDiceNum;
                            _addMoney += 10 * GameControl.rollDiceNum;
                            _tempMoney = 10 * GameControl.rollDiceNum;
                        }
                        if (_tempMoney > 0)
                        {
                            playerIDList.Add(playerTemp.playerId);
                            playerIDMoneyList.Add(_tempMoney);
                        }
                    }

                    if (_addMoney == 0)
                    {
                        break;
                    }
                    player.money -= _addMoney;
                    GameControl.instance.showPayOffice(0,cellData.buildID,playerIDList,playerIDMoneyList,GameControl.rollDiceNum);
                    GameControl.instance.showGetMoney(-_addMoney);
                    #endregion
                }
                break;
            case CellType.bank:
                // A tenth of the lander's money, by integer division, moves into the bank pool;
                // 455 pays 45.
                int _tempPrice = player.money / 10;
                GameControl.bankHaveMoney += _tempPrice;
                player.money -= _tempPrice;
                GameControl.instance.showGetMoney(-_tempPrice);
                StartCoroutine(GameControl.instance.showTips("Tithing Give 10%"));
                break;
        }

        // Runs after every landing, whichever branch ran, so the pool label and upgrade UI match
        // the new balances.
        GameControl.instance.t_value.text = GameControl.bankHaveMoney + string.Empty;
        GameControl.updateUpgradeBuildUI();
    }
}
