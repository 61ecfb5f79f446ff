/*
 * Drives the game through whole player journeys, one xUnit fact each. Every fact begins with
 * Game.Load and then acts as a player would: GameScene.Click presses named buttons, GameScene.Tap
 * taps scene objects, and GameScene.Wait, Engine.Step and Game.WaitUntil move simulated time
 * forward. Assertions then read panels, labels, saved prefs, sounds and the shared singletons
 * EnvironManager.instace, Music.instance and ProFile.str_PlayerData. Because those singletons
 * carry state from one step to the next, the order of writes, clicks and waits within a fact
 * decides what each assertion sees. Game.Restart is used to check what a new start reads back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of shared/JOBS.md, started from the example scene as a player reaches it.
public class JobTests
{
    [Fact]
    public void LoadBuildsTheProfilesLevelWithThreeRabbitsAndFillsTheMenus()
    {
        Game.Load();

        // On a fresh profile the starting level is Land_0, so its name is Garden. Three rabbits
        // stand on distinct positions, every door starts with two life points, and the menu music
        // is playing.
        Assert.Equal("1", Game.Pref("MoonShineRabbit_Ver"));
        Assert.Equal("Land_0(Clone)", EnvironManager.instace.m_CurentLandLevel.name);
        Assert.Equal(3, Game.Rabbits.Select(r => r.transform.position).Distinct().Count());
        Assert.All(Game.Doors, d => Assert.True(d.collider.enabled && d.iLife == 2));
        Assert.True(Music.instance.MusicSource.isPlaying);
        Assert.Equal("MUSIK_MENU", Music.instance.MusicSource.clip.name);
        Assert.Equal("0", Game.Label("LabelTopScores"));
        Assert.Equal("3", Game.Label("LabelMarketKeys"));
        Assert.Equal("Garden", Game.Label("LabelLevelName"));
        // The music slider should start at 0.3. MusicRules expects the same figure as the resting
        // music volume.
        Assert.Equal(0.3f, GameScene.Get<UISlider>("SliderMusic").value, 3);
        Assert.True(Game.Shown("PanelMainMenu"));
        Assert.False(Game.Shown("PanelGameBar"));
    }

    [Fact]
    public void TapToPlayShowsTheHelpOnAFirstStartWithThemeMusicAndNoBanner()
    {
        Game.Load();
        // The banner is shown on purpose before Play is pressed, so the final assertion proves
        // that starting a round hides it.
        GameScene.Find("AdMob").GetComponent<AdMob_Banner>().ShowBanner();

        GameScene.Click("ButtonPlay");
        GameScene.Wait(2f);

        // On a first start the help panel opens over the game bar, and play stays stopped until
        // the help is closed.
        Assert.True(Game.Shown("PanelHelp") && Game.Shown("PanelGameBar") && Game.Shown("PanelRabbitsScores"));
        Assert.False(Game.Shown("PanelMainMenu") || Game.Shown("PanelPumpkinScores"));
        Assert.False(Game.Param.isPlaying);
        Assert.Equal("MUSIK_THEME_1", Music.instance.MusicSource.clip.name);
        Assert.False(GameScene.Find("AdMob").GetComponent<AdMob_Banner>().isShown);
    }

    [Fact]
    public void PumpkinModeResetsTheLevelWithSixteenPumpkinRabbits()
    {
        Game.Load();
        // With i_FerstPumpkinStart already at 1 the pumpkin help is skipped, so play begins at
        // once and PanelHelp stays hidden.
        ProFile.str_PlayerData.i_FerstPumpkinStart = 1;

        GameScene.Click("ButtonPlayPumpkin");

        Assert.True(Game.Param.isPlaying);
        Assert.False(Game.Shown("PanelHelp"));
        Assert.True(Game.Shown("PanelPumpkinScores"));
        // Pumpkin mode fills the level with 16 rabbits regardless of progress, and all 16 must be
        // Rabbit_Pumpkin clones on distinct positions.
        Assert.Equal(16, Game.Param.iNumRabbitOnTheLevel);
        Assert.All(EnvironManager.instace.m_CrazyRabbit, r => Assert.Equal("Rabbit_Pumpkin(Clone)", r.name));
        Assert.Equal(16, Game.Rabbits.Select(r => r.transform.position).Distinct().Count());
    }

    [Fact]
    public void ClosingTheHelpStartsPlayAndRemembersTheFirstStart()
    {
        Game.Load();
        GameScene.Click("ButtonPlay");

        // Closing the help both starts play and sets i_FerstStart to 1, so a later start should
        // not show the help again.
        GameScene.Click("ButtonCloseHelp");

        Assert.True(Game.Param.isPlaying);
        Assert.False(Game.Shown("PanelHelp"));
        Assert.Equal(1, ProFile.str_PlayerData.i_FerstStart);
    }

    [Fact]
    public void ARabbitOpensItsDoorKicksAndThrowsItsFruitAtThePlayer()
    {
        Game.Load();
        Game.Play();

        // The first wave is expected close to one second after play starts (see the wave timing
        // rule), so 1.2 s leaves a margin for the first rabbit to leave STATE_WAITING.
        Assert.True(Game.WaitUntil(() => Game.Rabbits.Any(r => r.en_RabbitState != enumRabbitState.STATE_WAITING), 1.2f));
        Rabbit_Cell shooter = Game.Rabbits.First(r => r.en_RabbitState != enumRabbitState.STATE_WAITING);
        // Only a rabbit behind a door has an obstacle. When it shoots, its door collider turns off
        // and the left door plays its open animation.
        if (shooter.m_HidingObstacle != null)
        {
            Assert.False(shooter.m_HidingObstacle.collider.enabled);
            Assert.True(shooter.m_HidingObstacle.LeftDoor.animation.IsPlaying("Door_Left_Open_01"));
        }
        Assert.True(Game.WaitUntil(() => GameObject.FindGameObjectsWithTag("Bullet").Length > 0, 1f));
        Assert.True(shooter.m_Rabbit.animation.IsPlaying("Kick_01"));
        Assert.True(Game.Played(enumSoundType.SOUND_RABBIT_SHOT));
        Rigidbody fruit = GameObject.FindGameObjectsWithTag("Bullet")[0].rigidbody;
        // A thrown fruit moves toward the player, so its z velocity is negative, and it rises, so
        // its y velocity is positive.
        Assert.True(fruit.velocity.z < 0f && fruit.velocity.y > 0f);
        // Lives start at 4, so any value below 4 means a fruit reached the player within three
        // seconds.
        Assert.True(Game.WaitUntil(() => Game.Param.iLifePoint < 4, 3f));
    }

    [Fact]
    public void FruitThatHitsThePlayerTakesALifeShakesTheCameraAndBursts()
    {
        Game.Load();
        Game.Play();

        // Waits for the first hit, which takes lives from 4 to 3. The extra frame lets the hit's
        // effects settle before they are checked.
        Assert.True(Game.WaitUntil(() => Game.Param.iLifePoint == 3, 5f));
        Engine.Step(GameScene.FrameTime);

        // A fruit that has hit something has its collider disabled, which is how the burst fruit
        // is told apart from those still flying.
        Bullet fruit = GameObject.FindGameObjectsWithTag("Bullet").Select(b => b.GetComponent<Bullet>()).First(b => !b.collider.enabled);
        Assert.False(fruit.renderer.enabled);
        Assert.True(fruit.partsInnerRoot.activeSelf);
        // On a burst the fruit's renderer is hidden and its inner parts turn active and
        // non-kinematic, so physics scatters them.
        Assert.True(fruit.partsTransform.All(p => !p.rigidbody.isKinematic));
        Assert.True(fruit.transform.Find("SplashEffect").GetComponent<ParticleEmitter>().particleCount > 0);
        Assert.True(GameScene.Get<MainCamera>("MainCamera").Shaking);
        Assert.NotNull(GameObject.Find("Effect_Boom(Clone)"));
        Assert.True(Game.Played(enumSoundType.SOUND_HIT_TO_PLAYER_01) || Game.Played(enumSoundType.SOUND_HIT_TO_PLAYER_02));
        // Life sprites are named by life count. With 3 lives left, Life4 is hidden and Life3 is
        // still shown.
        Assert.False(GameScene.Get<UISprite>("Life4").enabled);
        Assert.True(GameScene.Get<UISprite>("Life3").enabled);
        // After 2.1 s the burst fruit is expected to be inactive in the hierarchy.
        GameScene.Wait(2.1f);
        Assert.False(fruit.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ATapOnARabbitOutOfCoverHitsIt()
    {
        Game.Load();
        Game.Play();
        // Uses a rabbit without a door so that the tap reaches the rabbit itself and not an
        // obstacle.
        Rabbit_Cell rabbit = Game.Rabbits.First(r => r.m_HidingObstacle == null);

        GameScene.Tap(rabbit.gameObject);

        // A rabbit starts with 50 life and a tap takes 35.1, which leaves 14.9. The hit also earns
        // one coin and shows it on LabelCoins.
        Assert.Equal(50f - 35.1f, rabbit.fRabbitLife, 3);
        Assert.Equal(1, Game.Param.iCoins);
        Assert.Equal("1", Game.Label("LabelCoins"));
        Assert.NotNull(GameObject.Find("Effect_HitRabbit(Clone)"));
        Assert.Equal(enumRabbitState.STATE_HIT, rabbit.en_RabbitState);
        // STATE_HIT lasts under 0.65 s before the rabbit returns to STATE_WAITING.
        GameScene.Wait(0.65f);
        Assert.Equal(enumRabbitState.STATE_WAITING, rabbit.en_RabbitState);
    }

    [Fact]
    public void ATapOnAShutDoorBreaksAPartAndSparesTheRabbitBehindIt()
    {
        Game.Load();
        Game.Play();
        Rabbit_Cell rabbit = Game.Rabbits.First(r => r.m_HidingObstacle != null);
        HidingObstacle door = rabbit.m_HidingObstacle;

        // While the door is shut the tap hits the door. Its life drops from 2 to 1, door part 1
        // replaces whole part 2, and the rabbit keeps its 50 life.
        GameScene.Tap(rabbit.gameObject);

        Assert.Equal(1, door.iLife);
        Assert.True(door.LeftDoorPart[1].activeSelf && !door.LeftDoorPart[2].activeSelf);
        Assert.True(Game.Played(enumSoundType.SOUND_TAP_TO_WOOD));
        Assert.Equal(50f, rabbit.fRabbitLife);
        // The second tap takes the door's last life and disables its collider. Only the third tap
        // reaches the rabbit and costs it 35.1.
        GameScene.Tap(rabbit.gameObject);
        Assert.False(door.collider.enabled);
        Assert.True(Game.Played(enumSoundType.SOUND_TAP_TO_WOOD_DESTROY));
        GameScene.Tap(rabbit.gameObject);
        Assert.Equal(50f - 35.1f, rabbit.fRabbitLife, 3);
    }

    [Fact]
    public void ATapOnAFruitInFlightBurstsItAndCountsItInPumpkinMode()
    {
        Game.Load();
        ProFile.str_PlayerData.i_FerstPumpkinStart = 1;
        GameScene.Click("ButtonPlayPumpkin");
        // Picks a fruit that has flown below z = 8, which is taken as within the player's reach.
        Assert.True(Game.WaitUntil(() => GameObject.FindGameObjectsWithTag("Bullet").Any(b => b.transform.position.z < 8f), 5f));
        GameObject fruit = GameObject.FindGameObjectsWithTag("Bullet").First(b => b.transform.position.z < 8f);

        GameScene.Tap(fruit);

        Assert.False(fruit.collider.enabled);
        // In pumpkin mode a fruit burst by a tap counts toward iNeutralizePumpkin and
        // LabelPumpkins.
        Assert.Equal(1, Game.Param.iNeutralizePumpkin);
        Assert.Equal("1", Game.Label("LabelPumpkins"));
        Assert.True(Game.Played(enumSoundType.SOUND_HIT_TO_PUMPKIN_01) || Game.Played(enumSoundType.SOUND_HIT_TO_PUMPKIN_02));
    }

    [Fact]
    public void ACompletedLevelCountsUpTheResultsSavesThemAndPlaysTheNextLevel()
    {
        Game.Load();
        Game.Play();

        // After every rabbit is killed the results panel must still be hidden at 2.4 s and shown
        // by 6.4 s.
        Game.KillAll();
        GameScene.Wait(2.4f);
        Assert.False(Game.Shown("PanelResults"));
        GameScene.Wait(4f);

        Assert.True(Game.Shown("PanelResults") && GameScene.Get<UILabel>("PanelResultsPlay").enabled);
        // Three rabbits were killed, so the score is 3. It beats the empty top score, so the "new
        // top" label is fully opaque.
        Assert.Equal("3", Game.Label("PanelResultsScore"));
        Assert.Equal(ProFile.str_PlayerData.iCoins.ToString(), Game.Label("PanelResultsCoins"));
        Assert.Equal(1f, GameScene.Get<UILabel>("PanelResultsNewTop").alpha);
        // The score and completed-level count are saved to prefs at once, which is what Restart
        // later reads.
        Assert.Equal("3", Game.Pref("Ad_iScoress"));
        Assert.Equal("1", Game.Pref("Ad_iCompliteLevel"));

        GameScene.Click("ButtonResultPlay");

        Assert.False(Game.Shown("PanelResults"));
        Assert.True(Game.Param.isPlaying);
        // The next round has one completed level, so it places 3 + 1 = 4 rabbits.
        Assert.Equal(4, Game.Param.iNumRabbitOnTheLevel);
    }

    [Fact]
    public void GameOverShowsTheResultsWithOkSavesTheFailAndOkGoesBackToTheMenu()
    {
        Game.Load();
        Game.Play();

        // Without taps the rabbits wear the player down. Within 30 s lives must fall below 1, and
        // one frame later play stops.
        Assert.True(Game.WaitUntil(() => Game.Param.iLifePoint < 1, 30f));
        Engine.Step(GameScene.FrameTime);
        Assert.False(Game.Param.isPlaying);
        // The results panel appears between 1.9 s and 2.1 s after game over.
        GameScene.Wait(1.9f);
        Assert.False(Game.Shown("PanelResults"));
        GameScene.Wait(0.2f);

        Assert.True(Game.Shown("PanelResults") && GameScene.Get<UILabel>("PanelResultsOk").enabled);
        // A lost game raises iGameFail to 1 and saves it. That is why the return to the menu
        // resets the level to 3 rabbits and 4 lives.
        Assert.Equal(1, ProFile.str_PlayerData.iGameFail);
        Assert.Equal("1", Game.Pref("Ad_iUseCurSl"));
        Assert.True(GameScene.Find("AdMob").GetComponent<AdMob_Interstitial>().isShown);

        // On a failed game the same button shows Ok and leads back to the main menu, bringing back
        // the banner and the menu music.
        GameScene.Click("ButtonResultPlay");
        GameScene.Wait(2f);

        Assert.True(Game.Shown("PanelMainMenu"));
        Assert.False(Game.Shown("PanelResults") || Game.Shown("PanelGameBar"));
        Assert.True(GameScene.Find("AdMob").GetComponent<AdMob_Banner>().isShown);
        Assert.Equal("MUSIK_MENU", Music.instance.MusicSource.clip.name);
        Assert.Equal(4, Game.Param.iLifePoint);
        Assert.Equal(3, Game.Param.iNumRabbitOnTheLevel);
    }

    [Fact]
    public void PauseStopsTimeContinueRestartsItAndTheMainMenuButtonLeavesTheGame()
    {
        Game.Load();
        Game.Play();

        GameScene.Click("ButtonPause");
        // Stores the wave timer while paused. With timeScale at 0 it must not count down; after
        // Continue it must have dropped.
        float wave = EnvironManager.instace.fShotTimeWave01;
        GameScene.Wait(1f);

        Assert.True(Game.Shown("PanelPause") && !Game.Shown("PanelGameBar"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(wave, EnvironManager.instace.fShotTimeWave01);

        GameScene.Click("ButtonContinue");
        GameScene.Wait(0.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(EnvironManager.instace.fShotTimeWave01 < wave);
        Assert.True(Game.Shown("PanelGameBar") && !Game.Shown("PanelPause"));

        GameScene.Click("ButtonPause");
        // Leaving from pause must restore timeScale to 1, or the menu would stay frozen.
        GameScene.Click("ButtonMainMenu");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Game.Shown("PanelMainMenu") && !Game.Shown("PanelPause") && !Game.Shown("PanelGameBar"));
    }

    [Fact]
    public void MenuButtonsOpenCloseAndChangePanels()
    {
        Game.Load();
        GameScene.Click("ButtonOptions");
        Assert.True(Game.Shown("PanelOptions") && !Game.Shown("PanelMainMenu"));
        // Sets the volume directly so that closing Options can be shown to save it to the
        // Ad_dMusicVol pref.
        ProFile.str_ProFileData.OPTONS_dMusicVol = 0.5f;

        GameScene.Click("ButtonOptionsClose");
        Assert.True(Game.Shown("PanelMainMenu") && !Game.Shown("PanelOptions"));
        Assert.Equal("0.5", Game.Pref("Ad_dMusicVol"));

        // Activates both panels by hand to show that ButtonCloseAll hides every open panel and
        // falls back to the main menu.
        GameScene.Find("PanelPause").SetActive(true);
        GameScene.Find("PanelResults").SetActive(true);
        GameScene.Click("ButtonCloseAll");
        Assert.False(Game.Shown("PanelPause") || Game.Shown("PanelResults"));
        Assert.True(Game.Shown("PanelMainMenu"));

        GameScene.Click("ButtonMoreGames");
        Assert.Equal("https://example.com/moonshine-rabbit", Application.openedURL);
        GameScene.Click("ButtonQuit");
        // Application.openedURL and quitRequested record the requests, so nothing is actually
        // opened and the run does not quit.
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheMarketSellsALifePointAndABoostForCoins()
    {
        Game.Load();
        // Starting from 100 coins, a life and one boost step leave 70. The later steps show a life
        // costs 10 (10 coins to 0 lives more) and this boost step costs 20, so 100 - 10 - 20 = 70.
        ProFile.str_PlayerData.iCoins = 100;
        Game.Param.iLifePoint = 3;
        GameScene.Click("ButtonMarket");

        GameScene.Click("ButtonBuyLife");
        GameScene.Click("ButtonBoost");
        Engine.Step(GameScene.FrameTime);

        Assert.Equal(4, Game.Param.iLifePoint);
        // The bought life is written into the profile as iCurentLife as well as the round's life
        // points.
        Assert.Equal(4, ProFile.str_PlayerData.iCurentLife);
        Assert.Equal(1, ProFile.str_PlayerData.iDifficult);
        Assert.Equal(70, ProFile.str_PlayerData.iCoins);
        Assert.Equal("70", Game.Label("LabelMarketCoins"));
        Assert.Equal("3", Game.Label("LabelMarketKeys"));
        // At iDifficult 1 the boost slider should read 2/6, about 0.3333.
        Assert.Equal(2f / 6f, GameScene.Get<UISlider>("SliderBoost").value, 4);

        // A second life purchase is refused at full life (4), so the coins stay at 70.
        GameScene.Click("ButtonBuyLife");
        Assert.Equal(70, ProFile.str_PlayerData.iCoins);

        ProFile.str_PlayerData.iCoins = 10;
        Game.Param.iLifePoint = 3;
        GameScene.Click("ButtonBuyLife");
        Assert.Equal(4, Game.Param.iLifePoint);
        // Exactly 20 coins buys the boost step from 1 to 2 and leaves none.
        ProFile.str_PlayerData.iCoins = 20;
        GameScene.Click("ButtonBoost");
        Assert.Equal(2, ProFile.str_PlayerData.iDifficult);
        Assert.Equal(0, ProFile.str_PlayerData.iCoins);
    }

    [Fact]
    public void LevelSelectBrowsesBuysAndSelectsALevel()
    {
        Game.Load();
        // Forest costs 50 coins, so 60 leaves 10, and the new balance is saved to Ad_iCoins.
        ProFile.str_PlayerData.iCoins = 60;
        GameScene.Click("ButtonLevels");

        GameScene.Click("ButtonLevelForward");
        Assert.Equal("Forest", Game.Label("LabelLevelName"));
        Assert.True(GameScene.Get<UILabel>("LabelLevelLock").enabled);
        Assert.False(Game.Shown("ButtonSelectLevel"));

        GameScene.Click("ButtonBuyLevel");
        Engine.Step(GameScene.FrameTime);
        Assert.False(GameScene.Get<UILabel>("LabelLevelLock").enabled);
        Assert.Equal(10, ProFile.str_PlayerData.iCoins);
        Assert.Equal("10", Game.Pref("Ad_iCoins"));

        // After Restart the bought level Land_1 is loaded, so buying a level also makes it
        // current.
        Game.Restart();
        Assert.Equal("Land_1(Clone)", EnvironManager.instace.m_CurentLandLevel.name);
        GameScene.Click("ButtonLevels");
        Assert.Equal("Forest", Game.Label("LabelLevelName"));
        Assert.False(GameScene.Get<UILabel>("LabelLevelLock").enabled);
        // Going back to Garden offers Select because Garden is unlocked and is no longer the
        // current level.
        GameScene.Click("ButtonLevelBack");
        Assert.True(Game.Shown("ButtonSelectLevel"));
        GameScene.Click("ButtonSelectLevel");
        Engine.Step(GameScene.FrameTime);

        Assert.Equal("Land_0(Clone)", EnvironManager.instace.m_CurentLandLevel.name);
        Assert.Equal("0", Game.Pref("Ad_CurLevel"));
    }

    [Fact]
    public void OptionSlidersSetTheVolumesAndClosingSavesThem()
    {
        Game.Load();
        GameScene.Click("ButtonOptions");

        GameScene.Get<UISlider>("SliderMusic").value = 0.8f;
        // Setting UISlider.value alone does not notify listeners, so OnValueChange is sent by hand
        // as the slider would do.
        GameScene.Find("SliderMusic").SendMessage("OnValueChange");
        GameScene.Get<UISlider>("SliderSound").value = 0.25f;
        GameScene.Find("SliderSound").SendMessage("OnValueChange");
        GameScene.Click("ButtonOptionsClose");

        Assert.Equal(0.8f, Music.instance.MusicSource.volume);
        Assert.Equal(0.25f, NGUITools.soundVolume);
        SoundManager.instance.PlaySound(enumSoundType.SOUND_MENU_TOGLE);
        // PlaySound plays at the sound volume, so the last recorded clip volume is 0.25.
        Assert.Equal(0.25f, AudioSource.playedAtPoint.Last().Value);
        Game.Restart();
        Assert.Equal(0.8f, GameScene.Get<UISlider>("SliderMusic").value, 4);
        Assert.Equal(0.25f, NGUITools.soundVolume, 4);
    }

    [Fact]
    public void MusicFadesFromTheMenuTrackToTheThemeAndSoundsPlayAtTheSoundVolume()
    {
        Game.Load();

        // The first argument is the next track. The current menu track fades out before the
        // switch: at 0.25 s the menu clip still plays at a lowered volume, and by 0.6 s the theme
        // has taken over.
        Music.instance.PlayMusic(enumMusikType.MUSIK_THEME_1, enumMusikType.MUSIK_NULL);
        GameScene.Wait(0.25f);
        Assert.Equal("MUSIK_MENU", Music.instance.MusicSource.clip.name);
        Assert.InRange(Music.instance.MusicSource.volume, 0.05f, 0.25f);
        GameScene.Wait(0.35f);
        Assert.Equal("MUSIK_THEME_1", Music.instance.MusicSource.clip.name);
        GameScene.Wait(1f);
        // The new track fades back in to the music volume of 0.3.
        Assert.Equal(0.3f, Music.instance.MusicSource.volume, 3);
        Assert.True(Music.instance.MusicSource.isPlaying);

        // The second argument names a track expected to follow. After THEME_2 has played for about
        // 190 s, THEME_1 is heard again.
        Music.instance.PlayMusic(enumMusikType.MUSIK_THEME_2, enumMusikType.MUSIK_THEME_1);
        GameScene.Wait(4.5f);
        Assert.Equal("MUSIK_THEME_2", Music.instance.MusicSource.clip.name);
        GameScene.Wait(190f);
        Assert.Equal("MUSIK_THEME_1", Music.instance.MusicSource.clip.name);

        SoundManager.instance.PlaySound(enumSoundType.SOUND_COUNTER);
        Assert.Equal("SOUND_COUNTER", AudioSource.playedAtPoint.Last().Key.name);
        // With no sound change the last clip plays at 0.6, taken here as the starting sound
        // volume.
        Assert.Equal(0.6f, AudioSource.playedAtPoint.Last().Value, 4);
    }

    [Fact]
    public void TheProfileSavedComesBackOnTheNextStart()
    {
        Game.Load();
        ProFile.str_PlayerData.iCoins = 42;
        ProFile.str_PlayerData.iCurentLevel = 2;
        ProFile.str_ProFileData.OPTONS_dSoundVol = 0.4f;
        // The player data and the profile options are saved by separate calls, and both are needed
        // for every checked value to survive Restart.
        ProFile.SaveCurentPlayer();
        ProFile.SaveProFile();

        Game.Restart();

        Assert.Equal(42, ProFile.str_PlayerData.iCoins);
        Assert.Equal(2, ProFile.str_PlayerData.iCurentLevel);
        Assert.Equal(0.4f, (float)ProFile.str_ProFileData.OPTONS_dSoundVol, 4);
        // The saved iCurentLevel of 2 decides which land is loaded, so Land_2 appears.
        Assert.Equal("Land_2(Clone)", EnvironManager.instace.m_CurentLandLevel.name);
    }

    [Fact]
    public void TheSceneryMoves()
    {
        Game.Load();
        Vector2 offset = GameScene.Find("WaterFall").renderer.material.GetTextureOffset("_MainTex");

        // 2.1 s is long enough for the waterfall texture to scroll, the billboard sign to turn to
        // the camera and a cannonball to spawn.
        GameScene.Wait(2.1f);

        Assert.True(GameScene.Find("WaterFall").renderer.material.GetTextureOffset("_MainTex").x > offset.x);
        Vector3 toCamera = (GameScene.Find("MainCamera").transform.position - GameScene.Find("Sign").transform.position).normalized;
        // A dot product above 0.999 means the sign's forward axis points almost exactly at the
        // camera.
        Assert.True(Vector3.Dot(GameScene.Find("Sign").transform.forward, toCamera) > 0.999f);
        Assert.Equal(30, Application.targetFrameRate);
        Rigidbody ball = GameObject.Find("CannonBall(Clone)").rigidbody;
        Assert.True(ball.velocity.z > 19f);

        MainCamera shaker = GameScene.Get<MainCamera>("MainCamera");
        Vector3 rest = shaker.transform.position;
        // DoShake moves the camera on the next frame. Within 0.5 s the shake ends and the camera
        // is back exactly at its rest position.
        shaker.DoShake();
        Engine.Step(GameScene.FrameTime);
        Assert.NotEqual(rest, shaker.transform.position);
        GameScene.Wait(0.5f);
        Assert.False(shaker.Shaking);
        Assert.Equal(rest, shaker.transform.position);
    }
}
