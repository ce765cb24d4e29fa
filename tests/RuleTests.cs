/*
 * xUnit tests that check the game's rules by starting the scene through SceneTest, feeding it
 * command strings (moves, waits, clicks) and then reading positions, component fields, saved
 * PlayerPrefs and captured console output. Every test calls Start first, because the commands and
 * lookups act on the scene it builds. Some tests set fields directly, such as maxspeed, isflying
 * or CurrentLevelLimit, to reach a branch quickly. With the "motor" argument the player object is
 * named "Player" instead of "Jan".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    /// <summary>
    /// Runs once per player variant, where player names the object whose x position is checked.
    /// </summary>
    [Theory]
    [InlineData("Jan")]
    [InlineData("Player", "motor")]
    public void NoLaneChangePastTheOuterLanesNorWhileOneIsUnderWay(string player, params string[] args)
    {
        Start(args);
        // The right is sent while the left is still under way and must be ignored, so the player
        // ends at -2.5 and not back at 0.
        Do("left", "right", "wait 1");
        Assert.Equal(-2.5f, Position(player).x, 3);
        // A second left from the outer lane at -2.5 must not move the player any further.
        Do("left", "wait 1");
        Assert.Equal(-2.5f, Position(player).x, 3);
        // From -2.5, three rights reach 0 and then 2.5, and the third is refused at the outer
        // lane.
        Do("right", "wait 1", "right", "wait 1", "right", "wait 1");
        Assert.Equal(2.5f, Position(player).x, 3);
    }

    [Fact]
    public void ShieldColliderPickupShieldsThePlayerPastAnObstacle()
    {
        Start();
        // By 18.5 seconds the pickup has been taken: its collider object is inactive and the
        // shield flag is set.
        Do("wait 18.5");
        Assert.False(Find("shieldcollider").activeInHierarchy);
        Assert.True(Get<BonusManager>("BonusManager").isshield);
        Do("wait 1.5");
        Assert.True(Get<PlayerMovement>("Jan").isAlive);
        // Being alive with z past 80 shows the run carried on through the obstacle.
        Assert.True(Position("Jan").z > 80);
    }

    [Fact]
    public void ReviveWithNoKitLeftChangesNothing()
    {
        Start("FirstAid=0");
        // Steering left and waiting 13 seconds ends the run, and then the revive click is sent
        // with no kits left.
        Do("left", "wait 13", "click BonusManager reviveplayer");
        Assert.False(Get<PlayerMovement>("Jan").isAlive);
        Assert.False(Get<BonusManager>("BonusManager").isshield);
        // GetInt returns 0 and not its fallback of 5, so the key is still stored with 0 in it.
        Assert.Equal(0, PlayerPrefs.GetInt("FirstAid", 5));
    }

    [Fact]
    public void SavedCoinsStopAtTheirCapWhileTheRunStillCounts()
    {
        Start("coin=99999999");
        Do("wait 3");
        Assert.Equal(99999999, PlayerPrefs.GetInt("coin", 0));
        // The saved value stays at its cap, while the run's own counter still shows 5 coins.
        Assert.Equal("5", Get<ScoreScript>("ScoreBoard").Cointxt.text);
    }

    /// <summary>
    /// Each row gives a product id with the expected saved coins and kits. GetInt falls back to 0
    /// coins and 5 kits, so a gold pack leaves the kits at 5, and 25 first-aids give 30.
    /// </summary>
    [Theory]
    [InlineData("20000.golds", 20000, 5)]
    [InlineData("45000.golds", 45000, 5)]
    [InlineData("100000.golds", 100000, 5)]
    [InlineData("155000.golds", 155000, 5)]
    [InlineData("25.firstaids", 0, 30)]
    public void EachProductAddsItsCoinsOrKits(string id, int coins, int kits)
    {
        Start();
        IAPButton.answersPaid = true;
        Do("wait 0.1", "click " + id + " PurchaseProduct");
        Assert.Equal(coins, PlayerPrefs.GetInt("coin", 0));
        Assert.Equal(kits, PlayerPrefs.GetInt("FirstAid", 5));
        Assert.Contains("You Got Money!", output.ToString());
    }

    [Fact]
    public void UnknownProductIsLoggedAndAddsNothing()
    {
        Start();
        Do("wait 0.1");
        // Calls the purchase handler directly with a hand-built Product whose id matches none of
        // the known products.
        Get<PurchaseManager>("Purchases").successfullpurchase(new Product { definition = new ProductDefinition { id = "1.golds" } });
        Assert.Contains("Unrecognized productId 1.golds", output.ToString());
        // HasKey is false for both, so nothing was written at all, not even a zero.
        Assert.False(PlayerPrefs.HasKey("coin") || PlayerPrefs.HasKey("FirstAid"));
    }

    [Theory]
    [InlineData]
    [InlineData("motor")]
    public void BonusPackEverySixToNineSectionsAndNoSceneryTwiceInARow(params string[] args)
    {
        Start(args);
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        Transform tiles = Find("Tiles").transform;
        SortedDictionary<float, string[]> laid = new SortedDictionary<float, string[]>();
        // For 240 frames, moves the player 96 units forward every 6th frame so that new sections
        // keep being laid. Each active section under Tiles is recorded once, keyed by z, with its
        // name and the name of its only child. Single fails if a section has any other number of
        // children.
        for (int frame = 0; frame < 40 * 6; frame++)
        {
            Engine.Frame();
            foreach (Transform section in tiles.Cast<Transform>().Where(t => t.gameObject.activeSelf && !laid.ContainsKey(t.position.z)))
                laid[section.position.z] = new[] { section.gameObject.name, section.Cast<Transform>().Single().gameObject.name };
            if (frame % 6 == 0)
                player.position += new Vector3(0, 0, 96);
        }
        // The SortedDictionary gives the sections in z order, and the first one is left out of the
        // checks.
        string[][] sections = laid.Values.Skip(1).ToArray();
        Assert.True(sections.Length >= 35);
        for (int i = 1; i < sections.Length; i++)
            Assert.NotEqual(sections[i - 1][0], sections[i][0]);
        // Exactly three scenery names must occur, and no two neighbouring sections may share one.
        Assert.Equal(3, sections.Select(s => s[0]).Distinct().Count());
        // last holds the 1-based index of the latest bonus section. With bonus packs at sections 7
        // and 14, the gaps are 7 and 7.
        int last = 0;
        for (int i = 1; i <= sections.Length; i++)
            if (sections[i - 1][1].Contains("bonus"))
            {
                Assert.InRange(i - last, 6, 9);
                last = i;
            }
        // The tail after the last pack must not be longer than 9, or a pack was skipped.
        Assert.InRange(sections.Length - last, 0, 9);
    }

    [Fact]
    public void ScoreLevelUpsStopAtMaxspeedAndMaxLevel()
    {
        Start();
        Do("wait 0.1");
        ScoreScript score = Get<ScoreScript>("ScoreBoard");
        Get<PlayerMovement>("Jan").maxspeed = 9;
        // With maxspeed at 9, twelve level-ups must stop speed at 9 and the level at 10.
        for (int i = 0; i < 12; i++)
            score.levelup();
        Assert.Equal(9, Get<PlayerMovement>("Jan").speed);
        Assert.Equal(10, score.currentlevel);
    }

    [Fact]
    public void PlayerMotorLevelsUpWhenTheScoreMeets20Then200()
    {
        Start("motor");
        PlayerMotor motor = Get<PlayerMotor>("Player");
        // The level is still 1 at 9.9 seconds and becomes 2 by 10.1 seconds, when the limit moves
        // on to 200.
        Do("wait 9.9");
        Assert.Equal(1, motor.currentlevel);
        Do("wait 0.2");
        Assert.Equal(2, motor.currentlevel);
        Assert.Equal(200, motor.CurrentLevelLimit);
        Assert.Contains("GameSound plays level up", output.ToString());
        Do("wait 45.5");
        Assert.Equal(3, motor.currentlevel);
        Assert.Equal(20200, motor.CurrentLevelLimit);
        Assert.Equal(4, motor.speed);
        // Putting the limit one above the current score checks that a single further level-up
        // follows within a second.
        motor.CurrentLevelLimit = motor.getScore() + 1;
        Do("wait 1");
        Assert.Equal(4, motor.currentlevel);
    }

    [Fact]
    public void PlayerMotorShieldSwitchesObstacleColliders()
    {
        Start("motor");
        Do("wait 0.1", "click Player shieldactive");
        // The array is taken once, so the same obstacles are checked after shielddisable.
        GameObject[] obstacles = GameObject.FindGameObjectsWithTag("obstacle");
        Assert.NotEmpty(obstacles);
        Assert.All(obstacles, o => Assert.False(o.GetComponent<BoxCollider>().enabled));
        Do("click Player shielddisable");
        Assert.All(obstacles, o => Assert.True(o.GetComponent<BoxCollider>().enabled));
    }

    [Fact]
    public void PlayerMotorFlyingLiftsTheCoins()
    {
        Start("motor");
        Do("wait 0.1");
        Get<PlayerMotor>("Player").isflying = true;
        Do("wait 0.1");
        Assert.True(Position("Player").y > 0);
        // While flying, every coin must sit at the player's height, and the player levels out near
        // y = 4.
        Assert.All(GameObject.FindGameObjectsWithTag("coin"), coin => Assert.Equal(Position("Player").y, coin.transform.position.y));
        Do("wait 3");
        Assert.Equal(4, Position("Player").y, 1);
    }

    [Fact]
    public void PlayerMotorPausesAndShowsTheGameOverTexts()
    {
        Start("motor", "coin=7");
        Do("wait 2", "click Player togglepause");
        // While paused, z must stay the same over a second of waiting.
        float z = Position("Player").z;
        Do("wait 1");
        Assert.Equal(z, Position("Player").z);
        Assert.Equal("4", Get<PlayerMotor>("Player").Scoretxt.text);
        Do("click Player togglepause");
        Get<PlayerMotor>("Player").isAlive = false;
        Do("wait 0.1");
        uiManager ui = Get<uiManager>("uiManager");
        // The game-over panel shows the 7 coins passed to Start, a high score of 0 and the same
        // score as the player's text.
        Assert.Equal("7", ui.GameoverPanelCoinText.text);
        Assert.Equal("0", ui.GameoverPanelHighScoreText.text);
        Assert.Equal(Get<PlayerMotor>("Player").Scoretxt.text, ui.GameoverPanelScoreText.text);
    }
}
