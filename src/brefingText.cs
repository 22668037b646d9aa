/*
 * Shows a numbered briefing message with a typewriter effect on a UI Text over a background panel.
 * StartTyping clears any running message, looks up the text in MessageToShow and schedules
 * getBrefingStringText every 0.05 seconds; each call adds one character. When the text is complete
 * the typing sound is muted and, one second later, fadeOutEffect plays the background animation.
 * Two seconds after that, StopTyping hides the panel and resets the state. Every step is timed
 * with Invoke, so only CancelInvoke by method name stops a pending step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class brefingText : MonoBehaviour
{

    public GameObject backGround;
    string brefingtext;
    public Text brefingTextGameObject;
    string tempString;
    IList messagesToShow;
    int i;
    /// <summary>
    /// This flag is true from StartTyping until the last character shows. It makes the end-of-text
    /// step run once, even though the repeating call keeps running.
    /// </summary>
    bool isTyping;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Any earlier message is cut off first: its pending fade and StopTyping are cancelled and its
    /// state is reset before the new text starts.
    /// </summary>
    public void StartTyping(int messageNumber)
    {
        isTyping = true;
        // Colours are restored and old timers cancelled before StopTyping runs. That way a fade or
        // hide left from the previous message cannot act on the new one.
        DialogueFullAlpha();
        CancelInvoke("fadeOutEffect");
        CancelInvoke("StopTyping");
        // StopTyping also hides the background, which the next line shows again. Here it is needed
        // to cancel the old repeating call and to reset tempString and i.
        StopTyping();
        backGround.gameObject.SetActive(true);
        brefingtext = MessageToShow(messageNumber);
        // Example: "Perfect Hit!!" has 13 characters. The last one shows at 0.65 s, and the call
        // at 0.70 s finds the end. The fade starts near 1.70 s and StopTyping hides the panel near
        // 3.70 s.
        InvokeRepeating("getBrefingStringText", 0.05f, 0.05f);

        // Sound set to 1 means off: the typing sound is muted.
        if (PlayerPrefs.GetInt(PP.soundPrefs) == 1)
        {
            gameObject.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            gameObject.GetComponent<AudioSource>().mute = false;
        }
    }

    /// <summary>
    /// This runs either from StartTyping or through Invoke from fadeOutEffect. The Text keeps its
    /// last content; the next message overwrites it from its first character.
    /// </summary>
    private void StopTyping()
    {

        CancelInvoke("getBrefingStringText");
        backGround.SetActive(false);
        brefingtext = string.Empty;
        tempString = string.Empty;
        i = 0;
        DialogueFullAlpha();
    }

    void DialogueFullAlpha()
    {
        // Sets both the panel image and the text to opaque white, whatever the background
        // animation left.
        backGround.gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        brefingTextGameObject.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
    }

    void fadeOutEffect()
    {
        // StopTyping is scheduled before the animation starts, so the panel is hidden two seconds
        // after the fade begins.
        Invoke("StopTyping", 2f);
        backGround.gameObject.GetComponent<Animation>().Play();
    }

    void stopPlayingSound()
    {
        gameObject.GetComponent<AudioSource>().mute = true;
    }


    void Update()
    {

    }

    /// <summary>
    /// This does the same as stopPlayingSound but can be called from other components.
    /// </summary>
    public void stopTypingSound()
    {
        gameObject.GetComponent<AudioSource>().mute = true;
    }

    public void getBrefingStringText()
    {
        // StartTyping must run first, because before it brefingtext is null. Once every character
        // is shown, later calls only test isTyping until StopTyping cancels the repeat.
        if (i < brefingtext.Length)
        {

            tempString += brefingtext[i];
            i++;
            brefingTextGameObject.text = tempString;
        }
        else
        {
            if (isTyping)
            {
                isTyping = false;
                stopPlayingSound();
                Invoke("fadeOutEffect", 1f);
            }
        }
    }

    /// <summary>
    /// Returns the text for a message number. An unknown number gives an empty string, so the first
    /// typing call finds the end at once and goes straight to the fade.
    /// </summary>
    string MessageToShow(int messageNo)
    {
        string message = string.Empty;

        switch (messageNo)
        {

            case 111110:
                message = "Objectives Updated!!!";
                break;
            case 111111:
                message = "Doctor: Virus is already spreading in the hospital. Zombies are increasing in number. Try make them extinct and kill the Zombie with virus.";
                break;
            case 1:
                message = "pick up all items on table by pressing use button";
                break;

            case 10001:
                message = "First Pick All Weapons on table";
                break;
            case 10002:
                message = "Aim and fire on firing board";
                break;
            case 10003:
                message = "Try to fire in center of Fire Board";
                break;
            case 10004:
                message = "Perfect Hit!!";
                break;
            case 10005:
                message = "Doctor Don't waste Ammo";
                break;
            case 10006:
                message = "Good Job officer Ur training is complete now move towards elevataor";
                break;
            case 10007:
                message = "Officer Move Towards Elevator";
                break;
            case 10008:
                message = "Press Switch Button to switch between weapons";
                break;
            case 10009:
                message = "Press Jump Button To Cross Hurdle";
                break;
            case 100010:
                message = "Mission Complete";
                break;
            case 20000:
                message = "Zombie with virus can be seen in the hall. You need to kill other zombies before chasing him.";
                break;
            case 20001:
                message = "Officer Beware of zombies they are hidden inside ward rooms";
                break;
            case 20002:
                message = "Officer there are 2 zombies in first room keep alert";
                break;
            case 20003:
                message = "Clear the upper ward from hidden zombies";
                break;
            case 20004:
                message = "Zombies will be alert by hearing fire sound use knife";
                break;
            case 20005:
                message = "Boss zombie is running out of range";
                break;
            case 30000:
                message = "You are doing great job. You need to kill all the patients converted into zombie.";
                break;
            case 30001:
                message = "Kill Zombies on ground floor first";
                break;
            case 30002:
                message = "Some Zombies are hidden inside washroom";
                break;
            case 30003:
                message = "Kill all zombies on Top floor first";
                break;
            case 40000:
                message = "Objectives Updated!! Recommonded Gun upcomming levels is MP5";
                break;
            case 50000:
                message = "Objectives Updated!! Recommonded Gun upcomming levels is AK47";
                break;
            case 60000:
                message = "ZOMBIES ARE GETTING AGED, You need to buy new weapons to kill next zombies";
                break;
            case 90000:
                message = "Objectives Updated!! Recommonded Gun upcomming levels is M4";
                break;
            case 70001:
                message = "Zombies are getting more stronger. keep your self safe. Use Health Packs.";
                break;
            case 1600098:
                message = " Boss zombie is inside the Washroom and has locked the Door";
                break;
            case 1600099:
                // Besides choosing text, this case enables the Animator on the object named "D1".
                // GameObject.Find returns null when no active object has that name, so the scene
                // must contain it.
                GameObject.Find("D1").gameObject.GetComponent<Animator>().enabled = true;
                message = "Door is locked";
                break;
            case 1700098:
                message = "Boss zombie is inside the Elevator and has locked itself";
                break;
            case 1700099:
                // This case enables the Animator on the object named "ED", in the same way.
                GameObject.Find("ED").gameObject.GetComponent<Animator>().enabled = true;
                message = "Boss zombie is inside the Elevator and has locked the Door";
                break;
            default:
                break;
        }

        return message;

    }


}
