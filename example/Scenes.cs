// The scenes, built in code as Unity's scene files would hold them: 0 the main menu, 1 the game.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Registering both builders before the first Step matters: the load asked for here runs at the
    /// end of that Step, which calls scenes[0]. Menu objects exist when Start returns, but their
    /// Start methods only run on the next Step.
    /// </summary>
    public static void Start()
    {
        Engine.scenes[0] = MainMenu;
        Engine.scenes[1] = Game;
        SceneManager.LoadSceneAsync(0);
        Engine.Step();
    }

    static void MainMenu()
    {
        // Menu buttons call methods of this SceneControl, so what Play and Quit do is in
        // SceneControl.
        SceneControl control = Add<SceneControl>("SceneControl");
        AddButton("Play", control.PlayGame);
        AddButton("Quit", control.Quit);
    }

    static void Game()
    {
        TurnManager tm = Add<TurnManager>("TurnManager");
        // Both win texts share the name "Game over" and start hidden. FindObjectsOfType skips
        // inactive objects, so at most the activated one is found by that name.
        tm.player1Wins = AddText("Game over", "Player 1 wins", false);
        tm.player2Wins = AddText("Game over", "Player 2 wins", false);
        // The pause menu's Menu and Quit buttons also call this same SceneControl.
        tm.sceneManager = Add<SceneControl>("SceneControl");

        var lanes = new GameObject[3];
        for (int i = 0; i < lanes.Length; i++)
        {
            // Lanes sit at x 0 and y 1, 0, -1, top to bottom, tagged "Lane".
            Lane lane = Add<Lane>("Lane", 0, 1 - i, "Lane");
            lane.tm = tm;
            // An 8 by 0.8 box spans x -4 to 4. A 0.5 piece box overlaps a lane only when |dy| <
            // (0.8 + 0.5) / 2 = 0.65, so a piece at y 1 touches the top lane and not the middle
            // one, one unit away.
            lane.gameObject.AddComponent<Collider2D>().size = new Vector2(8, 0.8f);
            lanes[i] = lane.gameObject;
        }
        GameObject midLine = Add<MidLine>("|", 0, 0, "MidLine").gameObject;
        // The box is 3 tall, y -1.5 to 1.5, so it crosses all three lanes. A piece touches it when
        // |dx| < (0.2 + 0.5) / 2 = 0.35.
        midLine.AddComponent<Collider2D>().size = new Vector2(0.2f, 3);
        // The sprite only makes Screen draw the line as its name's first letter, "|".
        midLine.AddComponent<SpriteRenderer>();

        // Both players start level with the top lane, at either end of the lanes' x range.
        Player player1 = Add<Player>(">", -4, 1);
        player1.playerID = 1;
        player1.lanes = lanes;
        // Engine.Screen draws a sprite by its name's first letter. Clones are named "x(Clone)" and
        // "o(Clone)", so the two players' pieces show as x and o.
        player1.piecePrefab = PiecePrefab("x");
        Player2 player2 = Add<Player2>("<", 4, 1);
        player2.playerID = 2;
        player2.lanes = lanes;
        player2.piecePrefab = PiecePrefab("o");
        foreach (MonoBehaviour player in new MonoBehaviour[] { player1, player2 })
        {
            player.gameObject.AddComponent<SpriteRenderer>();
            // moves is a private [SerializeField]: set as a scene loader would. Three each, as TurnManager waits for six pieces.
            player.GetType().GetField("moves", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(player, 3);
        }

        ReadyButton ready = Add<ReadyButton>("ReadyButton");
        ready.player1Obj = player1;
        ready.player2Obj = player2;
        ready.p1ReadyTxt = AddText("Player 1", "ready", false);
        ready.p2ReadyTxt = AddText("Player 2", "ready", false);

        for (int player = 1; player <= 2; player++)
        {
            // Score texts are created active with "0", one per player. Player 1's is made first,
            // so it comes first in FindObjectsOfType.
            ScoreText score = AddText("Player " + player + " score", "0", true).AddComponent<ScoreText>();
            score.playerScore = player;
            score.tm = tm;
        }

        PauseM pause = Add<PauseM>("PauseM");
        // The panel is a bare GameObject made inactive. Parenting the three buttons to its
        // transform keeps them inactive in the hierarchy, hidden from Screen and from
        // Program.Play's button lookup, until the panel is activated.
        pause.pauseM = new GameObject("Pause panel");
        pause.pauseM.SetActive(false);
        AddButton("Resume", pause.Resume).transform.parent = pause.pauseM.transform;
        AddButton("Menu", tm.sceneManager.GoToMainMenu).transform.parent = pause.pauseM.transform;
        AddButton("Quit", tm.sceneManager.Quit).transform.parent = pause.pauseM.transform;
    }

    /// <summary>
    /// Every object made here is in the scene, with a Transform at (x, y, 0) and the one added
    /// component returned. The tag defaults to "Untagged", the same as GameObject's own default.
    /// </summary>
    static T Add<T>(string name, float x = 0, float y = 0, string tag = "Untagged") where T : Component, new()
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y, 0);
        return obj.AddComponent<T>();
    }

    static GameObject AddText(string name, string text, bool active)
    {
        GameObject obj = Add<Text>(name).gameObject;
        obj.GetComponent<Text>().text = text;
        // Deactivation comes after the text is set, so the text is ready when the object is later
        // shown.
        obj.SetActive(active);
        return obj;
    }

    static Button AddButton(string label, Action click)
    {
        Button button = Add<Button>(label);
        button.onClick = click;
        return button;
    }

    static GameObject PiecePrefab(string name)
    {
        // Engine.Prefab keeps the object out of the scene list, so the prefab itself never runs,
        // collides or draws. Only Instantiate copies of it, which carry the tag, Piece, sprite and
        // 0.5 box, take part.
        GameObject piece = Engine.Prefab(name);
        piece.tag = "Piece";
        piece.AddComponent<Piece>();
        piece.AddComponent<SpriteRenderer>();
        piece.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        return piece;
    }
}
