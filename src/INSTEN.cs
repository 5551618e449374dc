/*
 * Builds an endless road from the terrain prefabs as the object holding this script passes tagged
 * triggers, and tracks score, coins, the life bar and the pause and fail screens. A "next" trigger
 * calls inns, which places the next piece ahead of POS and moves POS onto it. The previous piece
 * is kept in temp until a "destroy" trigger removes it. Collisions with "fail" objects drain the
 * Life slider, and at zero the fail coroutine stops the car. BtnArgs handles the UI buttons by
 * name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class INSTEN : MonoBehaviour
{
    public GameObject[] terrain;
    public Transform POS;
    public Transform cube;
    public GameObject rkawet;
    public GameObject failpanel;
    public GameObject pausepanel;
    public GameObject loadingpanel;
    public GameObject car;
    public Animator sco;

    private GameObject obstacle;
    private GameObject insta;
    private GameObject temp;
    private GameObject rkins;

    /// <summary>
    /// Index into terrain of the next piece to place, shared by inns and innsb; starting at 1 makes
    /// terrain[1] the first piece placed.
    /// </summary>
    int i = 1;
    void Start()
    {
        PlayerPrefs.SetInt("score", 0);

        // Pause leaves the time scale at 0, so it is set back to 1 whenever this scene starts.
        Time.timeScale = 1;

    }
    void Update()
    {

    }
    void Awake()
    {


        // With no saved "sound" key the volume is left unchanged; 0 mutes and any other value
        // gives full volume.
        if (PlayerPrefs.HasKey("sound"))
        {
            if ((PlayerPrefs.GetInt("sound") == 0))
            {
                AudioListener.volume = 0;
            }
            else
            {
                AudioListener.volume = 1;
            }
        }
    }

    public void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "next")
        {
            Debug.Log("wapis");
            inns();
        }
        if (col.gameObject.tag == "destroy")
        {
            // temp stays null until inns has run twice, because the first call copies the
            // still-empty insta.
            if(temp!=null)
            {
                Debug.Log("destroyyyyyyyyy");
                Destroy(temp, 5);
                Destroy(obstacle);


            }


        }
       
        if (col.gameObject.tag == "back")
        {


            // Only the latest obstacle is held in the field, so a "destroy" trigger removes just
            // that one.
            Vector3 position = new Vector3(-7.2f, col.gameObject.transform.position.y, col.gameObject.transform.position.z - 56.5f);
            obstacle = Instantiate(rkawet, position, Quaternion.identity);
            Debug.Log("yescommander");
        }
        if (col.gameObject.tag == "score")
        {
            sco.Play("score");
            // The score is read back from the on-screen text, so that text must hold an integer;
            // for example "1000" becomes "1500".
            int score = int.Parse(scoremaneger.instance.totalscore.text);
            score = score + 500;

            int saved = PlayerPrefs.GetInt("score");
            saved += 500;
            PlayerPrefs.SetInt("score", saved);


            scoremaneger.instance.totalscore.text = score+string.Empty;
            if (PlayerPrefs.HasKey("coin"))
            {
                int coin = PlayerPrefs.GetInt("coin");
                PlayerPrefs.SetInt("coin", (coin + 5));
            }
            else
            {
                PlayerPrefs.SetInt("coin", 5);
            }
        }

    }

    public void inns()
    {



        // After terrain[7] the index wraps to 0, so terrain needs at least eight entries; for
        // example i = 8 places terrain[0] and leaves i at 1.
        if (i <= 7)
        {


            temp = insta;

            // POS then moves to the new piece, so each call places its piece 498.4 units further
            // along z.
            Vector3 res = POS.position + new Vector3(0, 0, 498.4f);
            insta = Instantiate(terrain[i], res, Quaternion.identity);
            POS = insta.transform;
            i++;
        }

        else
        {

            i = 0;
            temp = insta;

            Vector3 res = POS.position + new Vector3(0, 0, 498.4f);
            insta = Instantiate(terrain[i], res, Quaternion.identity);
            POS = insta.transform;
            i++;
        }

    }


    public void innsb()
    {
        // Places a piece 998.2 units behind POS without moving POS and destroys it after 3
        // seconds; it advances the same i as inns.
        if (i <= 5)
        {
          
            temp = insta;

            Vector3 res = POS.position + new Vector3(0, 0, -998.2f);
            insta = Instantiate(terrain[i], res, Quaternion.identity);
            i++;
        }

        else
        {

            i = 0;

            Vector3 res = POS.position + new Vector3(0, 0, -998.2f);
            insta = Instantiate(terrain[i], res, Quaternion.identity);
            i++;
        }
        if(insta!=null)
        {
            Destroy(insta, 3);
        }
    }

    public void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag=="fail")
        {
           
            GameObject life = GameObject.Find("Life");
            Slider lifeBar = life.GetComponent<Slider>();
            // From a full value of 1 with a minimum of 0, the third hit reaches 0 (0.65, then 0.3,
            // then 0).
            lifeBar.value -= 0.35f;
            
            if (lifeBar.value <= 0)
            {
                lifeBar.value = 0;
                StartCoroutine(fail());
            }
        }
    }
    IEnumerator fail()
    {
        // The car is stopped and made kinematic first, so it cannot move during the two-second
        // wait.
        car.GetComponent<RCC_CarControllerV3>().enabled = false;
        car.GetComponent<RCC_CarControllerV3>().maxEngineSoundPitch = 0;
        car.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(2);
        AudioListener.volume = 0;
        failpanel.SetActive(true);
        ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked();
        // This run's coins are moved into the saved total.
        int coin = PlayerPrefs.GetInt("coin");

        // Zeroing "coin" afterwards keeps these coins from being added again by a later pause or
        // fail.
        if (PlayerPrefs.HasKey("totalcoin"))
        {
            coin += PlayerPrefs.GetInt("totalcoin");
        }
        PlayerPrefs.SetInt("totalcoin", coin);
        PlayerPrefs.SetInt("coin", 0);

    }

    public void BtnArgs(string btnname)
    {
       
        // The saved sound setting is applied first, and the resume and restart buttons then force
        // full volume.
        if (PlayerPrefs.HasKey("sound"))
        {
            if ((PlayerPrefs.GetInt("sound") == 0))
            {
                AudioListener.volume = 0;
            }
            else
            {
                AudioListener.volume = 1;
            }
        }
        if (btnname == "home")
        {
            PlayerPrefs.SetInt("redo", 1);
            loadingpanel.SetActive(true);
            SceneManager.LoadSceneAsync(1);
        }
        else if (btnname == "restart")
        {
            AudioListener.volume = 1;
            Time.timeScale = 1;

            SceneManager.LoadScene(2);
        }
        else if (btnname == "resume")
        {
            AudioListener.volume = 1;
            Time.timeScale = 1;
            pausepanel.SetActive(false);
        }
        else if (btnname == "pause")
        {
            // Pause banks the run's coins into "totalcoin" the same way fail does.
            int coin = PlayerPrefs.GetInt("coin");
            if (PlayerPrefs.HasKey("totalcoin"))
            {
                coin += PlayerPrefs.GetInt("totalcoin");
            }
            PlayerPrefs.SetInt("totalcoin", coin);
            PlayerPrefs.SetInt("coin", 0);
            AudioListener.volume = 0;
            pausepanel.SetActive(true);
            FindObjectOfType<ShowInterstitialScript>().ShowInterstitialButtonClicked();

            // Resume and restart set the time scale back to 1.
            Time.timeScale = 0;
        }
    }





}
