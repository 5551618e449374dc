using UnityEngine;
using UnityEngine.SceneManagement;

public class MainGerage : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void play()
    {
        // The garage play button opens scene 1.
        Application.LoadLevel(1);
    }


}
