/*
 * Drives the game scripts through the host builders and the stub engine, then checks objects,
 * PlayerPrefs and statics. The scene list, clock and statics are shared, so each test depends on
 * its builder emptying the scene, on the constructor clearing prefs, and on xUnit running one
 * class's tests one at a time by default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    public GameTests()
    {
        // xUnit makes a new instance for each test, so saved prefs never leak from one test into
        // the next.
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Find sees only active objects, so a deactivated object also counts as gone.
    /// </summary>
    static bool Alive(string name) => GameObject.Find(name) != null;

    [Fact]
    public void LoaderAndGaragePlayOpenSceneOne()
    {
        Host.Loader();
        Assert.Equal(1, SceneManager.loaded);
        Host.Garage(1);
        Object.FindObjectOfType<MainGerage>().play();
        Assert.Equal(1, SceneManager.loaded);
        Assert.False(Alive("Garage"));
    }

    [Fact]
    public void RunStartAppliesSoundAndResetsScoreAndTime()
    {
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("score", 700);
        Time.timeScale = 0;
        Host.Drive();
        Assert.Equal((0f, 0, 1f), (AudioListener.volume, PlayerPrefs.GetInt("score"), Time.timeScale));
    }

    [Fact]
    public void RoadPlacesPiecesInTurnAndRemovesThem()
    {
        INSTEN drive = Host.Drive();
        for (int n = 1; n <= 8; n++)
        {
            Host.Trigger(drive, "next");
            // Pieces come in turn and wrap after eight: n = 3 gives terrain3(Clone) at z 1495.2,
            // and n = 8 gives terrain0(Clone) at 3987.2.
            Assert.Equal("terrain" + n % 8 + "(Clone)", drive.POS.gameObject.name);
            Assert.Equal(498.4f * n, drive.POS.position.z, 1);
        }
        Host.Trigger(drive, "destroy");
        // The piece must outlast 4.9 s and be gone by 5.1 s.
        Object.Tick(4.9f);
        Assert.True(Alive("terrain7(Clone)"));
        Object.Tick(0.2f);
        Assert.False(Alive("terrain7(Clone)"));
        Host.Trigger(drive, "back");
        Assert.Equal(new Vector3(-7.2f, 0, drive.POS.position.z - 56.5f), GameObject.Find("rkawet(Clone)").transform.position);
        Host.Trigger(drive, "destroy");
        Assert.False(Alive("rkawet(Clone)"));
        drive.innsb();
        GameObject reverse = Object.scene[^1];
        // The expected z is 3987.2 − 998.2 = 2989.0, and the object must be gone within 3 s.
        Assert.Equal(498.4f * 8 - 998.2f, reverse.transform.position.z, 1);
        Object.Tick(3);
        Assert.DoesNotContain(reverse, Object.scene);
        Host.Trigger(drive, "next");
        // The next piece still follows the last one, at 498.4 × 9 = 4485.6.
        Assert.Equal(498.4f * 9, drive.POS.position.z, 1);
    }

    [Fact]
    public void ScoreMarkerAddsScoreAndCoins()
    {
        INSTEN drive = Host.Drive();
        Host.Trigger(drive, "score");
        Host.Trigger(drive, "score");
        // Two markers together give 1000 points and 10 coins, and they play the score animation.
        Assert.Equal(("score", "1000", 1000, 10), (drive.sco.played, scoremaneger.instance.totalscore.text, PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt("coin")));
    }

    [Fact]
    public void ThirdFailHitEndsTheRun()
    {
        INSTEN drive = Host.Drive();
        PlayerPrefs.SetInt("coin", 5);
        PlayerPrefs.SetInt("totalcoin", 20);
        Host.Crash(drive, "wall");
        Host.Crash(drive, "fail");
        Host.Crash(drive, "fail");
        // After one wall hit and two fail hits, the slider reads 0.3 to three places.
        Assert.Equal(0.3f, GameObject.Find("Life").GetComponent<UnityEngine.UI.Slider>().value, 3);
        Host.Crash(drive, "fail");
        RCC_CarControllerV3 controller = drive.car.GetComponent<RCC_CarControllerV3>();
        Assert.Equal((false, 0f, true), (controller.enabled, controller.maxEngineSoundPitch, drive.car.GetComponent<Rigidbody>().isKinematic));
        // The fail panel must appear between 1.9 and 2.1 s; the 5 coins then move to totalcoin, 20
        // + 5 = 25.
        Object.Tick(1.9f);
        Assert.False(drive.failpanel.activeSelf);
        Object.Tick(0.2f);
        Assert.Equal((true, 1, 25, 0), (drive.failpanel.activeSelf, ShowRewardedVideoScript.instance.asked, PlayerPrefs.GetInt("totalcoin"), PlayerPrefs.GetInt("coin")));
    }

    [Fact]
    public void PauseResumeRestartAndHomeButtons()
    {
        INSTEN drive = Host.Drive();
        PlayerPrefs.SetInt("coin", 5);
        drive.BtnArgs("pause");
        drive.BtnArgs("pause");
        // Two pauses ask for two interstitials, yet totalcoin is 5, not 10.
        Assert.Equal((5, 0f, true, 2, 0f), (PlayerPrefs.GetInt("totalcoin"), AudioListener.volume, drive.pausepanel.activeSelf, Object.FindObjectOfType<ShowInterstitialScript>().asked, Time.timeScale));
        drive.BtnArgs("resume");
        Assert.Equal((false, 1f), (drive.pausepanel.activeSelf, Time.timeScale));
        drive.BtnArgs("restart");
        Assert.Equal(2, SceneManager.loaded);
        drive.BtnArgs("home");
        Assert.Equal((1, true, 1), (PlayerPrefs.GetInt("redo"), drive.loadingpanel.activeSelf, SceneManager.loaded));
    }

    [Fact]
    public void BannerFetchedOnFirstAndEveryThirdLaunch()
    {
        JsonParsing banner = Host.Garage(2);
        Assert.True(banner.panel.activeSelf);
        Assert.Equal((8f, 4f), (banner.im.sprite.rect.width, banner.im.sprite.rect.height));
        // The second launch shows no banner; a click on the next launch's banner opens the store
        // address.
        Assert.False(Host.Garage(2).panel.activeSelf);
        banner = Host.Garage(2);
        banner.onCLick();
        Assert.Equal("https://store.example/samsung", Application.openedURL);
    }

    [Fact]
    public void BannerStaysHiddenAfterHomeOrAPortalError()
    {
        PlayerPrefs.SetInt("redo", 1);
        Assert.False(Host.Garage(1).panel.activeSelf);
        string list = AdPortal.list;
        // With no ad list, the server answers 404 to every request, which leaves the banner
        // hidden; the path is restored for later tests.
        AdPortal.list = "missing";
        JsonParsing banner = Host.Garage(1);
        AdPortal.list = list;
        Assert.False(banner.panel.activeSelf);
    }
}
