/*
 * Each test starts the game scene with optional key=value settings, drives it with Do commands
 * (swipes, tilts, waits in seconds, and clicks written as an object name, a method name and an
 * optional argument), then checks object state, saved settings and the captured output. Sounds are
 * checked through output lines of the form "<object> plays <clip>". Waits add up within a test, so
 * each check is tied to the total time before it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>One test a job of the game, through the example's scene and commands.</summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// The two rows swap the runner: Playerselected=1 shows Avni with music on, 0 shows Jan with
    /// music off.
    /// </summary>
    [Theory]
    [InlineData("Avni", "Jan", 1, 1)]
    [InlineData("Jan", "Avni", 0, 0)]
    public void StartShowsTheSelectedCharacterFollowedByCameraAndMusic(string shown, string hidden, int selected, int music)
    {
        Start("Playerselected=" + selected, "music=" + music);
        Do("wait 3");
        Assert.True(Find(shown).activeSelf);
        Assert.False(Find(hidden).activeSelf);
        // The camera is expected 5 units behind the shown runner on z, compared to 3 decimal
        // places.
        Assert.Equal(Position(shown).z - 5, Position("Camera").z, 3);
        // Five coins by 3 seconds, the same count CoinsAreCountedWithSoundAndFlareAndSpin reaches
        // at 0.7 + 0.1 + 0.2 + 2 = 3 seconds.
        Assert.Equal("5", Get<ScoreScript>("ScoreBoard").Cointxt.text);
        AudioSource source = Get<AudioSource>("Music");
        Assert.True(source.loop && source.isPlaying);
        // Music is muted exactly when the music setting is 0.
        Assert.Equal(music == 0, source.mute);
    }

    [Fact]
    public void SwipesSteerJumpSlipAndPause()
    {
        Start();
        Do("right", "wait 1");
        Assert.Equal(2.5f, Position("Jan").x, 3);
        // Right then two lefts go 0 → 2.5 → 0 → -2.5, so lanes are 2.5 apart and a swipe settles
        // within a second.
        Do("left", "wait 1", "left", "wait 1");
        Assert.Equal(-2.5f, Position("Jan").x, 3);
        Do("up");
        Assert.True(Get<Animator>("Jan").GetCurrentAnimatorStateInfo(0).IsName("Jump"));
        Do("down");
        Assert.True(Get<Animator>("Jan").GetCurrentAnimatorStateInfo(0).IsName("Slip"));
        foreach (string clip in new[] { "walk", "swipe", "jump", "slide" })
            Assert.Contains("Jan plays " + clip, output.ToString());
        // After pausing, z must not change at all over a second: the check has no tolerance.
        Do("click Jan togglepause");
        float z = Position("Jan").z;
        Do("wait 1");
        Assert.Equal(z, Position("Jan").z);
    }

    [Fact]
    public void TiltSteersUntilSwipesAreChosenAndTheRunnerCanBeMuted()
    {
        Start("control=0");
        // With control=0 a tilt of 0.5 moves one lane right.
        Do("tilt 0.5", "wait 1");
        Assert.Equal(2.5f, Position("Jan").x, 3);
        // Once changeControl 1 picks swipes, a tilt of -0.5 leaves Jan at 2.5, while the left
        // swipe below moves him to 0.
        Do("click Jan changeControl 1", "tilt -0.5", "wait 1");
        Assert.Equal(2.5f, Position("Jan").x, 3);
        Do("left", "wait 1");
        Assert.Equal(0f, Position("Jan").x, 3);
        Do("click Jan SetAudioMute true");
        Assert.True(Get<AudioSource>("Jan").mute);
    }

    [Fact]
    public void ScoreRisesByLevelAndTheTimerLevelsUp()
    {
        Start();
        ScoreScript score = Get<ScoreScript>("ScoreBoard");
        // A short level timer and a speed cap of 5 make levels and the cap show up within seconds.
        score.timerinc = 5;
        Get<PlayerMovement>("Jan").maxspeed = 5;
        Do("wait 8");
        Assert.Equal(1, score.currentlevel);
        Do("wait 2");
        // Level 2 by 10 seconds and level 3 by 15 with currentTimeLimit 20 fit a limit that grows
        // by timerinc, 5, each level.
        Assert.Equal(2, score.currentlevel);
        Assert.Equal(5f, Get<PlayerMovement>("Jan").speed);
        int before = int.Parse(score.Scoretxt.text);
        Do("wait 1");
        // At level 2 one second is expected to add 120 points.
        Assert.Equal(before + 120, int.Parse(score.Scoretxt.text));
        Do("wait 5");
        Assert.Equal(3, score.currentlevel);
        Assert.Equal(20, score.currentTimeLimit);
        // Speed stays at maxspeed, 5, from level 2 to level 3.
        Assert.Equal(5f, Get<PlayerMovement>("Jan").speed);
    }

    [Fact]
    public void TrackIsLaidAheadAndRecycledBehind()
    {
        Start();
        Transform tiles = Find("Tiles").transform;
        Do("wait 1");
        // These keep child order, not z order, so the check below also expects the children in
        // order of z.
        Transform[] first = tiles.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
        Assert.Equal("Start section", first[0].gameObject.name);
        // Tiles are 96 long: the start section at 0, the next at 96.
        Assert.Equal(new[] { 0f, 96f }, first.Select(t => t.position.z));
        Do("wait 24");
        // Sorted by z here, since a reused tile may sit anywhere among the children.
        Transform[] active = tiles.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.position.z).ToArray();
        // After 25 seconds the start section is inactive rather than removed, the former second
        // tile leads and a new one sits at 192.
        Assert.False(first[0].gameObject.activeSelf);
        Assert.Same(first[1], active[0]);
        Assert.Equal(new[] { 96f, 192f }, active.Select(t => t.position.z));
        Assert.NotEqual(active[0].gameObject.name, active[1].gameObject.name);
        // Cast walks only direct children, so each active tile needs exactly one direct child
        // tagged obstaclepack.
        Assert.All(active, t => Assert.Single(t.Cast<Transform>(), p => p.CompareTag("obstaclepack")));
    }

    [Fact]
    public void CoinsAreCountedWithSoundAndFlareAndSpin()
    {
        Start();
        Do("wait 0.7");
        Assert.Equal("1", Get<ScoreScript>("ScoreBoard").Cointxt.text);
        // The flare is on when the first coin counts at 0.7 seconds and off again by 0.8.
        Assert.True(Find("Flare").activeSelf);
        Do("wait 0.1");
        Assert.False(Find("Flare").activeSelf);
        Do("wait 0.2");
        Do("wait 2");
        Assert.Equal("5", Get<ScoreScript>("ScoreBoard").Cointxt.text);
        Assert.Equal(5, PlayerPrefs.GetInt("coin", 0));
        // Split gives one more piece than there are matches, so this counts 4 coin sounds against
        // 5 counted coins.
        Assert.Equal(4, output.ToString().Split("GameSound plays coin").Length - 1);
        // In the stub a rotation is plain Euler angles, so a positive x shows the coin has spun.
        Assert.True(Find("coin").transform.localRotation.x > 0);
    }

    [Fact]
    public void ObstacleKillsWithSoundAndPushesBack()
    {
        Start();
        Do("left", "wait 13");
        Assert.False(Get<PlayerMovement>("Jan").isAlive);
        // Precision 0 rounds both values to whole numbers, so z must lie within half a unit of 37.
        Assert.Equal(37, Position("Jan").z, 0);
        Assert.True(Get<Animator>("Jan").GetCurrentAnimatorStateInfo(0).IsName("Death"));
        Assert.Contains("GameSound plays hit", output.ToString());
    }

    [Fact]
    public void TrafficDrivesAtThePlayerStopsOnAnObstacleAndResetsOutOfView()
    {
        Start();
        Do("wait 0.1");
        GameObject rickshaw = Find("rickshaw"), truck = Find("truck");
        Do("wait 12");
        // At 12.1 seconds the rickshaw is still at its start, z 90.
        Assert.Equal(90f, rickshaw.transform.position.z);
        Do("wait 3");
        Assert.True(rickshaw.transform.position.z < 80f);
        Assert.True(truck.transform.position.z < 70f);
        Assert.Contains("rickshaw plays horn", output.ToString());
        Assert.Contains("rickshaw plays engine", output.ToString());
        Do("wait 2");
        // At 17.1 seconds it stands at about 71, stopped on an obstacle.
        Assert.Equal(71f, rickshaw.transform.position.z, 0);
        Do("wait 3");
        Assert.False(rickshaw.activeSelf);
        // At 20.1 seconds it is hidden and back at z 90.
        Assert.Equal(90f, rickshaw.transform.position.z);
        RickshawSound sound = rickshaw.GetComponent<RickshawSound>();
        // These direct calls work on the inactive rickshaw: the first plays the engine clip, the
        // second stops it.
        sound.RickMoveSound();
        Assert.True(rickshaw.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("engine", rickshaw.GetComponent<AudioSource>().clip.name);
        sound.stopRickshawsound();
        Assert.False(rickshaw.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MagnetPullsCoinsToTheHandUntilItsTimeEnds()
    {
        Start("MagnetTime=3");
        Do("left", "wait 4.3");
        BonusManager bonus = Get<BonusManager>("BonusManager");
        Assert.True(bonus.ismagnet && Find("MagnetHand").activeSelf);
        Do("wait 1");
        // Pulled coins reach the saved coin total, at least 10 by 5.3 seconds, while the on-screen
        // count stays at 0.
        Assert.True(PlayerPrefs.GetInt("coin", 0) >= 10);
        Assert.Equal("0", Get<ScoreScript>("ScoreBoard").Cointxt.text);
        Do("wait 3");
        // With MagnetTime=3 the magnet and its hand are gone by 8.3 seconds.
        Assert.False(bonus.ismagnet || Find("MagnetHand").activeSelf);
    }

    [Fact]
    public void MagnetAndJetpackTogetherEachKeepTheirOwnTime()
    {
        Start("MagnetTime=3");
        Do("left", "wait 4.1", "right", "wait 3");
        BonusManager bonus = Get<BonusManager>("BonusManager");
        // At 7.1 seconds the magnet has ended but the jetpack runs; it still runs at 13.1, so the
        // magnet's end did not stop it.
        Assert.False(bonus.ismagnet);
        Assert.True(bonus.isjetpack && Find("PowerBar").activeSelf);
        Do("wait 6");
        Assert.True(bonus.isjetpack);
    }

    [Fact]
    public void JetpackFliesWithTheCoinsThenLandsShielded()
    {
        Start("Rockettime=3");
        Do("wait 6");
        Assert.True(Get<PlayerMovement>("Jan").isflying && Find("Rocket").activeSelf);
        Assert.True(Position("Jan").y > 3);
        // At most one rocket sound: Split yields at most two pieces.
        Assert.True(output.ToString().Split("Jan plays rocket").Length <= 2);
        // While flying, each coin tagged coin is lifted to the runner's height.
        Assert.All(GameObject.FindGameObjectsWithTag("coin"), coin => Assert.Equal(Position("Jan").y, coin.transform.position.y));
        Do("wait 2");
        BonusManager bonus = Get<BonusManager>("BonusManager");
        Assert.False(bonus.isjetpack || Get<PlayerMovement>("Jan").isflying);
        // The jetpack ends by 8 seconds with Rockettime=3 and the runner lands under a shield,
        // which is off by 11 seconds.
        Assert.True(bonus.isshield);
        Do("wait 3");
        Assert.Equal(0, Position("Jan").y);
        Assert.False(bonus.isshield);
        Assert.All(GameObject.FindGameObjectsWithTag("coin2"), coin => Assert.Equal(0, coin.transform.position.y));
    }

    [Fact]
    public void ShieldIgnoresObstaclesAndPulses()
    {
        Start();
        Do("right", "wait 4.5");
        Assert.True(Get<BonusManager>("BonusManager").isshield && Find("Shield").activeSelf);
        Do("wait 3");
        Assert.True(Get<PlayerMovement>("Jan").isAlive);
        // Past z 21 and alive shows the shielded runner went through an obstacle.
        Assert.True(Position("Jan").z > 21);
        // A scale above 1 shows the shield's pulse.
        Assert.True(Find("Shield").transform.localScale.x > 1);
    }

    [Fact]
    public void ReviveBringsTheRunnerBackShieldedForAKit()
    {
        Start();
        Do("left", "wait 13", "click BonusManager reviveplayer");
        Assert.True(Get<PlayerMovement>("Jan").isAlive);
        // One revive leaves the saved FirstAid count at 4.
        Assert.Equal(4, PlayerPrefs.GetInt("FirstAid", 0));
        Assert.True(Get<BonusManager>("BonusManager").isshield);
        Do("wait 1.5");
        Assert.True(Get<PlayerMovement>("Jan").isAlive);
        // Beyond z 41, past the 37 where the obstacle stops the runner in
        // ObstacleKillsWithSoundAndPushesBack.
        Assert.True(Position("Jan").z > 41);
    }

    [Fact]
    public void CoinMagnetPickupIsRemovedAndSetsCoinMagFor20Seconds()
    {
        Start();
        Do("left", "wait 9");
        GameObject pickup = GameObject.FindGameObjectWithTag("Magnet");
        Do("wait 1");
        // The implicit bool is false for a destroyed object, so this checks the pickup was
        // removed.
        Assert.False(pickup);
        Assert.True(Get<coin_magnet>("Jan").coinMag);
        // The stub constructor adds the object to the scene list, so the game can find it by tag;
        // it is placed 1.5 ahead of the runner.
        GameObject second = new GameObject("Magnet") { tag = "Magnet" };
        second.AddComponent<BoxCollider>();
        second.transform.position = Position("Jan") + new Vector3(0, 0, 1.5f);
        Do("wait 19.8");
        // coinMag is expected on 19.8 seconds after the second pickup is placed and off 0.5
        // seconds later, bracketing 20 seconds.
        Assert.True(Get<coin_magnet>("Jan").coinMag);
        Do("wait 0.5");
        Assert.False(Get<coin_magnet>("Jan").coinMag);
    }

    [Fact]
    public void ShopTabsAndPanelsOpenAndClose()
    {
        Start();
        Do("wait 0.1", "click Shop shopButtonClick");
        Assert.True(Find("ShopPanel").activeSelf);
        Do("click Shop characterSelectionButtonClicked");
        Assert.True(Find("CharacterSelectorRoot").activeSelf && Find("CharacterSelectionPanel").activeSelf);
        // The sprite name marks which tab is selected.
        Assert.Equal("yellow character", Get<UnityEngine.UI.Image>("CharacterButton").overrideSprite.name);
        Do("click Shop GadgetSelectionPanelButtonClicked");
        Assert.True(Find("ScrollViewGadget").activeSelf);
        Assert.False(Find("CharacterSelectorRoot").activeSelf);
        Do("click Shop AchievementButtonClicked");
        Assert.True(Find("FacebookPanel").activeSelf);
        Assert.Equal("yellow achievement", Get<UnityEngine.UI.Image>("AchievementButton").overrideSprite.name);
        Do("click Shop BuycoinButtonclick");
        Assert.True(Find("BuyCoinsPanel").activeSelf);
        // The coin panel replaces the shop panel; closing it brings back the shop and character
        // selector and also hides the achievement panel.
        Assert.False(Find("ShopPanel").activeSelf);
        Do("click Shop bundleclosebuttonclicked");
        Assert.False(Find("BuyCoinsPanel").activeSelf || Find("FacebookPanel").activeSelf);
        Assert.True(Find("ShopPanel").activeSelf && Find("CharacterSelectorRoot").activeSelf);
        Do("click Shop closeShopButtonclicked");
        Assert.False(Find("ShopPanel").activeSelf || Find("CharacterSelectorRoot").activeSelf);
    }

    [Fact]
    public void PurchaseUnpaidIsLoggedAndPaidAddsCoins()
    {
        Start();
        Do("wait 0.1", "click 7500.golds PurchaseProduct");
        // The text must match the game's log exactly, spelling included.
        Assert.Contains("failed Becuse PaymentDeclined", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("coin", 0));
        // Makes the stub store answer paid, so the same click now adds 7500 coins.
        IAPButton.answersPaid = true;
        Do("click 7500.golds PurchaseProduct");
        Assert.Equal(7500, PlayerPrefs.GetInt("coin", 0));
    }

    [Fact]
    public void PlayerMotorRunsSteersAndScores()
    {
        Start("motor");
        Do("wait 1");
        Assert.Equal("2", Get<PlayerMotor>("Player").Scoretxt.text);
        // After one second the score text reads 2 and z is about 2, to 1 decimal place.
        Assert.Equal(2, Position("Player").z, 1);
        Do("right", "wait 1");
        Assert.Equal(2.5f, Position("Player").x, 3);
        Do("left", "wait 1", "left", "wait 1");
        Assert.Equal(-2.5f, Position("Player").x, 3);
    }

    [Fact]
    public void SoundOffMutesRunnerTrafficAndGameSounds()
    {
        Start("sound=0");
        // Sixteen seconds is longer than the 15.1 by which the traffic test hears the rickshaw's
        // horn, yet no sound line may appear.
        Do("right", "wait 16");
        Assert.True(Get<AudioSource>("Jan").mute && Get<AudioSource>("GameSound").mute);
        Assert.DoesNotContain("Jan plays", output.ToString());
        Assert.DoesNotContain("GameSound plays", output.ToString());
        Assert.DoesNotContain("rickshaw plays", output.ToString());
        Assert.DoesNotContain("truck plays", output.ToString());
    }
}
