/*
 * Tints the crosshair and the gun aim image red while this object's forward ray, up to 100 units,
 * hits something tagged "Flesh" or named "FP", and white otherwise. The crosshair is looked up by
 * name 0.9 seconds after Start, and no colouring happens before that. The aim image is shown or
 * hidden on every physics step from PlayerWeapons.currentSelectedWeapon, whether or not the lookup
 * has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pointer : MonoBehaviour
{
    public GameObject ref_Pointer;
    bool ref_colorBool;
    public GameObject gunAimImage;
    public Rect crossHairSize;
    public Rect crossHairSize1;
    void PointerWork()
    {
        ref_Pointer = GameObject.Find("Crosshair(Clone)");
        // This flag is what lets FixedUpdate start colouring. It is only set here, after the
        // crosshair lookup.
        ref_colorBool = true;
    }
    // Use this for initialization
    void Start()
    {
        Invoke("PointerWork", 0.9f);
    }

    void FixedUpdate()
    {
        if (ref_colorBool)
        {
            RaycastHit hit;
            Vector3 forward = transform.TransformDirection(Vector3.forward);

            // Does the ray intersect any objects
            if (Physics.Raycast(transform.position, forward, out hit, 100))
            {
                // Debug.DrawLine shows only in the Scene view and has no effect on the game view.
                Debug.DrawLine(transform.position, hit.point, Color.red);
                // A ray that hits something else gets the same white as a ray that hits nothing.
                if (hit.collider.gameObject.tag == "Flesh" || hit.collider.gameObject.name == "FP")
                {
                    ref_Pointer.GetComponent<GUITexture>().color = Color.red;
                    gunAimImage.GetComponent<Image>().color = Color.red;

                }
                else
                {
                    ref_Pointer.GetComponent<GUITexture>().color = Color.white;
                    gunAimImage.GetComponent<Image>().color = Color.white;


                }
            }
            else
            {
                ref_Pointer.GetComponent<GUITexture>().color = Color.white;
                gunAimImage.GetComponent<Image>().color = Color.white;
            }

        }


        // Weapon numbers 2 through 8 inclusive show the aim image. Any other number, including 1,
        // hides it.
        if (PlayerWeapons.currentSelectedWeapon == 2 || PlayerWeapons.currentSelectedWeapon == 3 || PlayerWeapons.currentSelectedWeapon == 4
            || PlayerWeapons.currentSelectedWeapon == 5 || PlayerWeapons.currentSelectedWeapon == 6 || PlayerWeapons.currentSelectedWeapon == 7 ||
            PlayerWeapons.currentSelectedWeapon == 8)
        {
            gunAimImage.GetComponent<Image>().enabled = true;
        }
        else
        {
            gunAimImage.GetComponent<Image>().enabled = false;
        }
    }
}
