/*
 * Drives a level through the host's text commands and checks the active scene, the saved values
 * and the screen listing that each command returns. Each test starts on the main menu with an
 * empty save and clicks startGameBtn to enter the game scene. It then moves time on with wait,
 * lands blows with hit, and reads objects back by name. Coins and the level are read from the
 * save, while texts, sprites, sounds and panels are read from the listing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Collects every live object that has an enemy component. The wave test compares their names
    /// in the order returned here.
    /// </summary>
    static GameObject[] Enemies() => Host.Live().Where(g => g.GetComponent<enemy>() != null).ToArray();

    [Fact]
    public void StartLevel_ShowsLevelCoinsMusic_AndThePlayerOfTheBodyAndToolInUse()
    {
        // Body 2 is chosen before the level starts, so the test expects its 150 HP and its sprite
        // on the player, and the first tool hinged to the player's rigidbody.
        CustomPlayerPref.Instance.SetCurUseBodyId(2);
        string screen = Run("click startGameBtn");
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        Assert.Contains("text levelText: 关卡 1", screen);
        Assert.Contains("text coinNumText: 0", screen);
        Assert.Contains("gameMusic", screen);
        var player = Get<playerControl>("Player");
        Assert.Equal(150, player.HP);
        Assert.Contains("sprite body: body2", screen);
        Assert.Same(player.GetComponent<Rigidbody>(), Get<HingeJoint>("wq1(Clone)").connectedBody);
    }

    [Fact]
    public void Drag_MovesThePlayerByTheDrag_AndAnEdgePutsItBackInside()
    {
        Run("click startGameBtn");
        // A drag of 100 by 50 screen pixels is 10 by 5 world units at the stub camera's 10 pixels
        // a unit, so the player should end at about (10, 5), checked to one decimal place.
        Run("drag 640 360 740 410");
        Vector3 position = GameObject.Find("Player").transform.position;
        Assert.Equal(10, position.x, 1);
        Assert.Equal(5, position.y, 1);
        // Touching the top edge collider is expected to set y to 28, whatever the drag left.
        Run("hit Player edgeU");
        Assert.Equal(28, GameObject.Find("Player").transform.position.y, 3);
    }

    [Fact]
    public void EnemyWaves_ComeEachCooldownWithTheLevelsOwnLast_FollowAndFire()
    {
        CustomPlayerPref.Instance.SetLevel(2);
        Run("click startGameBtn");
        // At level 2 no enemy may exist at 1.9 s, and exactly one must exist by 2.1 s.
        Run("wait 1.9");
        Assert.Empty(Enemies());
        Run("wait 0.2");
        // The first enemy's distance from the centre line is kept, so the later check can show
        // that it has come more than 5 units closer.
        float spawnX = System.Math.Abs(Enemies().Single().transform.position.x);
        Run("wait 4");
        // Four seconds later, two shooters and then a blade are expected, in this order.
        Assert.Equal(new[] { "enemyShooter(Clone)", "enemyShooter(Clone)", "enemyBlade(Clone)" }, Enemies().Select(e => e.name));
        Assert.True(System.Math.Abs(Enemies()[0].transform.position.x) < spawnX - 5);
        var shot = GameObject.Find("bullet(Clone)").transform;
        Vector3 from = shot.position;
        Run("wait 0.5");
        // The shot is expected to cover 5.4 units in the half second, to one decimal place.
        Assert.Equal(10 * 0.54f, Vector3.Distance(from, shot.position), 1);
    }

    [Fact]
    public void WeaponHit_DrawsTheBar_ThenKillsWithFxCoinsAndSlowMotion()
    {
        Run("click startGameBtn");
        Run("wait 2.1");
        // The first blow leaves the enemy alive with its blood_red bar drawn. The half-second wait
        // passes the enemy's 0.2 s guard, so the second blow kills it.
        Assert.Contains("gui: blood_red (x:", Run("hit wq1(Clone) enemyShooter(Clone)"));
        Run("wait 0.5");
        string screen = Run("hit wq1(Clone) enemyShooter(Clone)");
        Assert.Empty(Enemies());
        Assert.Contains("object FX_die(Clone)", screen);
        Assert.Contains("object jls(Clone)", screen);
        // A kill is expected to drop two coins, seen as two coin objects in the listing and as 2
        // on the coin text.
        Assert.Equal(2, screen.Split('\n').Count(l => l.StartsWith("object coin(Clone)")));
        Assert.Contains("text coinNumText: 2", screen);
        // Time runs at half speed right after the kill and is back to 1 a second later.
        Assert.Equal(0.5f, Time.timeScale);
        Run("wait 1");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LevelComplete_SavesTheNextLevel_AndReloadsShowingIt()
    {
        Run("click startGameBtn");
        // Waiting 4.1 s lets both level-1 shooters arrive before the two kills.
        Run("wait 4.1");
        Kill("enemyShooter(Clone)");
        Kill("enemyShooter(Clone)");
        Assert.NotNull(GameObject.Find("LevelCompletePanel"));
        // Finishing level 1 saves level 2 before the reload happens.
        Assert.Equal(2, CustomPlayerPref.Instance.GetLevel());
        // two seconds of scaled time, half of the first at half speed
        string screen = Run("wait 2.5");
        Assert.Contains("text levelText: 关卡 2", screen);
        Assert.Null(GameObject.Find("LevelCompletePanel"));
    }

    [Fact]
    public void PlayerHit_LosesHp_ThenDies_AndGameOverFollowsASecondLater()
    {
        CustomPlayerPref.Instance.SetLevel(2);
        Run("click startGameBtn");
        // Each hit costs 10 HP from the first body's 100: 90 after the first hit and 0 after the
        // tenth, with the hits spaced 0.3 s apart.
        Run("wait 6.1");
        string screen = Run("hit weapon Player");
        var player = Get<playerControl>("Player");
        Assert.Equal(90, player.HP);
        Assert.Contains("image hitUI: hitFlash", screen);
        Assert.Contains("gui: blood_red (x:", screen);
        for (int i = 0; i < 9; i++)
        {
            Run("wait 0.3");
            Run("hit weapon Player");
        }
        Assert.Equal(0, player.HP);
        // At death the body and the tool are gone, the player's collider is off and the death
        // effect is spawned, but the game-over panel must not come until a second later.
        Assert.Null(GameObject.Find("body"));
        Assert.False(player.GetComponent<Collider>().enabled);
        Assert.Null(GameObject.Find("wq1(Clone)"));
        Assert.NotNull(GameObject.Find("FX_die(Clone)"));
        Assert.Null(GameObject.Find("GameOverPanel"));
        Run("wait 1");
        Assert.NotNull(GameObject.Find("GameOverPanel"));
    }

    [Fact]
    public void GameOver_RestartPaysAndReloads_BackGoesToTheMenuWithTimeRunning()
    {
        Run("click startGameBtn");
        // HPdown(1000) is more than the health of any body in these tests, so the player dies at
        // once; one second later the game-over panel is up.
        Get<playerControl>("Player").HPdown(1000);
        Run("wait 1");
        string screen = Run("click reStartBtn");
        // With the ad only closed, restart pays 25 coins onto the empty save, and the player comes
        // back with 100 HP.
        Assert.Equal(25, Coins);
        Assert.Contains("text coinNumText: 25", screen);
        Assert.Null(GameObject.Find("GameOverPanel"));
        Assert.Equal(100, Get<playerControl>("Player").HP);

        Get<playerControl>("Player").HPdown(1000);
        Run("wait 1");
        Run("click backMainBtn");
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        // Leaving from game over is expected to leave the menu with time scale 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Pause_StopsTimeAndTheWaves_ResumePaysTen_MainGoesToTheMenu()
    {
        Run("click startGameBtn");
        Run("click pauseBtn");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PausePanel"));
        // the wave's coroutine waits in scaled time: no enemy while paused
        Run("wait 5");
        Assert.Empty(Enemies());
        Run("click resumeBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("PausePanel"));
        // Resuming with the ad only closed pays 10 coins.
        Assert.Equal(10, Coins);
        Run("click pauseBtn");
        Run("click mainBtn");
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        // Going to the menu from pause must also restore time scale 1.
        Assert.Equal(1f, Time.timeScale);
    }
}
