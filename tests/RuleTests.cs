/*
 * Checks the rules that the player journeys rely on, one xUnit class per part: rabbit placement
 * and wave timing in EnvironManager, rabbit states, fruit bursts, doors, result counting, market
 * and level prices, panel history and music fades. Each fact starts with Game.Load, then sets
 * ProFile or Game.Param fields directly and calls the part under test, such as Param.Reset, Shoot
 * or HitObstacle. Simulated time moves only through GameScene.Wait and Engine.Step. Because the
 * profile and singletons carry state across calls, each fact writes its fields before the call
 * that reads them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, grouped by the part that holds them.
public class EnvironManagerRules
{
    /// <summary>
    /// The number of rabbits is 3 plus the completed levels, capped by the free positions and
    /// dropped back to 3 after a failed game.
    /// </summary>
    [Fact]
    public void ALevelPlacesThreeRabbitsPlusTheCompletedLevelsUpToTheFreePositionsUnlessTheLastGameFailed()
    {
        Game.Load();
        ProFile.str_PlayerData.iCompliteLevel = 5;
        ProFile.str_PlayerData.iCurentLife = 2;

        Game.Param.Reset();
        // 5 completed levels give 3 + 5 = 8 rabbits on 8 distinct spots. The saved iCurentLife of
        // 2 carries over as this round's lives.
        Assert.Equal(8, Game.Param.iNumRabbitOnTheLevel);
        Assert.Equal(8, Game.Rabbits.Select(r => r.transform.position).Distinct().Count());
        Assert.Equal(2, Game.Param.iLifePoint);

        ProFile.str_PlayerData.iCompliteLevel = 40;
        Game.Param.Reset();
        // 40 completed levels would ask for 43 rabbits, but only 16 positions exist, so 16 are
        // placed.
        Assert.Equal(16, Game.Rabbits.Select(r => r.transform.position).Distinct().Count());

        ProFile.str_PlayerData.iGameFail = 1;
        Game.Param.Reset();
        Assert.Equal(3, Game.Param.iNumRabbitOnTheLevel);
        // A failed last game overrides progress: 3 rabbits and a full 4 lives, ignoring the saved
        // life.
        Assert.Equal(4, Game.Param.iLifePoint);
    }

    [Fact]
    public void OnlyPumpkinRabbitsUpToHalfThePositionsThenAllThreeKinds()
    {
        Game.Load();
        ProFile.str_PlayerData.iCompliteLevel = 5;
        Game.Param.Reset();
        Assert.All(EnvironManager.instace.m_CrazyRabbit, r => Assert.Equal("Rabbit_Pumpkin(Clone)", r.name));

        ProFile.str_PlayerData.iCompliteLevel = 6;
        Game.Param.Reset();
        Assert.Equal(3, EnvironManager.instace.m_CrazyRabbit.Select(r => r.name).Distinct().Count());
    }

    [Fact]
    public void TheFirstWaveShootsAtOneSecondTheSecondAtFourAndTheWavesSpeedUp()
    {
        Game.Load();
        Game.Play();
        // Records the moment each rabbit leaves STATE_WAITING, once per shooting spell. A rabbit
        // is taken out of the set when it waits again, so a later spell is recorded anew.
        float start = Time.time;
        List<float> picks = new List<float>();
        HashSet<Rabbit_Cell> shooting = new HashSet<Rabbit_Cell>();

        for (float time = 0f; time < 5f; time += GameScene.FrameTime)
        {
            foreach (Rabbit_Cell rabbit in Game.Rabbits)
            {
                if (rabbit.en_RabbitState == enumRabbitState.STATE_WAITING)
                    shooting.Remove(rabbit);
                else if (shooting.Add(rabbit))
                    picks.Add(Time.time - start);
            }
            Engine.Step(GameScene.FrameTime);
        }

        // The first pick falls near 1 s and a pick falls near 4 s, and the gap between the first
        // two picks is 2 to 2.49 s, which shows that the waves speed up.
        Assert.InRange(picks[0], 0.9f, 1.05f);
        Assert.Contains(picks, t => t > 3.95f && t < 4.05f);
        Assert.InRange(picks[1] - picks[0], 2f, 2.49f);
    }

    [Fact]
    public void PlayTimeSpeedsUpNoFurtherThanTwoSeconds()
    {
        Game.Load();
        Game.Play();
        // A large speed pushes the play time to its limit in one second. It stops at exactly 2,
        // and the wave timer has been cut to at most 0.8.
        EnvironManager.instace.fCurentPlayTimeSpeed = 10f;

        GameScene.Wait(1f);

        Assert.Equal(2f, EnvironManager.instace.fCurentPlayTime);
        Assert.True(EnvironManager.instace.fShotTimeWave01 <= 0.5f + 0.3f);
    }
}

public class RabbitRules
{
    [Fact]
    public void BehindADoorARabbitWaitsHalfASecondKicksThenThrowsAndRestsOneAndAHalfSeconds()
    {
        Game.Load();
        Rabbit_Cell rabbit = Game.Rabbits.First(r => r.m_HidingObstacle != null);
        Rabbit_Cell open = Game.Rabbits.First(r => r.m_HidingObstacle == null);

        // Both rabbits are ordered to shoot in the same frame. The one without a door shoots at
        // once, while the one behind a door waits about half a second for it to open.
        rabbit.Shoot();
        open.Shoot();
        Engine.Step(GameScene.FrameTime);
        Assert.Equal(enumRabbitState.STATE_SHOOTING, open.en_RabbitState);
        GameScene.Wait(0.4f);
        Assert.Equal(enumRabbitState.STATE_PREPARE_SHOOTING, rabbit.en_RabbitState);
        GameScene.Wait(0.1f);
        Assert.Equal(enumRabbitState.STATE_SHOOTING, rabbit.en_RabbitState);
        Assert.True(rabbit.m_Rabbit.animation.IsPlaying("Kick_01"));
        GameScene.Wait(0.1f);
        Assert.Equal(enumRabbitState.STATE_END_SHOOTING, rabbit.en_RabbitState);
        // Each rabbit has thrown one fruit, so two bullets exist.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Bullet").Length);
        GameScene.Wait(1.4f);
        // After throwing, a rabbit rests in STATE_END_SHOOTING for between 1.5 s and 1.7 s before
        // it waits again.
        Assert.Equal(enumRabbitState.STATE_END_SHOOTING, rabbit.en_RabbitState);
        GameScene.Wait(0.2f);
        Assert.Equal(enumRabbitState.STATE_WAITING, rabbit.en_RabbitState);
    }

    [Fact]
    public void AFaintedRabbitIsNotCountedAndWakesWithLife25Point1()
    {
        Game.Load();
        ProFile.str_PlayerData.i_FerstPumpkinStart = 1;
        GameScene.Click("ButtonPlayPumpkin");
        Rabbit_Cell rabbit = Game.Rabbits.First(r => r.m_HidingObstacle == null);

        // Two taps take a pumpkin rabbit down (50 - 35.1 - 35.1 = -20.2). In pumpkin mode it
        // faints instead of dying, its collider turns off and it is not removed from the count of
        // 16.
        GameScene.Tap(rabbit.gameObject);
        GameScene.Tap(rabbit.gameObject);
        Assert.Equal(enumRabbitState.STATE_FAINT, rabbit.en_RabbitState);
        Assert.False(rabbit.collider.enabled);
        Assert.Equal(16, Game.Param.iNumRabbitOnTheLevel);
        GameScene.Wait(2.6f);

        // Within 2.6 s it wakes with exactly 25.1 life and can be tapped again.
        Assert.Equal(25.1f, rabbit.fRabbitLife);
        Assert.True(rabbit.collider.enabled);
        Assert.True(rabbit.m_Rabbit.animation.IsPlaying("Wake_up_01"));
    }

    [Fact]
    public void ADeadRabbitIsCountedOnceAndTakesNoMoreTaps()
    {
        Game.Load();
        Game.Play();
        Rabbit_Cell rabbit = Game.Rabbits.First(r => r.m_HidingObstacle == null);

        // Taps only while the collider is on, since a hit or fainting rabbit turns it off, and
        // keeps going until the rabbit is dead.
        Assert.True(Game.WaitUntil(() =>
        {
            if (rabbit.collider.enabled)
                GameScene.Tap(rabbit.gameObject);
            return rabbit.en_RabbitState == enumRabbitState.STATE_DEATH;
        }, 10f));
        int coins = Game.Param.iCoins;
        GameScene.Tap(rabbit.gameObject);
        GameScene.Tap(rabbit.gameObject);

        // A dead rabbit lowers the count from 3 to 2 once. Further taps neither count it again nor
        // pay coins.
        Assert.Equal(2, Game.Param.iNumRabbitOnTheLevel);
        Assert.Equal(1, Game.Param.iNeutralizePabbits);
        Assert.Equal(coins, Game.Param.iCoins);
        Assert.True(rabbit.m_Rabbit.animation.IsPlaying("Dead_01") || rabbit.m_Rabbit.animation.IsPlaying("Dead_02"));
    }

    [Fact]
    public void AJoyfulRabbitPlaysEachOfItsThreeJoyAnimations()
    {
        Game.Load();
        AnimationManager_Rabbit rabbit = Game.Rabbits[0].m_Rabbit;
        HashSet<AnimationClip> played = new HashSet<AnimationClip>();
        for (int i = 0; i < 30; i++)
        {
            // Clears the state before each call so that the set records only the clip this Joy
            // call chose. Thirty draws should reach all three clips.
            rabbit.animationState = null;
            Game.Rabbits[0].Joy();
            played.Add(rabbit.animationState);
        }
        Assert.True(played.SetEquals(new[] { rabbit.EmotionJoy_01, rabbit.EmotionJoy_02, rabbit.EmotionJoy_03 }));
    }
}

public class BulletRules
{
    [Fact]
    public void AFruitBurstsAlongTheForceGivenAndAtRestWithNoSplashVelocity()
    {
        Game.Load();
        foreach (Rabbit_Cell rabbit in Game.Rabbits)
            rabbit.Shoot();
        GameScene.Wait(0.7f);
        Bullet[] fruits = GameObject.FindGameObjectsWithTag("Bullet").Select(b => b.GetComponent<Bullet>()).ToArray();

        // Given a force of (0, 0, -10), the splash emitter gets (0, 0, -1). A fruit at rest burst
        // with no force gets zero splash velocity.
        fruits[0].HitBullet(new Vector3(0f, 0f, -10f));
        fruits[1].rigidbody.velocity = Vector3.zero;
        fruits[1].HitBullet();

        Assert.Equal(new Vector3(0f, 0f, -1f), fruits[0].gameObject.GetComponentsInChildren<ParticleEmitter>()[0].worldVelocity);
        Assert.Equal(Vector3.zero, fruits[1].gameObject.GetComponentsInChildren<ParticleEmitter>()[0].worldVelocity);
    }
}

public class HidingObstacleRules
{
    [Fact]
    public void AFenceAndADisabledObstacleNeverOpen()
    {
        Game.Load();
        HidingObstacle fence = Game.Doors[0];
        HidingObstacle disabled = Game.Doors[1];
        // A fence never opens, and neither does a disabled obstacle: OpenObstacle returns 0, and
        // the fence keeps its collider and does not play the open animation.
        fence.CurentObstacleType = HidingObstacleType.OBSTACLE_FENCE;
        disabled.DisableObstacle();

        Assert.Equal(0, fence.OpenObstacle());
        Assert.Equal(0, disabled.OpenObstacle());
        Assert.True(fence.collider.enabled);
        Assert.False(fence.LeftDoor.animation.IsPlaying("Door_Left_Open_01"));
    }

    [Fact]
    public void AnOpenDoorShutsAfterFiveSecondsAndTakesNoHitsWhileOpen()
    {
        Game.Load();
        HidingObstacle door = Game.Doors[0];

        // OpenObstacle returns 1 when the door opens. A hit while it is open is ignored, so the
        // door keeps its 2 life.
        Assert.Equal(1, door.OpenObstacle());
        door.HitObstacle(1, door.transform.position);
        Assert.Equal(2, door.iLife);
        // The door is still open at 4.9 s and shut again by 5.1 s, with its collider back on and
        // the right door playing its close animation.
        GameScene.Wait(4.9f);
        Assert.False(door.collider.enabled);
        GameScene.Wait(0.2f);

        Assert.True(door.collider.enabled);
        Assert.True(door.RightDoor.animation.IsPlaying("Door_Right_Close_01"));
    }

    [Fact]
    public void ARestoredDoorShowsItsWholePartAgain()
    {
        Game.Load();
        HidingObstacle door = Game.Doors[0];
        // Door parts are indexed by life. Two hits take the door from 2 to 0, so part 0 is shown
        // and part 1 hidden.
        door.HitObstacle(1, door.transform.position);
        door.HitObstacle(1, door.transform.position);
        Assert.True(door.LeftDoorPart[0].activeSelf && !door.LeftDoorPart[1].activeSelf);

        // Restore brings life back to 2, turns the collider on and shows whole part 2 in place of
        // part 0.
        door.Restore();

        Assert.Equal(2, door.iLife);
        Assert.True(door.collider.enabled);
        Assert.True(door.RightDoorPart[2].activeSelf && !door.RightDoorPart[0].activeSelf);
    }
}

public class MenuResultsRules
{
    /// <summary>
    /// Sets the round's totals and opens the results panel before resetting it, because the reset
    /// reads those totals and the panel must be active for its labels to update.
    /// </summary>
    static NGUI_MenuResults Results(int neutralized, int coins)
    {
        Game.Param.iNeutralizePabbits = neutralized;
        Game.Param.iCoins = coins;
        NGUI_MenuResults results = GameScene.Get<NGUI_MenuResults>("PanelResults");
        GameScene.Find("PanelResults").SetActive(true);
        results.ResetPanelMenuResults();
        return results;
    }

    [Fact]
    public void OnlyMoreThan24RabbitsUnlockTheNextLevel()
    {
        Game.Load();
        GameScene.Click("ButtonLevels");
        // 24 rabbits do not unlock the next level and 25 do. Only the first level flag is set, not
        // the second.
        Results(24, 0);
        Assert.Equal(0, ProFile.str_PlayerData.iUnlockLevel_01);

        Results(25, 0);
        Assert.Equal(1, ProFile.str_PlayerData.iUnlockLevel_01);
        Assert.Equal(0, ProFile.str_PlayerData.iUnlockLevel_02);
        GameScene.Click("ButtonLevelForward");
        Assert.False(GameScene.Get<UILabel>("LabelLevelLock").enabled);
    }

    [Fact]
    public void ANewTopScoreOnlyAboveTheOldOne()
    {
        Game.Load();
        // A score equal to the old top (5) is not a new top, so the label stays transparent. 6
        // beats it, shows the label and updates both top-score labels.
        ProFile.str_PlayerData.iScoress = 5;
        Results(5, 0);
        GameScene.Wait(3f);
        Assert.Equal(0f, GameScene.Get<UILabel>("PanelResultsNewTop").alpha);
        Assert.Equal("5", Game.Label("PanelResultsTopScore"));

        Results(6, 0);
        GameScene.Wait(3f);
        Assert.Equal(1f, GameScene.Get<UILabel>("PanelResultsNewTop").alpha);
        Assert.Equal("6", Game.Label("PanelResultsTopScore"));
        Assert.Equal("6", Game.Label("LabelTopScores"));
    }

    [Fact]
    public void TheCountUpEndsOnTheTotals()
    {
        Game.Load();
        ProFile.str_PlayerData.iCoins = 100;
        // The count-up ends at 20 rabbits and 100 + 17 = 117 coins. The round's LabelCoins drops
        // to 0 once the coins are moved into the profile.
        Results(20, 17);

        GameScene.Wait(4f);

        Assert.Equal("20", Game.Label("PanelResultsScore"));
        Assert.Equal("117", Game.Label("PanelResultsCoins"));
        Assert.Equal("0", Game.Label("LabelCoins"));
        Assert.Equal(117, ProFile.str_PlayerData.iCoins);
    }

    [Fact]
    public void PumpkinResultsKeepTheTopPumpkinsApart()
    {
        Game.Load();
        // In pumpkin mode the top pumpkin count is kept in iTopPumpkin and the Ad_Reserv_05 pref,
        // and the rabbit top score stays 0.
        Game.Param.en_GameMode = enumGameMode.GAME_MODE_PUMPKIN;
        Game.Param.iNeutralizePumpkin = 7;
        GameScene.Find("PanelPumpkinResults").SetActive(true);
        GameScene.Get<NGUI_MenuResults>("PanelPumpkinResults").ResetPanelMenuResults();
        Assert.Equal("0", Game.Label("PanelPumpkinResultsTopScore"));

        GameScene.Wait(3f);

        Assert.Equal("7", Game.Label("PanelPumpkinResultsScore"));
        Assert.Equal("7", Game.Label("PanelPumpkinResultsTopScore"));
        Assert.Equal(7, ProFile.str_PlayerData.iTopPumpkin);
        Assert.Equal(0, ProFile.str_PlayerData.iScoress);
        Assert.Equal("7", Game.Pref("Ad_Reserv_05"));
    }
}

public class MarketAndLevelRules
{
    [Fact]
    public void NothingIsBoughtWithTooFewCoinsWithFullLifeOrAtTheTopBoost()
    {
        Game.Load();
        GameScene.Click("ButtonMarket");
        // 9 coins are one short of a 10-coin life. A full life (4) refuses the purchase, and boost
        // level 5 offers no further step, so 100 coins remain.
        ProFile.str_PlayerData.iCoins = 9;
        Game.Param.iLifePoint = 3;
        GameScene.Click("ButtonBuyLife");
        Assert.Equal(3, Game.Param.iLifePoint);

        ProFile.str_PlayerData.iCoins = 100;
        Game.Param.iLifePoint = 4;
        GameScene.Click("ButtonBuyLife");
        ProFile.str_PlayerData.iDifficult = 5;
        GameScene.Click("ButtonBoost");

        Assert.Equal(100, ProFile.str_PlayerData.iCoins);
        Assert.Equal(4, Game.Param.iLifePoint);
        Assert.Equal(5, ProFile.str_PlayerData.iDifficult);
    }

    [Fact]
    public void BrowsingForwardWrapsAndALockedOrTheCurrentLevelOffersNoSelect()
    {
        Game.Load();
        GameScene.Click("ButtonLevels");
        Assert.False(Game.Shown("ButtonSelectLevel"));

        // Levels run Garden, Forest, a third level and Hills. The fourth step forward wraps back
        // to Garden.
        for (int i = 0; i < 3; i++)
            GameScene.Click("ButtonLevelForward");
        Assert.Equal("Hills", Game.Label("LabelLevelName"));
        Assert.True(GameScene.Get<UILabel>("LabelLevelLock").enabled);
        Assert.False(Game.Shown("ButtonSelectLevel"));
        GameScene.Click("ButtonLevelForward");

        Assert.Equal("Garden", Game.Label("LabelLevelName"));
        // Garden is the current level, so it offers no Select. Only its own level sprite is shown.
        Assert.False(Game.Shown("ButtonSelectLevel"));
        Assert.True(GameScene.Get<UISprite>("LevelSprite0").enabled && !GameScene.Get<UISprite>("LevelSprite3").enabled);
    }

    [Fact]
    public void ALevelCostingMoreThanTheCoinsIsNotBought()
    {
        Game.Load();
        // Forest costs 50, so 49 coins buy nothing and the current level stays 0.
        ProFile.str_PlayerData.iCoins = 49;
        GameScene.Click("ButtonLevels");
        GameScene.Click("ButtonLevelForward");

        GameScene.Click("ButtonBuyLevel");

        Assert.Equal(49, ProFile.str_PlayerData.iCoins);
        Assert.Equal(0, ProFile.str_PlayerData.iCurentLevel);
    }
}

public class PanelRules
{
    [Fact]
    public void ClosingBringsBackTheSecondRememberedPanelBeforeTheFirst()
    {
        Game.Load();
        // Opening Market from Levels remembers both Levels and the main menu. Closing Market
        // returns to Levels first, and closing Levels then returns to the main menu.
        GameScene.Click("ButtonLevels");
        GameScene.Click("ButtonLevelsMarket");
        Assert.True(Game.Shown("PanelMarket") && !Game.Shown("PanelLevels"));

        GameScene.Click("ButtonMarketClose");
        Assert.True(Game.Shown("PanelLevels") && !Game.Shown("PanelMainMenu"));
        GameScene.Click("ButtonLevelsClose");
        Assert.True(Game.Shown("PanelMainMenu") && !Game.Shown("PanelLevels"));
    }
}

public class MusicRules
{
    [Fact]
    public void MusicFadesOutToAStopThenFadesInFromSilence()
    {
        Game.Load();
        AudioSource source = Music.instance.MusicSource;

        // With no track to play, the music fades to silence over about a second (0.1 to 0.2
        // halfway) and then stops.
        Music.instance.PlayMusic(enumMusikType.MUSIK_NULL, enumMusikType.MUSIK_NULL);
        GameScene.Wait(0.5f);
        Assert.InRange(source.volume, 0.1f, 0.2f);
        GameScene.Wait(0.5f);
        Assert.Equal(0f, source.volume);
        Assert.False(source.isPlaying);

        // A new track starts at volume 0 and fades up to the 0.3 music volume over about a second.
        Music.instance.PlayMusic(enumMusikType.MUSIK_THEME_2, enumMusikType.MUSIK_NULL);
        Assert.Equal(0f, source.volume);
        Assert.Equal("MUSIK_THEME_2", source.clip.name);
        GameScene.Wait(0.5f);
        Assert.InRange(source.volume, 0.1f, 0.2f);
        GameScene.Wait(0.5f);
        Assert.Equal(0.3f, source.volume, 3);
    }
}
