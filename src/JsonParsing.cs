/*
 * Decides at startup, from PlayerPrefs counters, whether to post a form request and parse the JSON
 * reply. The reply supplies a link, chosen by the store setting, and an image URL. The image is
 * downloaded into a sprite and shown on the panel, and clicking opens the chosen link. Each step
 * starts the next through coroutines: request, then parse, then image load.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class JsonParsing : MonoBehaviour
{
    public Image im;
    public GameObject panel;
    string link;
    public int store;

    // Start is called before the first frame update
    void Start()
    {
     

        // When "redo" is set, this start skips the request and clears the key, so the next start
        // checks again.
        if (!PlayerPrefs.HasKey("redo"))
        {
            if (Application.internetReachability !=
            NetworkReachability.NotReachable)
            {
                if (!PlayerPrefs.HasKey("self"))
                {
                    getData();
                    PlayerPrefs.SetInt("self", 1);
                }
                else
                {  int launches;
                    launches = PlayerPrefs.GetInt("self");
                    launches++;
                    PlayerPrefs.SetInt("self", launches);
                    // "self" counts online launches: the first fetches and stores 1, then 2, 3 and
                    // so on, fetching again at 3, 6, 9.
                    if ((PlayerPrefs.GetInt("self") % 3) == 0)
                    {
                        getData();
                    }
                }
            }

            else
            {
                PlayerPrefs.DeleteKey("redo");
            }

           
        }
        else
        {
            PlayerPrefs.DeleteKey("redo");
        }



    }



    public void getData()
    {

        string url = "http://www.studio-ads.example/advertisement_portal/api/getAllAdvertisements";

        WWWForm form = new WWWForm();

        form.AddField("key", "getAds");
        form.AddField("imageType", "1");

        // Формируем запрос
        WWW www = new WWW(url, form);

        // Запускаем корутину для ожидания ответа
        StartCoroutine(WaitForRequest(www));
    }

    IEnumerator WaitForRequest(WWW www)
    {

        yield return www;
        // On error the reply is only logged, so link and image stay as they were.
        if (www.error == null)
        {

            Processjson(www.text);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);

        }
        www.Dispose();
    }

    private void Processjson(string jsonString)
    {

        JsonData ad = JsonMapper.ToObject(jsonString);
        // Only store values 1, 2 and 3 pick a key; any other value leaves link unchanged.
        if (store == 1)
        {
            link = ad["google"].ToString();
        }
        else if (store == 2)
            link = ad["samsung"].ToString();

        else if (store == 3)
            link = ad["amazon"].ToString();


        StartCoroutine(loadimage(ad["image"].ToString()));


    }

    IEnumerator loadimage(string url)
    {
        Texture2D tex;
        // LoadImageIntoTexture resizes this 4x4 texture to the downloaded image.
        tex = new Texture2D(4, 4, TextureFormat.DXT1, false);
        using (WWW www = new WWW(url))

        {
           

            yield return www;
            Debug.Log("loaded");
            panel.gameObject.SetActive(true);
            www.LoadImageIntoTexture(tex);
            Rect rec = new Rect(0, 0, tex.width, tex.height);

            // The pivot is the bottom-left corner, and at 0.01 pixels per unit each pixel spans
            // 100 world units.
            im.sprite = Sprite.Create(tex, rec, new Vector2(0, 0), 0.01f);


        }
    }
    public void onCLick()
    {
        Application.OpenURL(link);
    }

}
