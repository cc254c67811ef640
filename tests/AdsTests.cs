/*
 * Drives the ad and analytics components through a simulated scene host, then checks the calls
 * they make to the platform bindings, their log output and their effect on game state. Each test
 * builds an engine with MakeEngine and adds the component under test with Make. It then advances
 * time with Host.Frame, Host.Frames or Host.Seconds and inspects the recorded call lists, Printed,
 * Host.drawn and Application.openedURLs. The helpers build on each other: MakeFeaturedAdScene sets
 * up the featured-ad prefab, and OfferFeaturedAd waits and then delivers an offer to it.
 * ShowBottomIAd leaves a HUD raised above a showing bottom iAd for the tests that continue from
 * it.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : Scene
{
    /// <summary>
    /// Every TapJoy built here starts with banners on; the featured-ad scene turns them off again
    /// after this call.
    /// </summary>
    static TapJoy MakeTapJoy()
    {
        TapJoy tapJoy = Make("TapJoy").AddComponent<TapJoy>();
        tapJoy.showBanners = true;
        return tapJoy;
    }

    [Fact]
    public void BannerConnectsAfterASecondAndShowsAtItsPlacement()
    {
        MakeEngine(desktop: false);
        // The session message asserted below names the publisher read from this key.
        PlayerPrefs.SetString("PUBLISHER", "CHINA_RENNETIX");
        ImmunityEngine.buildForAndroid = false;
        TapJoy tapJoy = MakeTapJoy();
        tapJoy.allowiAdToSwitchToTapjoy = false;
        tapJoy.bannerPlacement.position = tjPos.Bottom_Right;
        GUITexture lives = MakeButton("Lives HUD", new Rect(10, 260, 100, 50));
        lives.gameObject.AddComponent<TJ_BannerGUIPositioning>();
        // The init call is absent at 0.9 s and present at 1.1 s, so the connection is made about
        // one second after start.
        Host.Seconds(0.9f);
        Assert.DoesNotContain("init YOUR_TAPJOY_APP_ID", TapjoyAndroid.calls);
        Host.Seconds(0.2f);
        Assert.Contains("init YOUR_TAPJOY_APP_ID", TapjoyAndroid.calls);
        Assert.Contains("TAPJOY (Android - Puublisher: CHINA_RENNETIX): Starting New Session ..", Printed);

        // Receiving points brings the banner up; with Bottom_Right placement the display ad is
        // requested at 160,270.
        tapJoy.gameObject.SendMessage("TapJoyReceivedPoints", 5);
        Host.Frame();
        Assert.Contains("showDisplayAd 160,270", TapjoyAndroid.calls);
        // The HUD moves one frame after the banner call: its inset y drops from 260 to 210, 50
        // pixels lower.
        Host.Frame();
        Assert.Equal(210f, lives.pixelInset.y);

        // Pausing the application hides the banner, and the HUD goes back to its own y of 260.
        Host.ApplicationPause(true);
        Host.Frame();
        Assert.False(tapJoy.TJBannerIsShowing);
        Assert.Equal(260f, lives.pixelInset.y);
    }

    [Fact]
    public void PaidKeyTurnsAdsOffAndRemovesTapJoy()
    {
        MakeEngine(desktop: false);
        PlayerPrefs.SetInt("EPISODE_PACK", 1);
        TapJoy tapJoy = MakeTapJoy();
        // Only one listed key has to exist, and EPISODE_PACK was set above. One frame is then
        // enough for ads to turn off, both banner bindings to be destroyed and the TapJoy
        // component to be removed, so it compares false as a Unity object.
        tapJoy.destroyAdsIfAnyOfTheseKeysExist = new[] { "", "EPISODE_PACK" };
        Host.Frame();
        Assert.Contains("PAID VERSION DETECTED: Removing Ads ..", Printed);
        Assert.False(ImmunityEngine.useAds);
        Assert.Contains("destroyBanner", TapjoyAndroid.calls);
        Assert.Contains("destroyAdBanner", AdBinding.calls);
        Assert.False(tapJoy);
    }

    static Hashtable Offer()
    {
        // The featured ad reads these fields: iconURL ends up as adData.largeIconURL and amount as
        // adData.amount.
        return new Hashtable { { "name", "Pebble Garden" }, { "iconURL", "http://ads.example/icon.png" }, { "description", "an offer" },
            { "cost", "Free" }, { "redirectURL", "http://ads.example/pebble-garden" }, { "amount", 5 } };
    }

    static TapJoy MakeFeaturedAdScene()
    {
        MakeEngine(desktop: false);
        TapJoy tapJoy = MakeTapJoy();
        tapJoy.showBanners = false;
        tapJoy.showFeaturedAdsAtStart = true;
        GameObject prefab = Make("Featured Ad");
        prefab.AddComponent<TapJoyFeaturedAd>();
        // The ad object is registered as a prefab so TapJoy can clone it; clones get the "(Clone)"
        // suffix that the tests search for.
        tapJoy.featuredAdPrefab = Host.Prefab(prefab);
        return tapJoy;
    }

    // The ad network's offer arrives once the level has run for a while.
    static TapJoy OfferFeaturedAd()
    {
        TapJoy tapJoy = MakeFeaturedAdScene();
        Host.Seconds(2.5f);
        tapJoy.gameObject.SendMessage("SetFeaturedAdData", Offer());
        return tapJoy;
    }

    [Fact]
    public void FeaturedAdShowsOnceAndNoThanksRestoresTheGame()
    {
        TapJoy tapJoy = OfferFeaturedAd();
        // A second offer while one is already up must not spawn another clone.
        tapJoy.gameObject.SendMessage("SetFeaturedAdData", Offer());
        Assert.Single(Host.Objects(), g => g.name == "Featured Ad(Clone)");
        Assert.Equal("http://ads.example/icon.png", tapJoy.adData.largeIconURL);
        Assert.Equal(5, tapJoy.adData.amount);
        // Two frames after the offer the ad shows and the game is paused at timeScale 0, yet the
        // ad still draws its labels and icon during the following five seconds.
        Host.Frames(2);
        Assert.True(tapJoy.featuredAdIsShowing);
        Assert.True(ImmunityEngine.pauseGame);
        Assert.Equal(0f, Time.timeScale);
        Host.Seconds(5f);
        Assert.Contains("Label: Pebble Garden", Host.drawn);
        Assert.Contains("Label: This app Looks cool, huh? Support the Ninja by downloading this App!", Host.drawn);
        Assert.Contains("Label: Free", Host.drawn);
        Assert.Contains("Texture: http://ads.example/icon.png", Host.drawn);

        // Declining removes the clone, restores timeScale 1 and unpauses, without opening any URL.
        Host.Press("No Thanks");
        Host.Seconds(5f);
        Assert.Null(GameObject.Find("Featured Ad(Clone)"));
        Assert.False(tapJoy.featuredAdIsShowing);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ImmunityEngine.pauseGame);
        Assert.Empty(Application.openedURLs);
    }

    [Fact]
    public void GetItOpensTheOfferAndAnAdDuringAPurchaseGoesAtOnce()
    {
        TapJoy tapJoy = OfferFeaturedAd();
        Host.Seconds(5f);
        // Accepting opens the offer's redirect URL, and it also removes the ad and restores time.
        Host.Press("GET IT!");
        Host.Seconds(5f);
        Assert.Equal(new[] { "http://ads.example/pebble-garden" }, Application.openedURLs);
        Assert.Null(GameObject.Find("Featured Ad(Clone)"));
        Assert.Equal(1f, Time.timeScale);

        // An ad that comes while a purchase runs removes itself and leaves the game running.
        tapJoy.featuredAdCount = 0;
        // The count and limiter are reset so that a further ad is allowed at all; otherwise the
        // show-once rule would block it and the purchase case would go untested.
        tapJoy.featuredAdLimiter = false;
        ImmunityEngine.purchaseInProgress = true;
        tapJoy.gameObject.SendMessage("SetFeaturedAdData", Offer());
        Host.Frames(2);
        Assert.Null(GameObject.Find("Featured Ad(Clone)"));
        Assert.False(tapJoy.featuredAdIsShowing);
        Assert.False(ImmunityEngine.pauseGame);

        // An ad whose image can't be downloaded removes itself and no longer counts as showing.
        ImmunityEngine.purchaseInProgress = false;
        // adData.ready is cleared for the same reason, so the next offer is taken. Its
        // largeIconURL is overridden with a value that has no scheme, which the ad reports as a
        // malformed URL.
        tapJoy.adData.ready = false;
        Hashtable broken = Offer();
        broken["largeIconURL"] = "icon.png";
        tapJoy.gameObject.SendMessage("SetFeaturedAdData", broken);
        Host.Frames(2);
        Assert.Contains("TAPJOY FEATURED AD - ERROR!! -> Malformed URL: icon.png", Printed);
        Assert.Null(GameObject.Find("Featured Ad(Clone)"));
        Assert.False(tapJoy.featuredAdIsShowing);
        Assert.False(ImmunityEngine.pauseGame);
    }

    [Fact]
    public void FeaturedAdImageKeepsItsProportions()
    {
        TapJoy tapJoy = OfferFeaturedAd();
        Host.Seconds(5f);
        TapJoyFeaturedAd ad = GameObject.Find("Featured Ad(Clone)").GetComponent<TapJoyFeaturedAd>();
        // A 200 by 100 texture is swapped in after the ad is up, and the next frame's drawn rect
        // must keep the 2:1 ratio. Width minus twice the height may differ by at most 1 for
        // rounding; for example, 300 by 150 gives 0.
        ad.adTex = new Texture2D(200, 100) { name = "Wide" };
        Host.Frame();
        string drawn = Host.drawn.Single(d => d.StartsWith("Texture rect: Wide"));
        var size = System.Text.RegularExpressions.Regex.Match(drawn, @"width:(\d+), height:(\d+)");
        Assert.InRange(int.Parse(size.Groups[1].Value) - 2 * int.Parse(size.Groups[2].Value), -1, 1);
    }

    // A HUD element on an iOS build, raised while a bottom iAd shows.
    static TapJoy ShowBottomIAd(out GUITexture coins)
    {
        MakeEngine(desktop: false);
        ImmunityEngine.buildForAndroid = false;
        TapJoy tapJoy = MakeTapJoy();
        // With the iAd at the bottom, the HUD shifts one frame after AdIsShowing reports true: its
        // y goes from 10 to 42, a rise of 32 pixels.
        tapJoy.bannerPlacement.showIAdOnTheBottom = true;
        coins = MakeButton("Coins HUD", new Rect(10, 10, 100, 50));
        coins.gameObject.AddComponent<TJ_IAdGUIPositioning>();
        Host.Frame();
        tapJoy.gameObject.SendMessage("AdIsShowing", true);
        Host.Frame();
        Assert.Equal(42f, coins.pixelInset.y);
        return tapJoy;
    }

    [Fact]
    public void IAdGivesWayToTapJoyAfterTenSecondsAndTheHudFollowsTheIAd()
    {
        GUITexture coins;
        TapJoy tapJoy = ShowBottomIAd(out coins);
        // When the iAd reports it is gone the HUD returns to 10. After ten more seconds without
        // it, the iAd banner is destroyed and TapJoy takes over.
        tapJoy.gameObject.SendMessage("AdIsShowing", false);
        Host.Frame();
        Assert.Equal(10f, coins.pixelInset.y);

        Host.Seconds(10f);
        Assert.True(tapJoy.iAdSwitchToTapJoy);
        Assert.Contains("destroyAdBanner", AdBinding.calls);
        Assert.Contains("TAPJOY: iAd Banner failed to load, switching to TapJoy Ads.", Printed);
    }

    [Fact]
    public void HudShiftIsUndoneWhenTapJoyGoesWhileABottomIAdShows()
    {
        GUITexture coins;
        TapJoy tapJoy = ShowBottomIAd(out coins);
        // Destroying TapJoy while the iAd is up must still undo the 32-pixel shift and remove the
        // HUD's positioning component within just over five seconds.
        UnityEngine.Object.Destroy(tapJoy.gameObject);
        Host.Seconds(5.1f);
        Assert.Equal(10f, coins.pixelInset.y);
        Assert.Null(coins.GetComponent<TJ_IAdGUIPositioning>());
    }

    static Flurry MakeFlurry()
    {
        return Make("Flurry").AddComponent<Flurry>();
    }

    [Fact]
    public void AnalyticsSessionAndEventsFollowConsentAndPause()
    {
        ImmunityEngine engine = MakeEngine(desktop: false);
        // The first engine saves its template, including the publisher, before the level load. The
        // engine and Flurry made afterwards report that level and the saved publisher.
        engine.build.setBuildTemplate = true;
        engine.build.publisher = Publishers.KOREA_ELVITEC;
        Flurry flurry = MakeFlurry();
        flurry.startupEvents = true;
        Application.LoadLevel("Forest 1");
        Host.Frame();
        engine = MakeEngine(desktop: false);
        flurry = MakeFlurry();
        flurry.startupEvents = true;
        Host.Frame();
        // The session starts before any event, and analytics consent ends up stored as 1.
        Assert.Equal("onStartSession YOUR_FLURRY_ANDROID_KEY", FlurryAndroid.calls[0]);
        Assert.Contains("logEvent Publishers: Pubisher=KOREA_ELVITEC", FlurryAndroid.calls);
        Assert.Contains("logEvent Level Loaded: Level=Forest 1; Resumed From Pause=False", FlurryAndroid.calls);
        Assert.Equal(1, PlayerPrefs.GetInt("SETTINGS_ANALYTICS"));

        FlurryAndroid.calls.Clear();
        // Pausing ends the session at once, with no frame needed, and resuming starts a new
        // session with the same key.
        Host.ApplicationPause(true);
        Assert.Equal(new[] { "onEndSession" }, FlurryAndroid.calls);
        Host.ApplicationPause(false);
        Assert.Equal(new[] { "onEndSession", "onStartSession YOUR_FLURRY_ANDROID_KEY" }, FlurryAndroid.calls);

        Flurry.LogEvent("Shop", "Opened", "true");
        // Of these two calls only one reaches the binding.
        Flurry.LogEvent("Shop", "Opened", "");
        Assert.Single(FlurryAndroid.calls, c => c.StartsWith("logEvent Shop"));
    }

    [Fact]
    public void NoAnalyticsWithoutConsent()
    {
        MakeEngine(desktop: false);
        // With consent stored as 0 the session still starts, but neither the startup events nor
        // later logged events are sent.
        PlayerPrefs.SetInt("SETTINGS_ANALYTICS", 0);
        Flurry flurry = MakeFlurry();
        flurry.startupEvents = true;
        Host.Frames(2);
        Flurry.LogEvent("Shop", "Opened", "true");
        Assert.Equal(new[] { "onStartSession YOUR_FLURRY_ANDROID_KEY" }, FlurryAndroid.calls);
    }
}
