/*
 * Weapon buttons that act on the static newTarget, picking the action by the button object's own
 * name. Fire works while held: pressing sets GunFire.gunFire and calls Fire1, and releasing clears
 * it and calls Counter. The six one-shot names match the children ActivateWeapon enables. Each
 * calls FireSpecial, MissilePlayer or the MissileSpawn launcher with slot 1 or 2 and then hides
 * itself, so it fires once per pickup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class FireButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Static, so all buttons share one target; nothing here assigns it, and every press or release
    /// logs an error while it is unset.
    /// </summary>
    public static Transform newTarget;
    public void OnPointerDown(PointerEventData data)
    {
        if (newTarget)
        {
            if (gameObject.name == "Fire")
            {
                newTarget.gameObject.GetComponent<GunFire>().gunFire = true;
                newTarget.gameObject.GetComponent<GunFire>().Fire1();

            }
            if (gameObject.name == "ShockWave1")
            {
                newTarget.gameObject.GetComponent<FireSpecial>().FireSpecialWeapon(1);
                gameObject.SetActive(false);


            }
            if (gameObject.name == "ShockWave2")
            {
                newTarget.gameObject.GetComponent<FireSpecial>().FireSpecialWeapon(2);
                gameObject.SetActive(false);


            }
            if (gameObject.name == "Missile1")
            {
                newTarget.gameObject.GetComponent<MissilePlayer>().Fire(1);
                gameObject.SetActive(false);


            }
            if (gameObject.name == "Missile2")
            {
                newTarget.gameObject.GetComponent<MissilePlayer>().Fire(2);
                gameObject.SetActive(false);

            }
            if (gameObject.name == "HommingMissile1")
            {
                newTarget.FindChild("MissileSpawn").gameObject.GetComponent<MissileLauncherPlayer>().FireMissile(1);
                gameObject.SetActive(false);


            }
            if (gameObject.name == "HommingMissile2")
            {
                newTarget.FindChild("MissileSpawn").gameObject.GetComponent<MissileLauncherPlayer>().FireMissile(2);
                gameObject.SetActive(false);

            }
        }
        else
        {
            Debug.LogError("TargetNotFound");
        }
    }
    /// <summary>
    /// Only Fire has a release action, since the one-shot buttons hide themselves on press.
    /// </summary>
    public void OnPointerUp(PointerEventData data)
    {
        if (newTarget)
        {
            if (gameObject.name == "Fire")
            {
                newTarget.gameObject.GetComponent<GunFire>().gunFire = false;
                newTarget.gameObject.GetComponent<GunFire>().Counter();

            }
        }
        else
        {
            Debug.LogError("TargetNotFound");
        }
    }
}
