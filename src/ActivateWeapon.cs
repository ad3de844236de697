/*
 * Turns a pickup into a weapon, booster or shield grant when a car drives through its trigger; the
 * pickup's own tag decides which. Start caches the six weapon button objects found under the
 * holders tagged Weapon1 and Weapon2. OnTriggerEnter then either enables one of those buttons for
 * the player or sets an isActive flag on an AI car's weapon script. For the player it uses the
 * PlayerPrefs flags Weapon1isActive and Weapon2isActive to pick the first free slot. Booster and
 * shield pickups act on the car directly, through its RCC_CarControllerV3 and its Flame and Shield
 * children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivateWeapon : MonoBehaviour
{
    private GameObject weapon1;
    private GameObject weapon2;
    /// <summary>
    /// The object named PowerUp, whose AudioSource is the pickup sound; it stays null when no such
    /// object is in the scene.
    /// </summary>
    private GameObject powerup;
    /// <summary>
    /// Static, so one value is shared by every pickup; nothing in this class assigns it.
    /// </summary>
    public static GameObject warningText;
    public static GameObject skidMarks;
    /// <summary>
    /// Six buttons. Even slots hold the Weapon1 holder's children and odd slots the Weapon2
    /// holder's, paired as 0/1 shockwave, 2/3 missile and 4/5 homing missile.
    /// </summary>
    private GameObject[] weapons;
    /// <summary>
    /// This pickup's tag, read once in Start; every branch in OnTriggerEnter keys off it.
    /// </summary>
    private string currentGO;

    // Use this for initialization
    void Start()
    {
        // An entry stays null when its holder is not in the scene.
        weapons = new GameObject[6];
        if (GameObject.Find("PowerUp"))
        {
            powerup = GameObject.Find("PowerUp");
        }
        if (GameObject.FindGameObjectWithTag("Weapon1"))
        {
            weapon1 = GameObject.FindGameObjectWithTag("Weapon1");
            // FindChild matches a direct child by name; these are the same names FireButton
            // switches on.
            weapons[0] = weapon1.transform.FindChild("ShockWave1").gameObject;
            weapons[2] = weapon1.transform.FindChild("Missile1").gameObject;
            weapons[4] = weapon1.transform.FindChild("HommingMissile1").gameObject;
        }


        if (GameObject.FindGameObjectWithTag("Weapon2"))
        {

            weapon2 = GameObject.FindGameObjectWithTag("Weapon2");
            weapons[1] = weapon2.transform.FindChild("ShockWave2").gameObject;
            weapons[3] = weapon2.transform.FindChild("Missile2").gameObject;
            weapons[5] = weapon2.transform.FindChild("HommingMissile2").gameObject;
        }
        // Read only at start, so retagging the pickup later does not change its effect.
        currentGO = gameObject.tag;
    }


    void OnTriggerEnter(Collider other)
    {
        // Player side: the tag test admits Player or 1, but only an object named Player gets
        // anything.
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "1")
        {
            if (other.gameObject.name == "Player")
            {
                if (currentGO == "Booster")
                {
                    // Turns on the Flame child and NOS with boostInput 15, and disables the shared
                    // skid-mark component.
                    powerup.gameObject.GetComponent<AudioSource>().Play();
                    other.transform.FindChild("Flame").gameObject.SetActive(true);
                    other.gameObject.GetComponent<RCC_CarControllerV3>().useNOS = true;
                    other.gameObject.GetComponent<RCC_CarControllerV3>().boostInput = 15;
                    other.gameObject.GetComponent<RCC_CarControllerV3>().NOS();
                    skidMarks.gameObject.GetComponent<RCC_Skidmarks>().enabled = false;



                }
                if (currentGO == "Shield")
                {
                    powerup.gameObject.GetComponent<AudioSource>().Play();
                    other.transform.FindChild("Shield").gameObject.SetActive(true);
                    other.transform.FindChild("Shield").gameObject.GetComponent<ShieldDeactive>().Deactivate();

                }

                // Flags are read fresh on each entry, and 0 means the slot is free. Example:
                // Weapon1isActive 1 and Weapon2isActive 0 with a Missile pickup sets
                // Weapon2isActive to 1 and shows weapons[3].
                int isActive1 = PlayerPrefs.GetInt("Weapon1isActive");
                int isActive2 = PlayerPrefs.GetInt("Weapon2isActive");
                // Slot 1 is tried first and slot 2 only when slot 1 is taken; with both taken, a
                // weapon pickup changes nothing.
                if (isActive1 == 0)
                {
                    powerup.gameObject.GetComponent<AudioSource>().Play();

                    if (currentGO == "Shockwave")
                    {
                        PlayerPrefs.SetInt("Weapon1isActive", 1);
                        weapons[0].SetActive(true);
                    }
                    else
                    {
                        if (currentGO == "Missile")
                        {
                            PlayerPrefs.SetInt("Weapon1isActive", 1);
                            weapons[2].SetActive(true);
                        }
                        else
                        {
                            if (currentGO == "HommingMissile")
                            {

                                PlayerPrefs.SetInt("Weapon1isActive", 1);
                                weapons[4].SetActive(true);
                            }

                        }
                    }
                }
                else
                {
                    if (isActive2 == 0)
                    {
                        powerup.gameObject.GetComponent<AudioSource>().Play();
                        if (currentGO == "Shockwave")
                        {
                            PlayerPrefs.SetInt("Weapon2isActive", 1);
                            weapons[1].SetActive(true);
                        }
                        else
                        {
                            if (currentGO == "Missile")
                            {
                                PlayerPrefs.SetInt("Weapon2isActive", 1);
                                weapons[3].SetActive(true);
                            }
                            else
                            {
                                if (currentGO == "HommingMissile")
                                {
                                    PlayerPrefs.SetInt("Weapon2isActive", 1);
                                    weapons[5].SetActive(true);
                                }

                            }
                        }
                    }
                }
            }


        }
        // AI side: no slot flags and no sound; the pickup only switches on the matching AI script,
        // and Booster and Shield work as for the player minus the sound and skid-mark change.
        if (other.gameObject.tag == "Others")
        {
            if (other.gameObject.name == "1" || other.gameObject.name == "Others")
            {
                if (currentGO == "Shockwave")
                {
                    other.gameObject.GetComponent<FireSpecialAI>().isActive = true;

                }
                if (currentGO == "Missile")
                {
                    other.gameObject.GetComponent<MissileAI>().isActive = true;

                }
                if (currentGO == "HommingMissile")
                {
                    // The homing missile flag lives on the launcher under the MissileSpawn child,
                    // not on the car root.
                    other.transform.FindChild("MissileSpawn").GetComponent<MissileLauncherAI>().isActive = true;

                }
                if (currentGO == "Booster")
                {
                    other.transform.FindChild("Flame").gameObject.SetActive(true);
                    other.gameObject.GetComponent<RCC_CarControllerV3>().useNOS = true;
                    other.gameObject.GetComponent<RCC_CarControllerV3>().boostInput = 15;
                    other.gameObject.GetComponent<RCC_CarControllerV3>().NOS();


                }
                if (currentGO == "Shield")
                {
                    other.transform.FindChild("Shield").gameObject.SetActive(true);
                    other.transform.FindChild("Shield").gameObject.GetComponent<ShieldDeactive>().Deactivate();

                }
            }


        }
    }
    /// <summary>
    /// Hides the shared warning text after a 2-second wait; nothing in this class starts it.
    /// </summary>
    IEnumerator ActivateWarningText()
    {

        yield return new WaitForSeconds(2);
        warningText.gameObject.SetActive(false);
    }
}
