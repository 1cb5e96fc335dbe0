using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game: on the board object, whose children are the cells. Start lays out the board and the
/// players; OnClick_Roll plays the current player's turn.
/// </summary>
public class GameControl : MonoBehaviour
{
    public static GameControl instance;
    //没有棋子在走
    public static bool isMoveDone = true;
    //没有卡牌在显示
    public static bool isRollDone = true;
    public static int playerIndex;
    //奖池
    public static int bankHaveMoney;
    public static int rollDiceNum;
    //坐牢的回合
    public static int outPrsionNum = 3;
    public static bool isSendYellowOutPrsionCard;
    public static bool isSendBlueOutPrsionCard;

    public Sprite[] spx_colorList;
    //神通
    public Sprite[] spx_random_yellow;
    //主教仓库
    public Sprite[] spx_random_blue;
    public Text t_value;
    public Text t_tips;
    public Text t_getMoney;
    public SpriteRenderer spx_suiji;
    [HideInInspector]
    public List<CellControl> cellControlList = new List<CellControl>();
    [HideInInspector]
    public List<CellControl> cellBuildControlList = new List<CellControl>();
    [HideInInspector]
    public List<PlayerControl> playerList = new List<PlayerControl>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        isMoveDone = true;
        isRollDone = true;
        playerIndex = 0;
        bankHaveMoney = 0;
        rollDiceNum = 0;
        isSendYellowOutPrsionCard = false;
        isSendBlueOutPrsionCard = false;
        // One cell a line: type,buildID and, for build cells, the offerings by level.
        string[] lines = MyTools.splitTxt(MyTools.loadTxt("board"));
        for (int i = 0; i < lines.Length; i++)
        {
            string[] values = lines[i].Split(',');
            BuildData data = new BuildData();
            data.cellIndex = i;
            data.type = (CellType)System.Enum.Parse(typeof(CellType), values[0]);
            data.buildID = int.Parse(values[1]);
            for (int j = 2; j < values.Length; j++)
            {
                data.roadToll[j - 2] = int.Parse(values[j]);
            }
            // Inactive until cellData is set, as CellControl.Awake reads it.
            GameObject go = new GameObject("cell_" + i);
            go.SetActive(false);
            go.transform.parent = transform;
            go.transform.position = transform.position + getCellPosition(i);
            foreach (string childName in new string[] { "spx", "spx_color", "build_1", "build_2", "build_3", "build_big" })
            {
                GameObject child = new GameObject(childName);
                child.transform.parent = go.transform;
                if (childName.StartsWith("spx"))
                {
                    child.AddComponent<SpriteRenderer>();
                }
                child.SetActive(childName == "spx");
            }
            CellControl cell = go.AddComponent<CellControl>();
            cell.cellData = data;
            go.SetActive(true);
            cellControlList.Add(cell);
            if (data.type == CellType.build)
            {
                cellBuildControlList.Add(cell);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            PlayerControl player = new GameObject("player_" + (i + 1)).AddComponent<PlayerControl>();
            player.playerId = i;
            player.money = 1500;
            player.setPosition(0);
            playerList.Add(player);
        }
    }

    /// <summary>
    /// The cells stand round a square, 10 steps a side, from the start corner.
    /// </summary>
    Vector3 getCellPosition(int index)
    {
        int step = index % 10;
        switch (index / 10)
        {
            case 0: return new Vector3(5 - step, -5, 0);
            case 1: return new Vector3(-5, -5 + step, 0);
            case 2: return new Vector3(-5 + step, 5, 0);
            default: return new Vector3(5, 5 - step, 0);
        }
    }

    /// <summary>
    /// The roll button.
    /// </summary>
    public void OnClick_Roll()
    {
        if (!isMoveDone || !isRollDone)
        {
            return;
        }
        StartCoroutine(playTurn());
    }

    IEnumerator playTurn()
    {
        PlayerControl player = playerList[playerIndex];
        // A prisoner waits out one turn more.
        if (player.outPrsionNum > 0)
        {
            player.outPrsionNum--;
        }
        else
        {
            // isMoveDone stays false until the turn ends, so no other roll starts meanwhile.
            isMoveDone = false;
            rollDiceNum = Random.Range(1, 7) + Random.Range(1, 7);
            for (int i = 0; i < rollDiceNum; i++)
            {
                yield return new WaitForSeconds(0.35f);
                player.addPosition(1);
            }
            yield return StartCoroutine(cellControlList[player.positionIndex].logic(player));
            isMoveDone = true;
        }
        playerIndex = (playerIndex + 1) % playerList.Count;
    }

    public IEnumerator showTips(string text)
    {
        t_tips.text = text;
        yield return new WaitForSeconds(2.0f);
        t_tips.text = string.Empty;
    }

    public void showGetMoney(int money)
    {
        t_getMoney.text = money.ToString("+0;-0;0");
    }

    public IEnumerator showPayPlayer(int forWho, int money, int buildID, bool isDouble)
    {
        return showTips("You give " + money + " Offerings to Player " + (forWho + 1) + " for Temple " + (buildID + 1) + (isDouble ? " (double)" : string.Empty) + "!");
    }

    /// <summary>
    /// type: 0 yellow, 1 gray; rollNum is -1 where the dice don't count.
    /// </summary>
    public void showPayOffice(int type, int buildID, List<int> playerIDList, List<int> moneyList, int rollNum)
    {
        string text = "You give Offerings for the " + (type == 0 ? "yellow" : "gray") + " office " + (buildID + 1) + ":";
        for (int i = 0; i < playerIDList.Count; i++)
        {
            text += " " + moneyList[i] + " to Player " + (playerIDList[i] + 1);
        }
        StartCoroutine(showTips(rollNum < 0 ? text : text + " (dice " + rollNum + ")"));
    }

    /// <summary>
    /// type: 0 providence card, 1 storehouse card.
    /// </summary>
    public void showBuildingRepairs(int money, int chapelNum, int centerNum, int type)
    {
        StartCoroutine(showTips((type == 0 ? "Providence" : "Storehouse") + ": repairs of " + chapelNum + " chapels and " + centerNum + " centers cost " + money + "!"));
    }

    /// <summary>
    /// Shows card index of the deck type (0 yellow, 1 blue) for 2 s; isRollDone is false meanwhile.
    /// </summary>
    public IEnumerator showSuiji(int type, int index)
    {
        isRollDone = false;
        spx_suiji.sprite = (type == 0 ? spx_random_yellow : spx_random_blue)[index];
        spx_suiji.gameObject.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        spx_suiji.gameObject.SetActive(false);
        isRollDone = true;
    }

    public static void updateUpgradeBuildUI()
    {
        for (int i = 0; i < instance.cellBuildControlList.Count; i++)
        {
            instance.cellBuildControlList[i].refresh();
        }
    }
}
