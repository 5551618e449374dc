// The start, doing Unity's part: builds the scenes from the real scripts and sends them Awake, Start, triggers,
// collisions and clicks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Prints state after each stage: the loader, three garage launches, the play button, then a
    /// scripted drive. Each builder empties the scene list, while PlayerPrefs, statics and the
    /// clock carry over between stages.
    /// </summary>
    public static void Main(string[] args)
    {
        Loader();
        Console.WriteLine("loader: scene " + SceneManager.loaded);
        // A non-numeric first argument makes int.Parse throw; with no argument, store 1 is used.
        int store = args.Length > 0 ? int.Parse(args[0]) : 1;
        for (int launch = 1; launch <= 3; launch++)
        {
            JsonParsing banner = Garage(store);
            Console.WriteLine($"menu {launch}: banner shows {banner.panel.activeSelf}, sprite {banner.im.sprite?.rect.width}x{banner.im.sprite?.rect.height}");
            if (banner.panel.activeSelf)
            {
                banner.onCLick();
            }
        }
        // Garage is the newest scene, so this finds its MainGerage; it has to run before Drive,
        // which clears that scene.
        Object.FindObjectOfType<MainGerage>().play();
        Console.WriteLine("garage play: scene " + SceneManager.loaded);
        INSTEN drive = Drive();
        // fail is a collision, 2.5s moves the clock, the button words go to BtnArgs, and any other
        // word is a trigger tag.
        foreach (string step in "next score next back destroy score pause resume fail fail fail 2.5s restart home".Split(' '))
        {
            if (step == "fail")
            {
                Crash(drive, step);
            }
            else if (step == "2.5s")
            {
                // Moving the clock 2.5 s after the third fail passes the delay before the fail
                // panel shows, which the tests put at about 2 s.
                Object.Tick(2.5f);
            }
            else if ("pause resume restart home".Contains(step))
            {
                drive.BtnArgs(step);
            }
            else
            {
                Trigger(drive, step);
            }
            // Find skips inactive objects, so life prints blank when no active Life object exists.
            Console.WriteLine($"{step}: POS z {drive.POS.position.z}, score {scoremaneger.instance.totalscore.text}, coin {PlayerPrefs.GetInt("coin")}, totalcoin {PlayerPrefs.GetInt("totalcoin")}, life {GameObject.Find("Life")?.GetComponent<Slider>().value}, fail/pause/loading {drive.failpanel.activeSelf}/{drive.pausepanel.activeSelf}/{drive.loadingpanel.activeSelf}, scene {SceneManager.loaded}");
        }
    }

    static void Begin()
    {
        // The array is a snapshot, so objects made during Awake or Start get neither message, and
        // the list may grow during the loop.
        GameObject[] all = Object.scene.ToArray();
        // Every Awake is sent before any Start, so Start can use statics set in Awake, such as
        // scoremaneger.instance.
        Array.ForEach(all, g => g.SendMessage("Awake"));
        Array.ForEach(all, g => g.SendMessage("Start"));
    }

    static GameObject Panel(string name)
    {
        GameObject panel = new GameObject(name);
        // Starting inactive hides the panel, and GameObject.Find skips it until it is activated.
        panel.SetActive(false);
        return panel;
    }

    public static void Loader()
    {
        // LoadScene empties the scene list, so objects must be made after it.
        SceneManager.LoadScene(0);
        new GameObject("Loader").AddComponent<LOD>();
        Begin();
    }

    public static JsonParsing Garage(int store)
    {
        // The portal is started before Begin so its server and proxy exist when the banner's
        // scripts run.
        AdPortal.Start();
        SceneManager.LoadScene(1);
        new GameObject("Garage").AddComponent<MainGerage>();
        JsonParsing banner = new GameObject("Banner").AddComponent<JsonParsing>();
        // These fields are set before Begin so Awake and Start see them.
        banner.store = store;
        banner.im = banner.gameObject.AddComponent<Image>();
        banner.panel = Panel("AdPanel");
        Begin();
        return banner;
    }

    public static INSTEN Drive()
    {
        SceneManager.LoadScene(2);
        GameObject car = new GameObject("Car");
        INSTEN drive = car.AddComponent<INSTEN>();
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<Rigidbody>();
        drive.car = car;
        drive.sco = car.AddComponent<Animator>();
        drive.terrain = Enumerable.Range(0, 8).Select(t => new GameObject("terrain" + t)).ToArray();
        drive.POS = new GameObject("POS").transform;
        drive.rkawet = new GameObject("rkawet");
        drive.failpanel = Panel("FailPanel");
        drive.pausepanel = Panel("PausePanel");
        drive.loadingpanel = Panel("LoadingPanel");
        new GameObject("Life").AddComponent<Slider>();
        new GameObject("Score").AddComponent<scoremaneger>().totalscore = new GameObject("TotalScore").AddComponent<Text>();
        new GameObject("Ads").AddComponent<ShowRewardedVideoScript>().gameObject.AddComponent<ShowInterstitialScript>();
        Begin();
        return drive;
    }

    public static void Trigger(INSTEN drive, string tag)
    {
        GameObject marker = new GameObject(tag) { tag = tag };
        marker.transform.position = drive.POS.position;
        drive.gameObject.SendMessage("OnTriggerEnter", marker.AddComponent<Collider>());
    }

    public static void Crash(INSTEN drive, string tag)
    {
        drive.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(tag) { tag = tag } });
    }
}
