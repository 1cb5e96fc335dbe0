/*
 * Builds by hand the objects the game needs, then turns text commands into the calls the engine or
 * the phone would make. Build and Run each end by stepping frames until nothing is pending, so
 * Print always shows a settled state. Board, buy button and panel are kept as fields because Run
 * sends its commands to them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scene the game's objects live in, and the commands delivered to it as the
/// engine or the phone would.
/// </summary>
public class Scene
{
    public GameObject board;
    public BuyBtn buyBtn;
    public GameObject panel;

    /// <summary>
    /// Builds the scene and runs frames until the game has started.
    /// </summary>
    public static Scene Build()
    {
        Scene scene = new Scene();
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);

        GameObject gameData = new GameObject("GameData");
        // Inactive first, so GameData's Awake runs at SetActive(true), after spx_cards is set, and
        // fills the temple list with 22 entries.
        gameData.SetActive(false);
        gameData.AddComponent<GameData>().spx_cards = sprites("temple", 22);
        gameData.SetActive(true);

        scene.board = new GameObject("board");
        // Awake runs at once on the active board, but Start waits for the first frame step, so the
        // fields set below are in place before Start lays out the cells and players.
        GameControl game = scene.board.AddComponent<GameControl>();
        game.spx_colorList = sprites("color", 4);
        game.spx_random_yellow = sprites("providence", 8);
        game.spx_random_blue = sprites("storehouse", 15);
        game.t_value = new GameObject("pot").AddComponent<Text>();
        game.t_tips = new GameObject("tips").AddComponent<Text>();
        game.t_getMoney = new GameObject("money").AddComponent<Text>();
        game.spx_suiji = new GameObject("card").AddComponent<SpriteRenderer>();
        // Hidden until showSuiji shows a drawn card.
        game.spx_suiji.gameObject.SetActive(false);
        scene.board.AddComponent<DragMapControl>().mCamera = camera;

        LobbyControl lobbyControl = new GameObject("lobby").AddComponent<LobbyControl>();
        lobbyControl.go_unlockCustom = new GameObject("unlockCustom");
        lobbyControl.go_ads = new GameObject[] { new GameObject("ads") };

        new GameObject("sdk").AddComponent<SdkContorl>();
        scene.buyBtn = new GameObject("buyBtn").AddComponent<BuyBtn>();
        scene.buyBtn.IapID = SdkContorl.iap_[0];
        scene.buyBtn.ObjName = "sdk";
        scene.buyBtn.FunName = "successCallBack";
        scene.buyBtn.ValName = "0";
        scene.panel = new GameObject("panel");
        scene.panel.AddComponent<AnimationEventControl>();

        // The first frame step runs the queued Start methods; stepping goes on until their
        // coroutines and tweens, if any, are done.
        Frames.RunUntilIdle();
        return scene;
    }

    static Sprite[] sprites(string name, int count)
    {
        Sprite[] result = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            result[i] = new Sprite(name + "_" + i);
        }
        return result;
    }

    /// <summary>
    /// One command: roll, drag DX DY, pay N, buy, close. False for anything else.
    /// </summary>
    public bool Run(string command)
    {
        // Extra spaces are dropped; an empty line has no words and falls to the default case,
        // answering false.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? string.Empty : words[0])
        {
            case "roll":
                GameControl.instance.OnClick_Roll();
                break;
            case "drag":
                // With the camera at (0,0,-10) and the board at the origin, the press lands at
                // screen point (640,360,10); "drag 100 0" then moves the pointer 100 pixels, one
                // world unit, to the right.
                Input.mousePosition = Camera.main.WorldToScreenPoint(board.transform.position);
                // Each component on the board that has the method gets the message.
                board.SendMessage("OnMouseDown");
                Input.mousePosition = Input.mousePosition + new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                board.SendMessage("OnMouseDrag");
                break;
            case "pay":
                SdkContorl.onbilling(int.Parse(words[1]));
                break;
            case "buy":
                buyBtn.OnClick();
                break;
            case "close":
                panel.SendMessage("close");
                break;
            default:
                return false;
        }
        // A roll's whole turn runs here: 7 steps at 0.35 s each are 2.45 s, 49 frames of 0.05 s,
        // before the landing cell's logic.
        Frames.RunUntilIdle();
        return true;
    }

    public void Print()
    {
        foreach (PlayerControl player in GameControl.instance.playerList)
        {
            Console.WriteLine("player " + (player.playerId + 1) + ": money " + player.money + ", cell " + player.positionIndex + ", prison " + player.outPrsionNum + ", at " + player.transform.position.x + "," + player.transform.position.y);
        }
        // playerIndex counts from 0, so it is shown plus one.
        Console.WriteLine("pot: " + GameControl.bankHaveMoney + ", next: player " + (GameControl.playerIndex + 1) + ", board at " + board.transform.position.x + "," + board.transform.position.y + ", panel " + (panel.activeSelf ? "shown" : "hidden"));
    }
}
