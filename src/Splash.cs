using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Holds the splash for 2 seconds before the "mainmenu" scene.
        Invoke("loadMainMenu", 2f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void loadMainMenu()
    {
        SceneManager.LoadScene("mainmenu");
    }
}
