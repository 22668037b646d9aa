using UnityEngine;

public class SManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Sound setting 1 means off, the same convention as the main menu.
        if (PlayerPrefs.GetInt(PP.soundPrefs) == 1)
        {
            gameObject.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            gameObject.GetComponent<AudioSource>().mute = false;
        }
    }

    void FixedUpdate()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
