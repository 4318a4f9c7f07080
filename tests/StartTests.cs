/*
 * Checks the menu scene and the scene dressing through the Game and Host helpers. Every fact
 * starts from Game.Start, which loads the menu, directly or through Game.Level1. Each then taps,
 * clicks or waits and reads Engine.LoadedLevel, PlayerPrefs, label and sprite state or transforms.
 * The last fact also captures standard error for its whole run and fails if the captured text
 * contains Error.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu, the tap-to-play image, Retry and Menu, the scene dressing.</summary>
public class StartTests
{
    [Fact]
    public void MenuIntroSlidesInStopsTimeShowsLogoAndTapTextThenATapOpensLevel1()
    {
        Game.Start();
        // TapToPlay is switched off so that taps reach the intro instead of the blinking image.
        Game.Get<BlinkImag>("TapToPlay").gameObject.SetActive(false);
        Host.Wait(1f);
        float z = Engine.Find("MenuAnim").transform.position.z;
        Assert.InRange(z, 0.1f, 11f);
        // A tap during the intro's first run does nothing: level 0 stays, FirstPlay is not yet
        // written and the tap text is hidden.
        Host.Tap(100, 400);
        Assert.Equal(0, Engine.LoadedLevel);
        Assert.False(PlayerPrefs.HasKey("FirstPlay"));
        Assert.False(Game.Get<UILabel>("TapText").enabled);

        // Once the intro ends, time stops at scale 0, the logo is opaque, the tap text shows and
        // FirstPlay is saved as 0. A tap after that opens level 1.
        Host.Wait(2.5f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1f, Game.Get<SpriteRenderer>("Logo").color.a, 2);
        Assert.True(Game.Get<UILabel>("TapText").enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("FirstPlay", 1));
        Host.Tap(100, 400);
        Assert.Equal(1, Engine.LoadedLevel);
    }

    [Fact]
    public void LaterLaunchTakesATapAtOnce()
    {
        Game.Start();
        // With FirstPlay already 0, the reloaded menu accepts the first tap and opens level 1.
        PlayerPrefs.SetInt("FirstPlay", 0);
        Engine.Load(0);
        Game.Get<BlinkImag>("TapToPlay").gameObject.SetActive(false);
        Engine.Frame();
        Host.Tap(100, 400);
        Assert.Equal(1, Engine.LoadedLevel);
    }

    [Fact]
    public void TapToPlayBlinksAndAPressShowsLoadingAndOpensLevel1()
    {
        Game.Start();
        SpriteRenderer image = Game.Get<SpriteRenderer>("TapToPlay");
        GameObject loading = Game.Get<Transform>("Loading").gameObject;
        // The image's alpha changes between 0.2 and 0.7 seconds. A tap at (400, 100) turns Loading
        // on and opens level 1 in the same call.
        Host.Wait(0.2f);
        float before = image.color.a;
        Host.Wait(0.5f);
        Assert.NotEqual(before, image.color.a);
        Assert.False(loading.activeSelf);
        Host.Tap(400, 100);
        Assert.True(loading.activeSelf);
        Assert.Equal(1, Engine.LoadedLevel);
    }

    [Fact]
    public void RetryClearsTheSaveAndOpensLevel1AndMenuOpensTheMenu()
    {
        Game.Level1();
        // Retry must clear both the saved SaveMe score and Fish.score.
        PlayerPrefs.SetInt("SaveMe", 7);
        Fish.score = 7;
        Host.Click("Retry");
        Engine.Frame();
        Assert.Equal(1, Engine.LoadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("SaveMe"));
        Assert.Equal(0, Fish.score);
        // Menu loads level 0, where MenuAnim exists again.
        Host.Click("Menu");
        Assert.Equal(0, Engine.LoadedLevel);
        Assert.NotNull(Engine.Find("MenuAnim"));
    }

    [Fact]
    public void SceneDressingRunsWithoutErrors()
    {
        // Standard error is redirected for the whole fact and restored in finally, so a failed
        // assertion still gives it back. The Error check runs only after it is restored.
        var log = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(log);
        try
        {
            Game.Start();
            Host.Wait(0.5f);
            Assert.All(Engine.Objects.Where(o => o.name == "Enemy2DFP"), o => Assert.NotEqual(0f, o.GetComponent<Animator>().GetFloat("anim")));
            Color tapText = Game.Get<UILabel>("TapText").color;
            Host.Wait(0.3f);
            Assert.NotEqual(tapText, Game.Get<UILabel>("TapText").color);

            Host.Run("level 1");
            Host.Wait(0.2f);
            Transform anemona = Engine.Find("Anemona").transform;
            float tilt = anemona.localEulerAngles.z;
            // Euler angles read from 0 to 360, so this allows a tilt within 60 degrees either side
            // of upright, with 0.01 of slack.
            Assert.True(tilt <= 60.01f || tilt >= 299.99f);
            Assert.Equal(0f, Game.Get<Animator>("Anemona").GetFloat("distance"));
            Quaternion rock = Engine.Find("Rock").transform.rotation, shell = Engine.Find("Shell").transform.rotation;
            Vector3 jelly = Engine.Find("Jellyfish").transform.position;
            string frame = Game.Get<UISprite>("Instruction").spriteName;
            Color left = Game.Get<UISprite>("TapLeft").color;
            Host.Wait(1f);
            Assert.NotEqual(rock, Engine.Find("Rock").transform.rotation);
            Assert.NotEqual(shell, Engine.Find("Shell").transform.rotation);
            Assert.True(Engine.Find("Jellyfish").transform.position.z < jelly.z);
            Assert.NotEqual(frame, Game.Get<UISprite>("Instruction").spriteName);
            Assert.NotEqual(left, Game.Get<UISprite>("TapLeft").color);
            Assert.StartsWith("FPS: 2", Game.Text("FPS"));
            Assert.All(new[] { "Weed0", "Weed1" }, n => Assert.Equal(("Front", 3), (Game.Get<Renderer>(n).sortingLayerName, Game.Get<Renderer>(n).sortingOrder)));
            Assert.Equal(0.6f, Engine.Find("Background").transform.localScale.x, 3);
            Assert.Equal(60, Game.Get<UILabel>("Title").fontSize);

            // A tap 2.1 seconds after the first, past the countdown, blows Bubbles, which are gone
            // 1.1 seconds later.
            Host.Tap(100, 400);
            Host.Wait(2.1f);
            Host.Tap(100, 400);
            Assert.NotNull(Engine.Find("Bubbles(Clone)"));
            Host.Wait(1.1f);
            Assert.Null(Engine.Find("Bubbles(Clone)"));

            // After the level reloads, a taller screen gives the title a font size of 75 instead
            // of 60.
            Screen.height = 1200;
            Game.Level1Again();
            Assert.Equal(75, Game.Get<UILabel>("Title").fontSize);
        }
        finally
        {
            Console.SetError(stderr);
        }
        Assert.DoesNotContain("Error", log.ToString());
    }
}
