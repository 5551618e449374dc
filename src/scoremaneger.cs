/*
 * Sets a static to the most recently awakened instance, which reaches its score text.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoremaneger : MonoBehaviour
{
    public static scoremaneger instance;
    public Text totalscore;

    void Awake()
    {
        instance = this;
    }
}
