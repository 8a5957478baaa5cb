/*
 * Tests for the tournament scene and the scenes around it. Loads records the build index of each
 * scene loaded after it is called, so timing checks see only later loads. Wire builds a component
 * on an inactive object, sets the fields a test needs, fills the rest through BlankScene, then
 * activates it so it wakes with them set. Field reads NewTournamentSystem's public fields by name
 * so tests can pick numbered parents, and State reads an Animator's current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TournamentTests : World
{
    static List<int> Loads()
    {
        var loaded = new List<int>();
        // Handlers run as the engine raises sceneLoaded, so the list fills in load order.
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.buildIndex);
        return loaded;
    }

    /// <summary>
    /// Starting inactive keeps components from waking before their fields are set; tests also use
    /// it for objects they expect the code to turn on.
    /// </summary>
    static GameObject Off(string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.SetActive(false);
        return go;
    }

    /// <summary>A component wired as the editor would: fields set, the rest blank, then woken.</summary>
    static T Wire<T>(Action<T> set) where T : Component, new()
    {
        var go = Off(typeof(T).Name);
        T component = go.AddComponent<T>();
        set(component);
        // Activation comes last so the wake-up code sees the fields set above.
        BlankScene.Fill(component).gameObject.SetActive(true);
        return component;
    }

    static GameObject Field(string name)
    {
        // Found by reflection with the field's exact name; the cast needs a GameObject field.
        return (GameObject)typeof(NewTournamentSystem).GetField(name).GetValue(Scenes.Tournament);
    }

    static string State(GameObject go)
    {
        return go.GetComponent<Animator>().state;
    }

    [Theory]
    [InlineData(3, 99, 1, 0)]
    [InlineData(5, 96, 1, 95)]
    [InlineData(4, 7, 2, 5)]
    [InlineData(3, 8, 3, 5)]
    [InlineData(2, 9, 4, 5)]
    [InlineData(1, 10, 5, 5)]
    public void TournamentShowsThePlayerAtItsPositionThenGoesBackToSceneZero(int position, int wins, int parent, int first)
    {
        PlayerPrefs.SetInt("playerTournamentPosition", position);
        PlayerPrefs.SetInt("totalWins", wins);
        PlayerPrefs.SetInt("totalTournamentsWon", 3);
        PlayerPrefs.SetInt("currentCharaterSkin", 2);
        var loaded = Loads();
        Load(3);
        EngineHost.Frame();
        var t = Scenes.Tournament;
        // At 99 wins or more, the effective position is 6 whatever was saved. Example: row 3, 99
        // gives p 6, and the prefs reset below.
        int p = wins >= 99 ? 6 : position;
        if (p == 6)
        {
            Assert.Equal(new[] { 6, 0, 5, 0 }, new[] { "playerTournamentPosition", "totalWins", "totalEnemiesToDefeat", "totalTournamentsWon" }.Select(k => PlayerPrefs.GetInt(k)));
        }
        Assert.Same(Field("playerParent" + parent), t.thePlayerParent);
        Assert.Equal("Kleopatra(Clone)", t.thePlayerParent.transform.GetChild(0).gameObject.name);
        Assert.Same(t.thePlayerParent.transform, t.currentCamera.Follow);
        Assert.Equal(p == 6, t.currentCamera.enabled);
        Assert.Equal("Enemy" + first + "(Clone)", Field("enemyParent1").transform.GetChild(0).gameObject.name);
        // Enemy names run from enemyName5 down to enemyName1 as "Opponent first+1" to "first+5":
        // with first 5, Opponent 6 to Opponent 10.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }.Select(i => "Opponent " + (first + i)), new[] { t.enemyName5, t.enemyName4, t.enemyName3, t.enemyName2, t.enemyName1 }.Select(n => n.text));
        for (int i = 1; i <= 4; i++)
        {
            // Enemy parents 1 through 6 - p show as beaten: p 4 marks parents 1 and 2 "Loose" and
            // leaves 3 and 4 without a state.
            Assert.Equal(i <= 6 - p ? "Loose" : null, State(Field("enemyParent" + i).transform.GetChild(0).gameObject));
        }
        // prepareForWin is set only when the player stands at position 2.
        Assert.Equal(p == 2 ? 1 : 0, PlayerPrefs.GetInt("prepareForWin"));

        // By 1.6 seconds the player idles; unless p is 6, its parent climbs and the enemy at
        // parent 6 - p falls.
        EngineHost.RunSeconds(1.6f);
        Assert.Equal("IdleIt", State(t.thePlayerParent.transform.GetChild(0).gameObject));
        Assert.Equal(p == 6 ? null : "playerUpStairs", State(t.thePlayerParent));
        if (p != 6)
        {
            Assert.Equal("enemyFallDown", State(Field("enemyParent" + (6 - p))));
        }
        EngineHost.RunSeconds(2.5f);
        // At 4.1 seconds only the tournament's own load, scene 3, has happened; scene 0 follows
        // within 0.6 seconds.
        Assert.Equal(new[] { 3 }, loaded);
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(0, loaded[1]);
    }

    [Fact]
    public void TournamentScriptSwingsTheHingesThenFadesBackToSceneZero()
    {
        Load(1);
        EngineHost.Frame();
        var loaded = Loads();
        // Each hinge carries a tag named as itself, so the script finds it by tag.
        var hinges = new[] { "MotorHindgeCurrent", "MotorHindge", "MotorHindgeUpcoming" }.Select(tag => new GameObject(tag, typeof(HingeJoint)) { tag = tag }.GetComponent<HingeJoint>()).ToArray();
        var background = UnityEngine.Object.FindObjectOfType<LerpColor>();
        var script = Wire<TournamentScript>(s =>
        {
            s.changeBackground = background.gameObject;
            s.NextCam = Off("NextCam");
            s.NextLevelName = Off("NextLevelName");
            s.NextEmoji = Off("NextEmoji");
            s.FadeOut = Off("FadeOut");
            s.InstantLoadScene = Scenes.Continue;
        });
        // Taken before the run: three vibrations are expected by the end.
        int vibrations = Handheld.vibrations;
        EngineHost.Frame();
        Assert.True(background.lerpNow);
        // Timeline: motors on with NextCam by 2.1 s, off with the name and emoji by 2.4 s, fade at
        // 5.4 s without a load yet, scene 0 by 5.8 s.
        EngineHost.RunSeconds(2.1f);
        Assert.True(hinges.All(h => h.useMotor) && script.NextCam.activeSelf && !script.NextLevelName.activeSelf);
        EngineHost.RunSeconds(0.3f);
        Assert.True(hinges.All(h => !h.useMotor) && script.NextLevelName.activeSelf && script.NextEmoji.activeSelf);
        EngineHost.RunSeconds(3f);
        Assert.True(script.FadeOut.activeSelf);
        Assert.Empty(loaded);
        EngineHost.RunSeconds(0.4f);
        Assert.Equal(0, loaded[0]);
        Assert.Equal(vibrations + 3, Handheld.vibrations);
    }

    [Fact]
    public void ProgressBarAndTrophyScenes()
    {
        PlayerPrefs.SetInt("totalTournamentsWon", 4);
        PlayerPrefs.SetInt("totalEnemiesToDefeat", 2);
        var progress = Wire<GetTournamentProgress>(p => p.countries = new[] { new Sprite(), new Sprite() });
        var scene = Wire<TournamentScene>(s =>
        {
            s.PlayerAnim = new GameObject("PlayerAnim", typeof(Animator));
            s.EnemyAnim = new GameObject("EnemyAnim", typeof(Animator));
            s.lightStreaks = Off("lightStreaks");
            s.trophy = Off("trophy");
        });
        var trophy = Wire<TrophyScene>(s => s.PlayerAnim = new GameObject("PlayerAnim", typeof(Animator)));
        EngineHost.Frame();
        // With 4 tournaments won and 2 enemies left, the bar fills to 0.6 and the level reads "4".
        Assert.Equal(0.6f, progress.progressBar.fillAmount, 4);
        Assert.Equal("4", progress.level.text);
        Assert.Contains(progress.countryFlag.sprite, progress.countries);
        // After a tournament, FillMe empties the bar and clears the flag.
        PlayerPrefs.SetInt("aftetTournament", 1);
        progress.FillMe();
        Assert.Equal(0f, progress.progressBar.fillAmount);
        Assert.Equal(0, PlayerPrefs.GetInt("aftetTournament"));

        Assert.True(scene.lightStreaks.activeSelf && scene.trophy.activeSelf);
        Assert.Equal(new[] { "TournamentWin", "Loose" }, new[] { State(scene.PlayerAnim), State(scene.EnemyAnim) });
        // AnimateNext returns both animators to Idle.
        scene.AnimateNext();
        Assert.Equal(new[] { "Idle", "Idle" }, new[] { State(scene.PlayerAnim), State(scene.EnemyAnim) });
        Assert.Equal("TournamentWin", State(trophy.PlayerAnim));
    }

    [Fact]
    public void RandomCharacterIsRevealedAfterTheCameraRun()
    {
        var camera = new GameObject("MainCam", typeof(Camera));
        // One color is given so LerpColor has something to cycle once it is turned back on.
        camera.AddComponent<LerpColor>().theColors = new[] { new Color(1, 1, 1) };
        var reveal = Wire<RandomCharManager>(r =>
        {
            r.MainCamColor = camera;
            r.CharAnim = new GameObject("CharAnim", typeof(Animator));
            r.Confetties = Off("Confetties");
            r.ContinueButton = Off("ContinueButton");
        });
        EngineHost.Frame();
        Assert.False(camera.GetComponent<LerpColor>().enabled);
        // Timeline: start camera by 0.3 s, reveal animation by 3.0 s, then confetti, character and
        // continue button by 3.4 s.
        EngineHost.RunSeconds(0.3f);
        Assert.False(reveal.RootCam.activeSelf || reveal.CharParent.activeSelf);
        Assert.True(reveal.StartCam.activeSelf);
        EngineHost.RunSeconds(2.7f);
        Assert.False(reveal.StartCam.activeSelf || reveal.MiddleCam.activeSelf || reveal.ContinueButton.activeSelf);
        Assert.Equal("randomChar", State(reveal.CharAnim));
        EngineHost.RunSeconds(0.4f);
        Assert.True(camera.GetComponent<LerpColor>().enabled);
        Assert.True(reveal.Confetties.activeSelf && reveal.CharParent.activeSelf && reveal.ContinueButton.activeSelf);
        Assert.False(reveal.CharPlaceholder.activeSelf || reveal.Canvases.activeSelf);
    }

    [Fact]
    public void SceneFlowFromStartToMatchToTournament()
    {
        PlayerPrefs.SetInt("playerTournamentPosition", 6);
        var loaded = Loads();
        StartGame();
        // InstantReload goes back to scene 0, which builds scene 1 again: 0, 1, 0, 1.
        Scenes.Continue.InstantReload();
        EngineHost.Frames(2);
        Assert.Equal(new[] { 0, 1, 0, 1 }, loaded);

        // Continue answers only after 1.5 s in the scene, then loads the tournament 0.5 s later.
        EngineHost.RunSeconds(1.4f);
        // At 1.4 seconds into the scene, the Reload is ignored, so nothing loads.
        Scenes.Continue.Reload();
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(4, loaded.Count);
        // At 2.0 seconds the Reload is accepted, and scene 3 loads between 0.4 and 0.6 seconds
        // later.
        Scenes.Continue.Reload();
        EngineHost.RunSeconds(0.4f);
        Assert.Equal(4, loaded.Count);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal(3, loaded.Last());
    }

    [Theory]
    [InlineData("", 2)]
    [InlineData("newTournament", 3)]
    public void DoubleRewardScreenShowsTheDollarsThenLoadsTheNextScene(string cohort, int next)
    {
        PlayerPrefs.SetString("DalmevanSauce_PlayerCohort", cohort);
        PlayerPrefs.SetInt("dollarsInThisGame", 7);
        PlayerPrefs.SetInt("playerTournamentPosition", 6);
        var loaded = Loads();
        var screen = Wire<LoadNewSceneAfterDoubleReward>(s => s.sceneID = 2);
        EngineHost.Frame();
        Assert.Equal("$ 7", screen.dollarAmount.text);
        EngineHost.RunSeconds(1.4f);
        Assert.Empty(loaded);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal(next, loaded.Single());
    }

    [Fact]
    public void ShopNextSceneReloadsTheMatchAndOneRoundManagerIsKept()
    {
        Load(1);
        var loaded = Loads();
        // Created before the frame, so it wakes first and becomes the kept instance.
        var first = new GameObject("RoundManager").AddComponent<RoundManager>();
        EngineHost.Frame();
        // LoadNextScene reloads scene 1, the only load recorded.
        Scenes.Shop.LoadNextScene();
        EngineHost.Frame();
        Assert.Equal(1, loaded.Single());
        // A second RoundManager is destroyed when it wakes, and the first stays in the static
        // field.
        var second = new GameObject("RoundManager").AddComponent<RoundManager>();
        EngineHost.Frame();
        Assert.True(first != null && second == null);
        Assert.Same(first, RoundManager._roundManager);
    }
}
