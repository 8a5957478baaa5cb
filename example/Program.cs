using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part for one match. Loads scene 0 (the SDK's start and
/// MoveToGame), plays scene 1 to a won point, continues to the tournament (scene 3) and follows it
/// back to scene 0.
/// </summary>
public static class Program
{
    public static int Main()
    {
        UnityEngine.Random.InitState(1);
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("== Scene " + scene.buildIndex + " loaded");
        Scenes.Register();

        SceneManager.LoadScene(0);
        EngineHost.Frames(3);
        if (SceneManager.GetActiveScene().buildIndex != 1)
        {
            return 1;
        }
        EngineHost.Frames(30);
        Console.WriteLine("Enemy: " + Scenes.Names.enemyName);

        // First tap starts the match and jumps.
        Input.PressMouseButton(0);
        EngineHost.Frame();
        Console.WriteLine("Match started: " + Scenes.Game.matchStarted + ", jumps: " + Scenes.Game.totalJumps);

        // The enemy touches the ball, then the ball comes down on the enemy's side.
        Collider ball = Scenes.Ball.GetComponent<Collider>();
        Scenes.Enemy.SendMessage("OnTriggerEnter", ball);
        Scenes.Enemy.SendMessage("OnTriggerExit", ball);
        Scenes.EnemySide.SendMessage("OnTriggerEnter", ball);
        Console.WriteLine("Wins: " + Scenes.Game.totalWins + ", tournament position: " + PlayerPrefs.GetInt("playerTournamentPosition")
            + ", trophy shown: " + Scenes.Game.winPlayerTrophy.activeSelf);

        // Continue, once the button accepts clicks.
        EngineHost.RunSeconds(2f);
        Scenes.Continue.Reload();
        EngineHost.RunSeconds(1f);
        if (SceneManager.GetActiveScene().buildIndex != 3)
        {
            return 1;
        }
        Console.WriteLine("Tournament position: " + Scenes.Tournament.tournamentPosition);

        // The tournament moves up the stairs and goes back to the start.
        for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().buildIndex != 0; frame++)
        {
            EngineHost.Frame();
        }
        return SceneManager.GetActiveScene().buildIndex == 0 ? 0 : 1;
    }
}
