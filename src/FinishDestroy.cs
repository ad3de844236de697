/*
 * Finish-line trigger that ranks cars in the order they enter, fills the results table, pays the
 * player's prize and returns to the menu. OnTriggerEnter counts each entry tagged Player, Others
 * or 1, copies the on-screen timer text into that place's row and names the row. It also strips
 * any RCC_AICarController from the entering car. When the player crosses, the results panel shows,
 * unreached rows get placeholders, race objects are hidden under newParent, and WaitForMenu loads
 * Menu ten seconds later. UnlockLevel turns index, the level, and player, the place, into money
 * and an unlock flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinishDestroy : MonoBehaviour
{

    /// <summary>
    /// Places handed out so far; the nth entry writes row n-1 of positions and timings.
    /// </summary>
    int count;
    int i;
    public Text[] positions;
    public Text[] timings;
    public GameObject[] images;
    public GameObject[] others;
    public GameObject newParent;
    public GameObject t;
    public GameObject c;
    /// <summary>
    /// Level number read by UnlockLevel; only the values 2 to 11 have rewards.
    /// </summary>
    public int index;
    public GameObject win;
    GameObject go;
    public GameObject bg;
    public Vector3 newPos;

    int money;
    /// <summary>
    /// The player's finishing place, 0 until the player crosses.
    /// </summary>
    int player;

    /// <summary>
    /// Called only for places 1 to 3. Prizes rise with index in pairs: levels 2-3 pay
    /// 5000/3000/2000, 4-5 pay 7000/5000/3000, and 10-11 pay 12000/10000/8000. Example: index 6 in
    /// 2nd place turns MyMoney 1000 into 7000.
    /// </summary>
    public void UnlockLevel()
    {
        // Only first place writes Level{index} = 1, and index 11 sets no flag at all.
        if (index == 2)
        {
            if (player == 1)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 5000;
                PlayerPrefs.SetInt("Level2", 1);
            }
            if (player == 2)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 3000;

            }
            if (player == 3)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 2000;

            }

        }
        if (index == 3)
        {
            if (player == 1)
            {
                PlayerPrefs.SetInt("Level3", 1);
                money = PlayerPrefs.GetInt("MyMoney") + 5000;
            }
            if (player == 2)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 3000;

            }
            if (player == 3)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 2000;

            }

        }
        if (index == 4)
        {
            if (player == 1)
            {
                PlayerPrefs.SetInt("Level4", 1);
                money = PlayerPrefs.GetInt("MyMoney") + 7000;
            }
            if (player == 2)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 5000;

            }
            if (player == 3)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 3000;

            }

        }
        if (index == 5)
        {
            if (player == 1)
            {
                PlayerPrefs.SetInt("Level5", 1);

                money = PlayerPrefs.GetInt("MyMoney") + 7000;
            }
            if (player == 2)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 5000;

            }
            if (player == 3)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 3000;

            }

        }
        if (index == 6)
        {
            if (player == 1)
            {
                PlayerPrefs.SetInt("Level6", 1);
                money = PlayerPrefs.GetInt("MyMoney") + 8000;
            }
            if (player == 2)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 6000;

            }
            if (player == 3)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 4000;

            }

        }
        if (index == 7)
        {
            if (player == 1)
            {
                PlayerPrefs.SetInt("Level7", 1);


                money = PlayerPrefs.GetInt("MyMoney") + 8000;
            }
            if (player == 2)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 6000;

            }
            if (player == 3)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 4000;

            }

        }
        if (index == 8)
        {
            if (player == 1)
            {
                PlayerPrefs.SetInt("Level8", 1);

                money = PlayerPrefs.GetInt("MyMoney") + 10000;
            }
            if (player == 2)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 8000;

            }
            if (player == 3)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 6000;

            }

        }
        if (index == 9)
        {
            if (player == 1)
            {
                PlayerPrefs.SetInt("Level9", 1);

                money = PlayerPrefs.GetInt("MyMoney") + 10000;
            }
            if (player == 2)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 8000;

            }
            if (player == 3)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 6000;

            }

        }
        if (index == 10)
        {
            if (player == 1)
            {
                PlayerPrefs.SetInt("Level10", 1);
                money = PlayerPrefs.GetInt("MyMoney") + 12000;
            }
            if (player == 2)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 10000;

            }
            if (player == 3)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 8000;

            }

        }
        if (index == 11)
        {
            if (player == 1)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 12000;
            }
            if (player == 2)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 10000;

            }
            if (player == 3)
            {
                money = PlayerPrefs.GetInt("MyMoney") + 8000;

            }

        }
        PlayerPrefs.SetInt("MyMoney", money);



    }
    void OnTriggerEnter(Collider other)
    {
        // Every qualifying trigger entry advances count, so an AI car entering twice takes two
        // places. The player, once placed, is not placed or paid again.
        if (other.gameObject.name == "Player" && player > 0) return;
        // AI cars are matched by tag alone; a row is named for the player only when the entering
        // object's name is Player.
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Others" || other.gameObject.tag == "1")
        {
            count++;
            if (count == 1)
            {
                // The time for this place is the text on the first child of BackgroundTimer,
                // copied as shown at the moment of entry.
                timings[0].text = GameObject.Find("BackgroundTimer").transform.GetChild(0).gameObject.GetComponent<Text>().text;


                if (other.gameObject.name == "Player")

                {
                    player = 1;

                    positions[0].text = "Player";
                    // On a win, the camera's follow target becomes a win object spawned at newPos,
                    // so the view stays on it.
                    go = Instantiate(win, newPos, Quaternion.identity);
                    RMCSmoothFollow.target = go.transform;
                    GameObject.Find("FireWorkSound").gameObject.GetComponent<AudioSource>().Play();


                    UnlockLevel();
                    StartCoroutine(WaitForMenu());


                }
                else
                {
                    positions[0].text = "Robert";
                }

            }
            else
            {
                // Places 2 and 3 still pay through UnlockLevel; places 4 to 8 only fill their row.
                if (count == 2)
                {
                    timings[1].text = GameObject.Find("BackgroundTimer").transform.GetChild(0).gameObject.GetComponent<Text>().text;


                    if (other.gameObject.name == "Player")
                    {
                        player = 2;

                        UnlockLevel();
                        positions[1].text = "Player";

                    }
                    else
                    {
                        positions[1].text = "Josh";
                    }
                }
                else
                {
                    if (count == 3)
                    {
                        timings[2].text = GameObject.Find("BackgroundTimer").transform.GetChild(0).gameObject.GetComponent<Text>().text;


                        if (other.gameObject.name == "Player")
                        {
                            player = 3;

                            UnlockLevel();
                            positions[2].text = "Player";
                        }
                        else
                        {
                            positions[2].text = "Denny";
                        }
                    }
                    else
                    {
                        if (count == 4)
                        {
                            timings[3].text = GameObject.Find("BackgroundTimer").transform.GetChild(0).gameObject.GetComponent<Text>().text;


                            if (other.gameObject.name == "Player")
                            {
                                player = 4;

                                positions[3].text = "Player";
                            }
                            else
                            {
                                positions[3].text = "Stephan";
                            }
                        }
                        else
                        {
                            if (count == 5)
                            {
                                timings[4].text = GameObject.Find("BackgroundTimer").transform.GetChild(0).gameObject.GetComponent<Text>().text;


                                if (other.gameObject.name == "Player")
                                {
                                    player = 5;

                                    positions[4].text = "Player";
                                }
                                else
                                {
                                    positions[4].text = "Henry";
                                }
                            }
                            else
                            {
                                if (count == 6)
                                {
                                    timings[5].text = GameObject.Find("BackgroundTimer").transform.GetChild(0).gameObject.GetComponent<Text>().text;


                                    if (other.gameObject.name == "Player")
                                    {
                                        player = 6;

                                        positions[5].text = "Player";
                                    }
                                    else
                                    {
                                        positions[5].text = "Richard";
                                    }
                                }
                                else
                                {
                                    if (count == 7)
                                    {
                                        timings[6].text = GameObject.Find("BackgroundTimer").transform.GetChild(0).gameObject.GetComponent<Text>().text;


                                        if (other.gameObject.name == "Player")
                                        {
                                            player = 7;

                                            positions[6].text = "Player";
                                        }
                                        else
                                        {
                                            positions[6].text = "Winston";
                                        }
                                    }
                                    else
                                    {
                                        // Entries past the eighth still raise count but fill no
                                        // row.
                                        if (count == 8)
                                        {
                                            timings[7].text = GameObject.Find("BackgroundTimer").transform.GetChild(0).gameObject.GetComponent<Text>().text;


                                            if (other.gameObject.name == "Player")
                                            {
                                                player = 8;

                                                positions[7].text = "Player";
                                            }
                                            else
                                            {
                                                positions[7].text = "Peter";
                                            }
                                        }
                                    }



                                }

                            }

                        }
                    }
                }


            }
        }


        // Runs for every entering object, tagged or not, and removes its AI controller component
        // if it has one.
        if (other.gameObject.GetComponent<RCC_AICarController>())
        {
            Destroy(other.gameObject.GetComponent<RCC_AICarController>());
        }


        if (other.gameObject.name == "Player")
        {
            bg.gameObject.SetActive(true);

            t.gameObject.SetActive(false);
            // Only a non-win stops the camera follow; after a win it keeps tracking the win
            // object.
            if (player > 1)
            {
                Camera.main.gameObject.GetComponent<RMCSmoothFollow>().enabled = false;

            }

            // The player's car, as a win has already turned RMCSmoothFollow.target to the win object.
            Destroy(other.gameObject.GetComponent<WrongWay>());

            // Needs at least 8 images, positions and timings, and 10 others.
            for (i = 0; i < 8; i++)
            {
                images[i].gameObject.SetActive(true);
            }


            // Placeholders fill the rows not yet reached. Example: the player finishing 3rd leaves
            // count at 3, so rows 3 to 7 (4th to 8th) show dashes.
            for (i = count; i < 8; i++)
            {
                positions[i].text = "-----";
                timings[i].text = "-- : --";
            }

            // Moving t, c and the ten others under newParent lets one SetActive(false) hide them
            // all.
            for (i = 0; i < 10; i++)
            {
                others[i].transform.SetParent(newParent.transform);

            }
            t.transform.SetParent(newParent.transform);
            c.transform.SetParent(newParent.transform);
            newParent.gameObject.SetActive(false);
            StartCoroutine(WaitForMenu());
        }


    }
    /// <summary>
    /// A player win starts this twice, once from the first-place branch and once from the crossing
    /// block; both load the same scene.
    /// </summary>
    IEnumerator WaitForMenu()
    {


        yield return new WaitForSeconds(10.0f);
        SceneManager.LoadScene("Menu");
    }
}
