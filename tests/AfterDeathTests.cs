/*
 * Checks what follows a fish's death, and the screens around it, through the Game and Host
 * helpers. Every fact begins from a fresh launch via Game.Start or Game.Level1, and most then play
 * and script a death with Game.Die. The asserts read panel heights, label texts, PlayerPrefs and
 * the lines the ad, store, leaderboard, Facebook and Everyplay services print to standard output.
 * StorePays on the store object decides whether a purchase succeeds, so one fact can try both
 * outcomes in turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Save me, the game-over panel, the shop, billing, leaderboards, Facebook and recording.</summary>
public class AfterDeathTests
{
    /// <summary>
    /// Allows 5 units either way, so a panel still mid-slide fails while one its tween has settled
    /// passes; At(1500f, "Panel") accepts 1495 to 1505.
    /// </summary>
    static void At(float y, string name)
    {
        Assert.InRange(Game.Get<Transform>(name).localPosition.y, y - 5f, y + 5f);
    }

    [Fact]
    public void SaveMeWithCoinsReplaysFromTheSameScoreAtPrices1Then2Then4AndRetryResetsThePrice()
    {
        Game.Level1();
        Game.Play();
        // Each Consumed(0) adds one coin, as BillingTests shows, so the fish starts this test with
        // 3 coins.
        for (int i = 0; i < 3; i++) GameBillingManager.Consumed(0);
        // Each pair holds the coins left after paying and the price the label then shows for the
        // next save: 3 minus 1 leaves 2 with the next price 2, then 2 minus 2 leaves 0 with the
        // next price 4.
        foreach ((int coinsLeft, string nextPrice) in new[] { (2, "2"), (0, "4") })
        {
            EnemyManager.Pouse();
            Fish.score = 7;
            Game.Die();
            Assert.Equal(Vector3.zero, Engine.Find("SaveMe").transform.position);
            // Before paying, the count equals the coins left plus half the next price, which is
            // the current price: 2 + 2/2 = 3 on the first death, 0 + 4/2 = 2 on the second.
            Assert.Equal((coinsLeft + int.Parse(nextPrice) / 2).ToString(), Game.Text("GoldCount"));
            Host.Wait(0.5f);
            // Half a second into the offer the slider has moved into 0.7 to 0.9, which shows the
            // countdown is running.
            Assert.InRange(Game.Get<UISlider>("Slider").value, 0.7f, 0.9f);
            Host.Click("SaveMe");
            Engine.Frame();
            // The replay keeps the score of 7 set before the death instead of starting over.
            Assert.Equal(7, Fish.score);
            Assert.Equal("7", Game.Text("Score"));
            Assert.Equal(coinsLeft, GameBillingManager.gAmount);
            Assert.Equal(nextPrice, Game.Text("GoldLabel2"));
            Assert.NotNull(Engine.Find("StartCounter"));
            // Waits out the restart countdown, as Game.Play does, so the next loop's death happens
            // during play.
            Host.Wait(2.2f);
        }
        // Retry must bring the score back to 0 and the save price back to its first value, 1.
        Host.Click("Retry");
        Engine.Frame();
        Assert.Equal(("0", "1"), (Game.Text("Score"), Game.Text("GoldLabel2")));
    }

    [Fact]
    public void TooFewCoinsOpenTheShopAndHoldTheCountdownCloseBringsThePanel()
    {
        Game.Level1();
        Game.Play();
        EnemyManager.Pouse();
        Game.Die();
        // With no coins, SaveMe opens the shop instead of paying. Three seconds later the offer is
        // still up at 0 and the panel still off at 1500, so the countdown waits while the shop is
        // open.
        Host.Click("SaveMe");
        Host.Wait(3f);
        At(0f, "Shop");
        At(0f, "SaveMe");
        At(1500f, "Panel");
        // Closing the shop sends it to -1500 and lets the offer end: the game-over panel comes to
        // 0 and SaveMe goes off to 2000.
        Host.Click("Close");
        Host.Wait(1f);
        At(-1500f, "Shop");
        At(0f, "Panel");
        At(2000f, "SaveMe");
    }


    [Fact]
    public void TimeOutBringsThePanelWithScoreBestNewSubmissionVideoAndShopButtonBestOnlyOnABetterScore()
    {
        Game.Level1();
        Game.Play();
        EnemyManager.Pouse();
        // 12 beats the empty best of a fresh launch, so it becomes the best, shows the New marker
        // and reaches the leaderboard.
        Fish.score = 12;
        Game.Die();
        Host.Wait(3f);
        At(0f, "Panel");
        Assert.Equal(("12", "12"), (Game.Text("PanelScore"), Game.Text("PanelBest")));
        Assert.NotNull(Engine.Find("New"));
        Assert.NotNull(Engine.Find("VideoPanel"));
        Assert.NotNull(Engine.Find("ShopButton"));
        Assert.Equal(12, GooglePlayManager.instance.GetLeaderBoard("leaderboard_high_score").GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score);

        // Host.Run without Game.Start keeps PlayerPrefs, so the best of 12 is still there when the
        // second run scores only 5.
        Host.Run("level 1");
        Game.Play();
        EnemyManager.Pouse();
        Fish.score = 5;
        Game.Die();
        Host.Wait(3f);
        Assert.Equal(("5", "12"), (Game.Text("PanelScore"), Game.Text("PanelBest")));
        Assert.Null(Engine.Find("New"));
    }

    [Fact]
    public void AppLiftAtMenuStartAndThirdGameAdBuddizFromTheSixthNoneOnceAdsAreRemoved()
    {
        // Collects one entry per game, each ended by a semicolon, so an entry's position names the
        // game it came from.
        string ads = "";
        // Opening the menu shows an AppLift ad before any game is played.
        Assert.Contains("AppLift", Game.Output(() => { Game.Start(); Engine.Frame(); }));
        Host.Run("level 1");
        for (int game = 1; game <= 10; game++)
        {
            // Ads are removed just before the tenth game-over panel opens.
            if (game == 10) PlayerPrefs.SetInt("ads_removed", 1);
            string output = Game.Output(() => { Game.Get<Panel>("Panel").SwitchOn(); Host.Wait(0.3f); });
            // Only output lines starting with A, the ad lines, are kept, joined and trimmed.
            ads += string.Concat(output.Split('\n').Where(line => line.StartsWith("A"))).Trim() + ";";
        }
        // Traced: games 3 and 9 show AppLift, game 6 shows AdBuddiz, and the other seven games,
        // game 10 among them, show none.
        Assert.Equal(";;AppLift: interstitial ad;;;AdBuddiz: ad;;;AppLift: interstitial ad;;", ads);
    }

    [Fact]
    public void ShopSlidesInUnpaidPurchaseChangesNothingPaidAddsCoinsAndClosesTheShop()
    {
        Game.Level1();
        Game.Play();
        EnemyManager.Pouse();
        Game.Die();
        Host.Wait(3f);
        // The shop button brings the shop to 0 and moves the panel away to 1500 within half a
        // second.
        Host.Click("ShopButton");
        Host.Wait(0.5f);
        At(0f, "Shop");
        At(1500f, "Panel");
        // While the store does not pay, a purchase prints "not paid", adds no coins and leaves the
        // shop open.
        Assert.Contains("not paid", Game.Output(() => { Host.Click("Buy5"); Host.Wait(0.2f); }));
        Assert.Equal(0, GameBillingManager.gAmount);
        At(0f, "Shop");

        // From here purchases succeed: 15 coins go to gAmount and to the GoldAmount key, and the
        // shop slides away to -1500 without a click on Close.
        AndroidInAppPurchaseManager.instance.StorePays = true;
        Host.Click("Buy15");
        Host.Wait(0.5f);
        Assert.Equal(15, GameBillingManager.gAmount);
        Assert.Equal(15, PlayerPrefs.GetInt("GoldAmount"));
        At(-1500f, "Shop");
        // Remove Ads saves ads_removed as 1, the key the ads fact sets to stop the ads.
        Host.Click("RemoveAds");
        Host.Wait(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("ads_removed"));
        Host.Click("Close");
        Host.Wait(1f);
        At(0f, "Panel");
    }


    [Fact]
    public void BillingStartPutsPricesOnTheLabelsConsumesOwnedPacksAndSavesRemoveAds()
    {
        Game.Start();
        AndroidInAppPurchaseManager store = AndroidInAppPurchaseManager.instance;
        // Both products are bought while the store pays, then paying is turned off, so any coins
        // seen later come from products already owned when billing starts.
        store.StorePays = true;
        store.purchase(GameBillingManager.GOLD_50);
        store.purchase(GameBillingManager.REMOVE_ADS);
        store.StorePays = false;
        Host.Run("level 1");
        Host.Wait(0.2f);
        // After billing starts, each of the five price labels shows its product's price.
        Assert.Equal(new[] { "$0.99", "$1.99", "$4.99", "$9.99", "$24.99" }, new[] { "Price5", "Price15", "Price50", "Price150", "Price500" }.Select(Game.Text));
        Assert.Equal(50, GameBillingManager.gAmount);
        // The owned gold pack is consumed: its 50 coins are added and it no longer counts as
        // purchased. The remove-ads purchase becomes the saved ads_removed flag.
        Assert.False(store.inventory.IsProductPurchased(GameBillingManager.GOLD_50));
        Assert.Equal(1, PlayerPrefs.GetInt("ads_removed"));
    }

    [Fact]
    public void BillingScreenShowsCoinsEnablesAddCoinsOnceBillingIsUpAndATapPurchases()
    {
        Game.Start();
        // Level 2 is the coin screen, checked through the "GUI:" lines that Host.Show returns.
        Host.Run("level 2");
        Engine.Frame();
        // Both Add Coins buttons stay disabled until billing is up, which has happened 0.1 seconds
        // later.
        Assert.Equal(new[] { "GUI: Coins: 0", "GUI: [Add Coins] (disabled)", "GUI: [Add Coins] (disabled)" }, Host.Show());
        Host.Wait(0.1f);
        Assert.Equal(new[] { "GUI: Coins: 0", "GUI: [Add Coins]", "GUI: [Add Coins]" }, Host.Show());
        // The tap at (50, 650) reaches a purchase that fails while the store does not pay. The tap
        // at (50, 600), with paying on, adds 15 coins.
        Assert.Contains("not paid", Game.Output(() => Host.Tap(50, 650)));
        AndroidInAppPurchaseManager.instance.StorePays = true;
        Host.Tap(50, 600);
        Host.Wait(0.1f);
        Assert.Contains("GUI: Coins: 15", Host.Show());
    }

    [Fact]
    public void LeaderboardSendsTheScoreWhenConnectedOrWhenTheConnectionComes()
    {
        Game.Start();
        Host.Run("level 1");
        Fish.score = 4;
        // Without a connection the first click only prints "leaderboards: none". The connection
        // comes within 0.1 seconds, and the score of 4 is then submitted to
        // leaderboard_high_score.
        Assert.Contains("leaderboards: none", Game.Output(() => Host.Click("Leaderboards")));
        Host.Wait(0.1f);
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
        Assert.Equal(4, GooglePlayManager.instance.GetLeaderBoard("leaderboard_high_score").GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score);

        Fish.score = 9;
        // Once connected, a click submits the current score at once.
        Assert.Contains("leaderboard_high_score 9", Game.Output(() => Host.Click("Leaderboards")));
    }

    [Fact]
    public void FacebookInitsAndLogsInThenPostsTheScreenshotLaterStartsLogInAtOnce()
    {
        Game.Level1();
        // The first click initialises Facebook and logs in. Only the second click posts the
        // screenshot as InteractiveConsole.png, and the FB key is then saved as 1.
        Assert.Contains("Facebook: logged in", Game.Output(() => Host.Click("Facebook")));
        Assert.Matches(@"Facebook: POST me/photos image=InteractiveConsole.png \(\d+ bytes\)", Game.Output(() => Host.Click("Facebook")));
        Assert.Equal(1, PlayerPrefs.GetInt("FB"));

        Game.Start();
        // With FB saved as 1 on a fresh launch, loading Level1 logs in by itself, so the next
        // click posts at once.
        PlayerPrefs.SetInt("FB", 1);
        Assert.Contains("Facebook: logged in", Game.Output(() => Game.Level1Again()));
        Assert.Contains("me/photos", Game.Output(() => Host.Click("Facebook")));
    }

    [Fact]
    public void RecordSwitchTextShareAndFramesFollowAndPersistShareAndReplayReachEveryplay()
    {
        Game.Level1();
        Host.Wait(0.2f);
        // Recording starts off: the switch offers to turn it on, the frames sprite is disabled and
        // Share is hidden. One click flips the text and brings Share.
        Assert.Equal(("SWITCH ON RECORDING", "disabled"), (Game.Text("RecordText"), Game.Get<UISprite>("VideoFrames").spriteName));
        Assert.Null(Engine.Find("Share"));
        Host.Click("Record");
        Assert.Equal("SWITCH OFF RECORDING", Game.Text("RecordText"));
        Assert.NotNull(Engine.Find("Share"));

        // Reloading the level keeps recording on, and the frames sprite then changes over time.
        Game.Level1Again();
        Assert.Equal("SWITCH OFF RECORDING", Game.Text("RecordText"));
        Host.Wait(0.12f);
        Assert.Equal("game_00021", Game.Get<UISprite>("VideoFrames").spriteName);
        Host.Wait(1.7f);
        Assert.Equal("game_00020", Game.Get<UISprite>("VideoFrames").spriteName);
        // Share and Replay both print Everyplay lines.
        Assert.Contains("Everyplay: sharing dialog", Game.Output(() => Host.Click("Share")));
        Assert.Contains("Everyplay: ", Game.Output(() => Host.Click("Replay")));
    }
}
