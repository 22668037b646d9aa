using UnityEngine;

/// <summary>
/// The weapon in hand in the gameplay scene: the gun equipped in the store, taken when gameplay starts.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
    public static int currentSelectedWeapon;

    void Awake()
    {
        currentSelectedWeapon = mainmenucontroller.finalSelectedGun;
    }
}
