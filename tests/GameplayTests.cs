/*
 * Drives the volleyball game's scripts with scripted taps, key presses, trigger and collision
 * messages and timed frames, then checks animator states, PlayerPrefs values, collider and object
 * activity, time scale and effect output. Rig builds components the scenes do not supply: Make
 * creates an inactive GameObject, adds the component, lets the test wire its fields, passes it
 * through BlankScene.Fill and only then activates it. Time moves through EngineHost.RunSeconds, so
 * timed behaviour is checked just before and just after its deadline. Some tests start the game
 * under a named cohort to reach other scripts.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Objects the scenes don't build, wired as the editor would before the engine wakes them.</summary>
static class Rig
{
    /// <summary>
    /// Creating the object inactive keeps the engine from waking the component before wire runs, so
    /// activation at the end is when its start-up callbacks first see the wired fields. Extra types
    /// go onto the GameObject at construction, e.g. typeof(Rigidbody) for a jumper. A null wire
    /// skips wiring.
    /// </summary>
    public static T Make<T>(Action<T> wire = null, params Type[] types) where T : Component, new()
    {
        var go = new GameObject(typeof(T).Name, types);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        wire?.Invoke(component);
        BlankScene.Fill(component).gameObject.SetActive(true);
        return component;
    }

    /// <summary>
    /// Stays inactive, so a target the code under test should switch on proves it did when
    /// activeSelf later reads true.
    /// </summary>
    public static GameObject Hidden(string name, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Active object named after its tag; tests pass it as the other side of trigger and collision
    /// messages, where the scripts branch on the tag.
    /// </summary>
    public static GameObject Tagged(string tag)
    {
        return new GameObject(tag) { tag = tag };
    }
}

public class GameplayTests : World
{
    [Fact]
    public void TapAtTheNetSmashesForADollarAndTheTriggerClosesAfterThreeQuarters()
    {
        // Starting balances are 5 total and 9 for this game. One smash below leaves 6 total but
        // only 1 for this game, so the per-game count is expected to start again from 0 before the
        // smash rather than grow to 10.
        PlayerPrefs.SetInt("currencyDollars", 5);
        PlayerPrefs.SetInt("dollarsInThisGame", 9);
        StartGame();
        // This tap comes before the net area is entered, so it must not smash; the smash is
        // expected only from the tap after the NetsArea enter.
        Tap();
        var trigger = Scenes.Player.smashTrigger.GetComponent<SphereCollider>();
        var nets = Rig.Tagged("NetsArea");
        Touch(Scenes.Player, "OnTriggerEnter", nets);
        Tap();
        Assert.Equal("Smash", Scenes.Player.anim.state);
        Assert.True(trigger.enabled);
        Assert.Equal(6, PlayerPrefs.GetInt("currencyDollars"));
        Assert.Equal(1, PlayerPrefs.GetInt("dollarsInThisGame"));
        Assert.Equal("$ 6", Scenes.Game.currencyDollarsText.text);
        // The smash trigger must still be on at 0.7 s and off by 0.8 s, which brackets the
        // three-quarter-second window.
        EngineHost.RunSeconds(0.7f);
        Assert.True(trigger.enabled);
        EngineHost.RunSeconds(0.1f);
        Assert.False(trigger.enabled);

        // A second smash while still inside the net area: it lifts the total to 7 and smatches to
        // 2, and the trigger is expected off once the area is left.
        Tap();
        Touch(Scenes.Player, "OnTriggerExit", nets);
        Assert.False(trigger.enabled);
        // Outside the net area a tap is expected to jump and earn nothing, so the total stays 7.
        Tap();
        Assert.Equal("Jump", Scenes.Player.anim.state);
        Assert.Equal(7, Scenes.Game.currencyDollars);
        Assert.Equal(2, PlayerPrefs.GetInt("smatches"));
    }

    [Fact]
    public void DoubleTapCohort_TapOnGroundJumpsTapInTheAirSmashes()
    {
        StartGame("doubleTapSmash");
        var ground = Rig.Tagged("Ground");
        // Thrust bounds 10 to 20, a Rigidbody for the jump and an Animator on a separate model
        // object, which is where the asserted states are read.
        var player = Rig.Make<PlayerJumpDoubleTap>(p =>
        {
            p.thrustMin = 10;
            p.thrustMax = 20;
            p.PlayerAnim = new GameObject("Model", typeof(Animator));
        }, typeof(Rigidbody));
        var anim = player.PlayerAnim.GetComponent<Animator>();
        Tap();
        Assert.Equal("Jump", anim.state);
        Assert.True(player.GetComponent<Rigidbody>().velocity.y > 0);
        // Each jump emits 40 particles; the enemy test expects the same burst.
        Assert.Equal(40, player.JumpEffect.emitted);
        Assert.False(player.smashTrigger.activeSelf);
        // Leaving the ground is what turns the next tap into a smash, and landing again closes the
        // smash trigger.
        Touch(player, "OnTriggerExit", ground);
        Tap();
        Assert.Equal("Smash", anim.state);
        Assert.True(player.smashTrigger.activeSelf);
        Touch(player, "OnTriggerEnter", ground);
        Assert.False(player.smashTrigger.activeSelf);

        // The single-tap script in this cohort: landing closes the smash, the net no longer arms one.
        var trigger = Scenes.Player.smashTrigger.GetComponent<SphereCollider>();
        // The trigger is forced on and the animator frozen so that the landing can be seen both
        // switching the collider off and putting the speed back to 1.
        trigger.enabled = true;
        Scenes.Player.anim.speed = 0;
        Touch(Scenes.Player, "OnTriggerEnter", ground);
        Touch(Scenes.Player, "OnTriggerEnter", Rig.Tagged("NetsArea"));
        Assert.False(trigger.enabled || Scenes.Player.groundedNets);
        Assert.Equal(1, Scenes.Player.anim.speed);
    }

    [Fact]
    public void EnemyKicksAfterAFifthOfASecondJumpsAndSmashesOnlyInTheMatch()
    {
        StartGame();
        KickBall enemy = Scenes.Enemy;
        var anim = enemy.EnemyAnim.GetComponent<Animator>();
        var ground = Rig.Tagged("Ground");
        var kick = Rig.Tagged("KickBall");
        // Before the first tap the match has not started, so ground, kick zone and ball contact
        // together still give no animation and no velocity after 0.3 s.
        Touch(enemy, "OnTriggerEnter", ground);
        Touch(enemy, "OnTriggerEnter", kick);
        Touch(enemy, "OnCollisionStay", Scenes.Ball);
        EngineHost.RunSeconds(0.3f);
        Assert.Null(anim.state);
        Assert.Equal(Vector3.zero, enemy.GetComponent<Rigidbody>().velocity);

        // After the tap the same contacts start a delayed kick: nothing at 0.15 s, a jump by 0.25
        // s, so the delay falls between the two.
        Tap();
        Touch(enemy, "OnTriggerEnter", ground);
        Touch(enemy, "OnCollisionStay", Scenes.Ball);
        EngineHost.RunSeconds(0.15f);
        Assert.Null(anim.state);
        EngineHost.RunSeconds(0.1f);
        Assert.Equal("Jump", anim.state);
        Assert.True(enemy.GetComponent<Rigidbody>().velocity.y > 0);
        Assert.Equal(40, enemy.JumpEffect.emitted);
        // Reaching the kick zone while airborne adds a second 40-particle burst (80 in all) but
        // keeps Jump; only after the net area is entered does the kick zone give Smash.
        Touch(enemy, "OnTriggerEnter", kick);
        Assert.Equal(80, enemy.JumpEffect.emitted);
        Assert.Equal("Jump", anim.state);
        Touch(enemy, "OnTriggerEnter", Rig.Tagged("NetsArea"));
        Touch(enemy, "OnTriggerEnter", kick);
        Assert.Equal("Smash", anim.state);
    }

    [Fact]
    public void EnemyFollowsTurnsAndLooksAtTheBall()
    {
        StartGame();
        // The ball sits at x=10 and y=5, and the looker is expected to face +x exactly, so its aim
        // ignores the ball's height.
        Scenes.Ball.transform.position = new Vector3(10, 5, 0);
        // Rotation range -120 to 0: the turner rests at -120, reaches 0 within 0.4 s of the
        // RotateTo trigger, and returns to -120 within 0.4 s of RotateBack.
        var turner = Rig.Make<RandomEnemyRotation>(r =>
        {
            r.to = 0;
            r.from = -120;
            r.RotateBackTrigger = Rig.Hidden("RotateBack");
        });
        // TryToFindTarget runs during wiring, before activation, so the target is known before the
        // first frame.
        var looker = Rig.Make<LookAtBall>(l => l.TryToFindTarget());
        var rotateTo = Rig.Tagged("RotateTo");
        EngineHost.Frame();
        Assert.True(Quaternion.Angle(turner.transform.rotation, Quaternion.Euler(0, -120, 0)) < 1);
        Assert.True((looker.transform.forward - new Vector3(1, 0, 0)).magnitude < 1e-3f);
        Touch(turner, "OnTriggerEnter", rotateTo);
        Touch(turner, "OnTriggerStay", rotateTo);
        EngineHost.RunSeconds(0.4f);
        Assert.True(turner.RotateBackTrigger.activeSelf);
        Assert.True(Quaternion.Angle(turner.transform.rotation, Quaternion.Euler(0, 0, 0)) < 1);
        Touch(turner, "OnTriggerStay", Rig.Tagged("RotateBack"));
        EngineHost.RunSeconds(0.4f);
        Assert.True(Quaternion.Angle(turner.transform.rotation, Quaternion.Euler(0, -120, 0)) < 1);

        // After two more seconds the enemy is expected within 0.1 of (11.5, 0, 0) while following
        // the ball placed above.
        EngineHost.RunSeconds(2);
        Assert.True((Scenes.Enemy.transform.position - new Vector3(11.5f, 0, 0)).magnitude < 0.1f);
    }

    /// <summary>
    /// From position 0 a win leads to 5 with 4 enemies left and no tournament; from position 2 it
    /// leads to 1 and also counts one tournament won, in both totalTournamentsWon and
    /// aftetTournament.
    /// </summary>
    [Theory]
    [InlineData(0, 5, 0)]
    [InlineData(2, 1, 1)]
    public void BallOnTheEnemySideWinsSavesProgressAndShowsTheTrophy(int position, int next, int tournamentsWon)
    {
        PlayerPrefs.SetInt("totalWins", 3);
        PlayerPrefs.SetInt("playerTournamentPosition", position);
        StartGame();
        // A point scored before the first tap must not count as a win, so totalWins stays 3.
        Scenes.Game.IncreaseScore(0);
        Assert.Equal(3, PlayerPrefs.GetInt("totalWins"));
        Tap();
        // The ball entering the enemy side ends the match and lifts totalWins from 3 to 4.
        Touch(Scenes.EnemySide, "OnTriggerEnter", Scenes.Ball);
        Assert.False(Scenes.Game.matchStarted);
        Assert.Equal(4, PlayerPrefs.GetInt("totalWins"));
        Assert.Equal(next, PlayerPrefs.GetInt("playerTournamentPosition"));
        Assert.Equal(next - 1, PlayerPrefs.GetInt("totalEnemiesToDefeat"));
        Assert.Equal(tournamentsWon, PlayerPrefs.GetInt("totalTournamentsWon"));
        Assert.Equal(tournamentsWon, PlayerPrefs.GetInt("aftetTournament"));
        Assert.True(Scenes.Game.winPlayerTrophy.activeSelf);
    }

    [Fact]
    public void BallOnThePlayerSideLosesAndSavesNothing_PointsInDestructionOrAfterAreIgnored()
    {
        StartGame();
        Tap();
        // While inDestruction is set, IncreaseScore is expected to leave the match running.
        Scenes.Game.inDestruction = true;
        Scenes.Game.IncreaseScore(0);
        Assert.True(Scenes.Game.matchStarted);
        Scenes.Game.inDestruction = false;
        // The player-side point ends the match as a loss; the enemy-side entry after it must not
        // become a win, so no progress key is written and no trophy shows.
        Touch(Scenes.PlayerSide, "OnTriggerEnter", Scenes.Ball);
        Touch(Scenes.EnemySide, "OnTriggerEnter", Scenes.Ball);
        Assert.False(Scenes.Game.matchStarted);
        Assert.False(PlayerPrefs.HasKey("totalWins") || PlayerPrefs.HasKey("playerTournamentPosition"));
        Assert.False(Scenes.Game.winPlayerTrophy.activeSelf);
    }

    [Fact]
    public void TouchesCountPerSideAndResetWhenTheBallLeavesAConstraint()
    {
        StartGame();
        Tap();
        GameManager game = Scenes.Game;
        // This FireBall reports the ball leaving walls and constraint areas to the game's touch
        // counters.
        var fire = Rig.Make<FireBall>();
        // One enter-and-exit pair per touch; after each pair the touched flags are expected to
        // read false again, as asserted below.
        void Touches(Component side, int times)
        {
            for (int i = 0; i < times; i++)
            {
                Touch(side, "OnTriggerEnter", Scenes.Ball);
                Touch(side, "OnTriggerExit", Scenes.Ball);
            }
        }
        Touches(Scenes.Player, 2);
        Touches(Scenes.Enemy, 1);
        Assert.Equal((2, 1), (game.playerTouches, game.enemyTouches));
        Assert.False(game.playerTouched || game.enemyTouched);
        // Leaving Walls keeps the counts, while leaving PlayerConstraint or EnemyConstraint resets
        // both sides to zero.
        Touch(fire, "OnTriggerExit", Rig.Tagged("Walls"));
        Assert.Equal((2, 1), (game.playerTouches, game.enemyTouches));
        Touch(fire, "OnTriggerExit", Rig.Tagged("PlayerConstraint"));
        Assert.Equal((0, 0), (game.playerTouches, game.enemyTouches));
        Touches(Scenes.Player, 1);
        Touches(Scenes.Enemy, 1);
        Touch(fire, "OnTriggerExit", Rig.Tagged("EnemyConstraint"));
        Assert.Equal((0, 0), (game.playerTouches, game.enemyTouches));
    }

    [Fact]
    public void WallsAndHitsShowEffectBuzzAndSoundThenTheBallTurnsBack()
    {
        StartGame();
        // Index 0 is expected as the resting material and index 1 as the wall flash, with the
        // resting one back 0.1 s later.
        var normal = new Material();
        var lit = new Material();
        var ball = Rig.Make<BallWallsIndicator>(b =>
        {
            b.material = new[] { normal, lit };
            b.showWallEffect = BlankScene.Prefab("WallEffect").transform;
            b.hitBallEffect = BlankScene.Prefab("HitEffect").transform;
            b.showWallEffect.tag = "WallEffect";
            b.hitBallEffect.tag = "HitEffect";
        });
        var wall = Rig.Tagged("Walls");
        var sound = Scenes.Game._audioManager.audioSource;
        int buzz = Handheld.vibrations;
        // Before the first tap a wall hit changes nothing: no material is set and no effect
        // appears.
        Touch(ball, "OnCollisionEnter", wall);
        Assert.Null(ball.ballMat.sharedMaterial);
        Assert.Null(GameObject.FindWithTag("WallEffect"));

        Tap();
        Touch(ball, "OnCollisionEnter", wall);
        Assert.Same(lit, ball.ballMat.sharedMaterial);
        Assert.NotNull(GameObject.FindWithTag("WallEffect"));
        Assert.Equal(buzz + 1, Handheld.vibrations);
        Assert.Equal("wallBounce", sound.lastPlayed.name);
        EngineHost.RunSeconds(0.1f);
        Assert.Same(normal, ball.ballMat.sharedMaterial);

        // Player and enemy hits back to back raise the vibration count by only one (buzz+2 after
        // both), while an enemy hit 0.1 s later adds another.
        Touch(ball, "OnCollisionEnter", Scenes.Player.gameObject);
        Touch(ball, "OnCollisionEnter", Scenes.Enemy.gameObject);
        Assert.Equal(buzz + 2, Handheld.vibrations);
        Assert.Equal("normalHitBall", sound.lastPlayed.name);
        Assert.NotNull(GameObject.FindWithTag("HitEffect"));
        EngineHost.RunSeconds(0.1f);
        Touch(ball, "OnCollisionEnter", Scenes.Enemy.gameObject);
        Assert.Equal(buzz + 3, Handheld.vibrations);
    }

    [Fact]
    public void FireBallBurnsAboveHundredAndGoesOutBelowEighty()
    {
        var fire = Rig.Make<FireBall>();
        fire.fireEffect.enableEmission = false;
        // Sends a collision with a freshly tagged collider at the given vertical speed, then reads
        // whether fire emission is on.
        bool Hit(string tag, float speed)
        {
            fire.SendMessage("OnCollisionEnter", new Collision(Rig.Tagged(tag).AddComponent<Collider>(), new Vector3(0, speed, 0)));
            return fire.fireEffect.enableEmission;
        }
        // 120 from the player ignites; 90 from the enemy keeps it burning; 50 puts it out; a wall
        // hit at 120 leaves it off; an enemy hit at 120 ignites again; a player hit at 50 puts it
        // out.
        Assert.True(Hit("Player", 120));
        Assert.True(Hit("Enemy", 90));
        Assert.False(Hit("Enemy", 50));
        Assert.False(Hit("Walls", 120));
        Assert.True(Hit("Enemy", 120));
        Assert.False(Hit("Player", 50));
    }

    [Fact]
    public void XKeyCrumblesTheCourt_ABallOnTheEnemyCrumblesNothingWithoutAHardSmash()
    {
        StartGame("crumblingCourts");
        var court = Rig.Make<DestroyCourt>(d =>
        {
            d.breakedCourt = Rig.Hidden("Breaked");
            d.nextCourt = Rig.Hidden("Next");
            d.cameraDollyTrack = Rig.Hidden("Dolly");
        });
        // Handing the game this court makes the key presses below act on it.
        Scenes.Game._destroyCourt = court;
        Tap();
        // A ball on the enemy without a hard smash destroys nothing and leaves time at 1.
        Touch(Scenes.Enemy, "OnCollisionEnter", Scenes.Ball);
        Assert.False(court.destroyed || Scenes.Game.inDestruction || court.breakedCourt.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // X sets time scale 0.3, swaps the current court for the broken and next ones and hides
        // the score canvas; time returns to 1 between 1.4 and 1.6 s, and crowd and referee hide by
        // 2.4 s.
        Press(KeyCode.X);
        Assert.Equal(0.3f, Time.timeScale);
        Assert.False(court.currentCourt.activeSelf || court.canvasScore.activeSelf);
        Assert.True(court.breakedCourt.activeSelf && court.nextCourt.activeSelf);
        Assert.Equal(new Vector3(21.19f, -56f, 0), court.playerField.transform.position);
        EngineHost.RunSeconds(1.4f);
        Assert.Equal(0.3f, Time.timeScale);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(court.canvasScore.activeSelf && court.crowd.activeSelf);
        Assert.Equal(new Vector3(0, -35, -60), court.cameraCollider.transform.position);
        EngineHost.RunSeconds(0.8f);
        Assert.False(court.crowd.activeSelf || court.referee.activeSelf);
        // C is expected to switch on the camera dolly track.
        Press(KeyCode.C);
        Assert.True(court.cameraDollyTrack.activeSelf);
    }

    [Fact]
    public void CourtPiecesBreakOnceFallAwayAndTheFatalBlowSlowsTime()
    {
        var low = Rig.Make<CourtDestruction>(c => c.destroyedCourtLow = Rig.Hidden("Low"));
        var ceiling = Rig.Make<CellingNextFloor>(c => c.cellingCollider = Rig.Hidden("Ceiling"));
        var smash = Rig.Make<EnemySmashTrigger>(e => e.enemySmash = Rig.Hidden("EnemySmash"));
        var fatality = Rig.Make<Fatality>();
        var debris = Rig.Make<CourtDebreeDestroy>(d => d.LerpTime = 0.5f);
        var ball = Rig.Tagged("Ball");
        var nets = Rig.Tagged("NetsArea");
        // One frame lets the new components run their start-up before messages arrive.
        EngineHost.Frame();
        Touch(low, "OnTriggerEnter", ball);
        Assert.False(low.normalCourt.activeSelf);
        Assert.True(low.destroyedCourtLow.activeSelf);
        low.normalCourt.SetActive(true);
        // With normalCourt turned back on, a second ball entry leaves it on, so the low court
        // breaks only once.
        Touch(low, "OnTriggerEnter", ball);
        Assert.True(low.normalCourt.activeSelf);
        Touch(ceiling, "OnTriggerEnter", ball);
        Assert.True(ceiling.cellingCollider.activeSelf);
        Touch(smash, "OnTriggerEnter", nets);
        Assert.True(smash.enemySmash.activeSelf);
        Touch(smash, "OnTriggerExit", nets);
        Assert.False(smash.enemySmash.activeSelf);

        // At 0.25 s, half of LerpTime, the x scale must lie between 1.5 and 2.5; by 0.55 s the
        // object is expected destroyed, which Unity's overloaded == reports as equal to null.
        EngineHost.RunSeconds(0.25f);
        Assert.InRange(debris.transform.localScale.x, 1.5f, 2.5f);
        EngineHost.RunSeconds(0.3f);
        Assert.True(debris == null);

        // Only a Player-tagged entry is fatal: the ball leaves time at 1, the player drops it to
        // 0.2.
        Touch(fatality, "OnTriggerEnter", ball);
        Assert.Equal(1f, Time.timeScale);
        Touch(fatality, "OnTriggerEnter", Rig.Tagged("Player"));
        Assert.Equal(0.2f, Time.timeScale);
    }
}
