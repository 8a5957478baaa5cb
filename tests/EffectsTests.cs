/*
 * These tests check the game's visual effects: camera and name triggers, background colour
 * lerping, emoticons, enemy names, courts, motion effects, bandages and trophies. Each test drives
 * components through the helpers of its World base, whose constructor resets the engine, clears
 * static state and PlayerPrefs, and seeds Random with 7, so random picks repeat from run to run.
 * Objects are built either by starting the game or one by one through Rig. Time moves only when a
 * test calls EngineHost.Frame or RunSeconds, or Tap or Press, which each run one frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : World
{
    [Fact]
    public void CamerasFollowTheBallsSide_NamesShowNearThePlayer_PointerFollows()
    {
        var cameras = Rig.Make<CameraTrigger>();
        var names = Rig.Make<CanvasNames>(c => c.canvasCurrent = Rig.Hidden("Names"));
        var ball = Rig.Tagged("Ball");
        var player = Rig.Tagged("Player");
        player.transform.position = new Vector3(3, 7, 4);
        var pointer = Rig.Make<pointerFollow>(p => p.player = player);
        pointer.transform.position = new Vector3(0, 2, 0);
        // The ball entering selects the player-side camera. After it leaves, the player entering
        // selects the enemy-side camera.
        Touch(cameras, "OnTriggerEnter", ball);
        Assert.True(cameras.CameraPlayerSide.activeSelf);
        Assert.False(cameras.CameraEnemySide.activeSelf);
        Touch(cameras, "OnTriggerExit", ball);
        Touch(cameras, "OnTriggerEnter", player);
        Assert.False(cameras.CameraPlayerSide.activeSelf);
        Assert.True(cameras.CameraEnemySide.activeSelf);

        // The names canvas hides while only the ball is inside. It shows once the player is in and
        // the ball has left.
        Touch(names, "OnTriggerEnter", ball);
        Assert.False(names.canvasCurrent.activeSelf);
        Touch(names, "OnTriggerEnter", player);
        Touch(names, "OnTriggerExit", ball);
        Assert.True(names.canvasCurrent.activeSelf);
        Touch(names, "OnTriggerExit", player);
        Assert.False(names.canvasCurrent.activeSelf);
        // A stay message alone is enough to show the canvas again after the player's exit hid it.
        Touch(names, "OnTriggerStay", player);
        Assert.True(names.canvasCurrent.activeSelf);

        // After one frame the pointer takes the player's x and z but keeps its own y: player
        // (3,7,4) and pointer (0,2,0) give (3,2,4).
        EngineHost.Frame();
        Assert.Equal(new Vector3(3, 2, 4), pointer.transform.position);
    }

    /// <summary>
    /// Runs 0.6 seconds so the lerp can finish, then compares the text forms of the colours rather
    /// than their floats.
    /// </summary>
    static void Shows(Color color)
    {
        var camera = UnityEngine.Object.FindObjectOfType<LerpColor>();
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(CameraClearFlags.SolidColor, camera.cam.clearFlags);
        Assert.Equal(color.ToString(), camera.cam.backgroundColor.ToString());
        Assert.Equal(color.ToString(), RenderSettings.fogColor.ToString());
    }

    [Fact]
    public void BackgroundLerpsToARandomColour_HLerpsToANewOne()
    {
        StartGame();
        var camera = UnityEngine.Object.FindObjectOfType<LerpColor>();
        Shows(camera.theColors[camera.color2]);
        // Pressing H starts a new lerp, and the background must settle on the colour now held in
        // color2.
        Press(KeyCode.H);
        Assert.True(camera.lerpNow);
        Shows(camera.theColors[camera.color2]);
    }

    [Fact]
    public void ColorChangeCohortShowsTheSavedColour_DebugHexColourWinsUnlessIgnored()
    {
        // Index 2 is saved before the game starts, so the colorChange cohort reads it when scene 1
        // is built.
        PlayerPrefs.SetInt("currentGameBackgroundColor", 2);
        StartGame("colorChange");
        Color saved = UnityEngine.Object.FindObjectOfType<LerpColor>().theColors[2];
        Shows(saved);
        PlayerPrefs.SetInt("isDebug", 1);
        PlayerPrefs.SetString("setHexBackgroundColor", "#FF0000");
        // Reloading scene 1 rebuilds its objects, so they read the debug hex colour just set.
        Load(1);
        Shows(new Color(1, 0, 0));
        // With the ignore flag set, the saved colour wins again over the debug hex.
        PlayerPrefs.SetInt("iGnoreDebugColor", 1);
        Load(1);
        Shows(saved);
    }

    [Fact]
    public void EmoticonsShowForTheirSideUnlessTheDebugSwitchHidesThem()
    {
        PlayerPrefs.SetInt("isDebug", 1);
        StartGame();
        // Three sprites with distinct names per kind, so Contains can tell which set a pick came
        // from.
        Sprite[] Sprites(string kind) => Enumerable.Range(0, 3).Select(i => new Sprite { name = kind + i }).ToArray();
        Sprite[] angry = Sprites("angry"), smiley = Sprites("smiley");
        var emoji = Rig.Make<EmojiManager>(e =>
        {
            e.angryEmoticons = angry;
            e.smileyEmoticons = smiley;
            e.emoticonsType = new[] { "angry", "smiley" };
            e.playerEmoticon = Rig.Hidden("PlayerEmoticon", typeof(Animator));
            e.enemyEmoticon = Rig.Hidden("EnemyEmoticon", typeof(Animator));
        });
        // With showSmile at 1 the player emoticon stays hidden even after a player win.
        Scenes.Game.showSmile = 1;
        emoji.ShowEmoticons(true);
        emoji.ShowEmoticonsPlayerWin(true);
        Assert.False(emoji.playerEmoticon.activeSelf);
        Scenes.Game.showSmile = 0;
        emoji.ShowEmoticons(false);
        emoji.ShowEmoticonsPlayerWin(false);
        Assert.False(emoji.playerEmoticon.activeSelf);
        Assert.True(emoji.enemyEmoticon.activeSelf);
        // The enemy emoticon's animator is left in state "0", and both sides share the same angry
        // sprite.
        Assert.Equal("0", emoji.enemyEmoticon.GetComponent<Animator>().state);
        Assert.Contains(emoji.position3.sprite, angry);
        Assert.Same(emoji.position3.sprite, emoji.enemyposition3.sprite);
        emoji.ShowEmoticonsPlayerWin(true);
        Assert.True(emoji.playerEmoticon.activeSelf);
        Assert.Contains(emoji.position6.sprite, smiley);

        var random = Rig.Make<RandomEmoji>(r =>
        {
            r.emojis = smiley;
            r.randomMessageText = new[] { "Wow", "Nice" };
        });
        random.ChangeEmoji();
        Assert.Contains(random.emojiImage.sprite, smiley);
        Assert.Contains(random.randomMessage.text, random.randomMessageText);
        // The tournament manager fills its three positions on its first frame.
        var cup = Rig.Make<EmojiTornamentManager>(t => t.smileyEmoticons = smiley);
        EngineHost.Frame();
        Assert.All(new[] { cup.position1, cup.position2, cup.position3 }, p => Assert.Contains(p.sprite, smiley));
    }

    [Fact]
    public void EnemyNameIsOneOfThePlayerNamesAndIsShown()
    {
        StartGame();
        // The names file is read from the build output, and its lines must match fullName in the
        // same order.
        string[] names = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "playernames.txt"));
        Assert.Equal(names, Scenes.Names.fullName.ToArray());
        Assert.Contains(Scenes.Names.enemyName, names);
        Assert.Equal(Scenes.Names.enemyName, Scenes.Names.playerName.text);
    }

    [Fact]
    public void NewCourtReplacesTheDefaultAndWrapsToTheFirst()
    {
        // A pool of three hidden courts. NewCourt(1) hides the default court and shows index 1
        // without saving it.
        var courts = Rig.Make<RandomCourt>(r => r.objectPool = new[] { Rig.Hidden("A"), Rig.Hidden("B"), Rig.Hidden("C") });
        courts.NewCourt(1);
        Assert.False(courts.defaultCourt.activeSelf);
        Assert.True(courts.objectPool[1].activeSelf);
        Assert.False(PlayerPrefs.HasKey("courtIndex"));
        // 3 is past the end of the three-court pool, so it wraps to index 0 and saves 0. The
        // default of 9 makes a missing key fail the check.
        courts.NewCourt(3);
        Assert.True(courts.objectPool[0].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("courtIndex", 9));
        courts.NewRandomCourt(2);
        Assert.True(courts.objectPool[2].activeSelf);
    }

    [Fact]
    public void SpinPulseGrowSqueezeThrowAndRopeMoveTheirObjects()
    {
        // With the X and Z speeds at zero, only the Y angle changes: 5 degrees after the one frame
        // run by Tap.
        var spin = Rig.Make<Rotate>(r => r.Xspeed = r.Zspeed = 0);
        var pulse = Rig.Make<ScaleDownscale>(s => s.LerpTime = 0.5f);
        var grow = Rig.Make<ObjectsScaleUp>(s => s.LerpTime = 0.5f);
        var squeeze = Rig.Make<TouchScale>(t => t.speed = 60);
        var thrown = Rig.Make<RandomForce>(null, typeof(Rigidbody));
        var rope = Rig.Make<LineRenderRope>(l => l.points = new[] { new GameObject("A").transform, new GameObject("B").transform });
        rope.points[1].position = new Vector3(1, 2, 3);
        grow.ScaleMeUp();
        Tap();
        Assert.True(Quaternion.Angle(spin.transform.rotation, Quaternion.Euler(0, 5, 0)) < 0.1f);
        Assert.InRange(thrown.GetComponent<Rigidbody>().velocity.y, 50, 299);
        Assert.Equal(2, rope.lineRenderer.positionCount);
        Assert.Equal(new Vector3(1, 2, 3), rope.lineRenderer.GetPosition(1));
        // The tap shrinks the squeezed object to 0.9. The next frame restores it to one.
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), squeeze.transform.localScale);
        EngineHost.Frame();
        Assert.Equal(Vector3.one, squeeze.transform.localScale);
        // With LerpTime 0.5 the pulse grows to 2.5 to 3 by 0.45 s, and is back between 1 and 1.3
        // by 0.95 s.
        EngineHost.RunSeconds(0.45f);
        Assert.InRange(pulse.transform.localScale.x, 2.5f, 3f);
        EngineHost.RunSeconds(0.5f);
        Assert.InRange(pulse.transform.localScale.x, 1f, 1.3f);
        Assert.InRange(grow.transform.localScale.x, 1.9f, 2f);
        // Each pulse comes back to the starting scale, so later pulses don't drift upward.
        float smallest = 3;
        for (int frame = 0; frame < 300; frame++)
        {
            EngineHost.Frame();
            smallest = Mathf.Min(smallest, pulse.transform.localScale.x);
        }
        Assert.Equal(1f, smallest, 3);
    }

    [Fact]
    public void BandagesShowAWinLostTextAppearsAndTheNextTrophyStands()
    {
        // Three hidden children. ShowBandage must show both bandages and leave the plaster hidden,
        // checked in child order.
        var body = Rig.Make<UnhideBandages>();
        foreach (string name in new[] { "Bandage01", "Bandage02", "Plaster" })
        {
            Rig.Hidden(name).transform.SetParent(body.transform);
        }
        body.ShowBandage();
        Assert.Equal(new[] { true, true, false }, body.transform.Cast<Transform>().Select(t => t.gameObject.activeSelf));

        var message = Rig.Make<WinLostMessage>();
        // Counter 2 shows the third trophy and moves the counter to 3. A new shelf then wraps to
        // the first trophy and sets it to 1.
        PlayerPrefs.SetInt("trophyNumber", 2);
        TrophyList Shelf() => Rig.Make<TrophyList>(t => t.trophyList = new[] { Rig.Hidden("Cup"), Rig.Hidden("Plate"), Rig.Hidden("Star") });
        var shelf = Shelf();
        EngineHost.Frame();
        Assert.Contains(message.textField.text, new[] { "Text1", "Text2", "TEXT THREE" });
        Assert.True(shelf.trophyList[2].activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("trophyNumber"));
        shelf = Shelf();
        EngineHost.Frame();
        Assert.True(shelf.trophyList[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("trophyNumber"));
    }
}
