// The start: loads the scene, runs it at 30 frames a second and plays one level as a first-time player would.
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        GameScene.Load();
        Console.WriteLine("Main menu; top scores " + GameScene.Get<UILabel>("LabelTopScores").text + ", top pumpkins " + GameScene.Get<UILabel>("LabelTopPumpkin").text);
        GameScene.Click("ButtonPlay");
        // One Engine.Step runs a frame of Starts, Updates and physics after the click, and only
        // then is the help panel's active flag read.
        Engine.Step(GameScene.FrameTime);
        if (GameScene.Find("PanelHelp").activeSelf)
        {
            Console.WriteLine("Help shown; closing it");
            GameScene.Click("ButtonCloseHelp");
        }

        GameObject results = GameScene.Find("PanelResults");
        string shown = "";
        float tapDelay = 0f;
        // The loop makes at most 9000 passes (30 × 300). It ends sooner once the results panel is
        // active or Application.Quit has set quitRequested.
        for (int frame = 0; frame < 30 * 300 && !results.activeSelf && !Application.quitRequested; frame++)
        {
            string bar = Bar();
            // A status line is printed only when the bar text differs from the last one, so an
            // unchanged status prints once.
            if (bar != shown)
                Console.WriteLine(string.Format("{0,6:F2}s  {1}", Time.time, bar));
            shown = bar;
            // tapDelay drops by one frame time on each pass. After a tap it is set to 0.8, so no
            // rabbit is looked for again until 0.8 seconds of frame time have gone by.
            tapDelay -= GameScene.FrameTime;
            GameObject target = tapDelay <= 0f ? RabbitOutOfCover() : null;
            // A pass that taps does not call Engine.Step here; only a pass without a tap advances
            // the frame in this loop.
            if (target != null)
            {
                GameScene.Tap(target);
                tapDelay = 0.8f;
            }
            else
            {
                Engine.Step(GameScene.FrameTime);
            }
        }

        if (results.activeSelf)
        {
            GameScene.Wait(3f);
            Console.WriteLine(Bar());
            Console.WriteLine("Results: score " + GameScene.Get<UILabel>("PanelResultsScore").text
                + ", coins " + GameScene.Get<UILabel>("PanelResultsCoins").text
                + ", top score " + GameScene.Get<UILabel>("PanelResultsTopScore").text
                + (GameScene.Get<UILabel>("PanelResultsNewTop").alpha > 0f ? " (new top score)" : "")
                + (GameScene.Get<UILabel>("PanelResultsPlay").enabled ? "; level complete, Play" : "; game over, OK"));
        }
        return 0;
    }

    static string Bar()
    {
        int life = 0;
        // Counts the enabled sprites Life1 to Life4, so life runs from 0 to 4.
        for (int i = 1; i <= 4; i++)
        {
            if (GameScene.Get<UISprite>("Life" + i).enabled)
                life++;
        }
        return "rabbits " + GameScene.Get<UILabel>("LabelRabbits").text + ", neutralized " + GameScene.Get<UILabel>("LabelNeutralized").text
            + ", coins " + GameScene.Get<UILabel>("LabelCoins").text + ", life " + life;
    }

    // A rabbit still standing whose door is open or gone.
    static GameObject RabbitOutOfCover()
    {
        foreach (GameObject rabbit in EnvironManager.instace.m_CrazyRabbit)
        {
            HidingObstacle door = rabbit.GetComponent<Rabbit_Cell>().m_HidingObstacle;
            if (rabbit.collider.enabled && (door == null || !door.collider.enabled))
                return rabbit;
        }
        return null;
    }
}
