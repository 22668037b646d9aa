using UnityEngine;

/// <summary>
/// Shows headShotText for secondsToHide seconds.
/// </summary>
public class hideMe : MonoBehaviour
{
    public float secondsToHide;
    public GameObject headShotText;
    // Use this for initialization
    void Start()
    {

    }

    public void showHeadShotText()
    {
        // A repeated headshot cancels the pending hide, so the text stays up for a full interval
        // from the latest call.
        CancelInvoke("HideMe");
        headShotText.SetActive(true);
        Invoke("HideMe", secondsToHide);
    }
    void HideMe()
    {
        headShotText.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
