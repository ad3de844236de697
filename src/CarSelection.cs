/*
 * Runs a garage screen that shows one of eight car prefabs at a time and lets the player step
 * through, buy and choose them. Awake loads the prefabs from Resources in a fixed order and shows
 * the car at index. SelectCarNext and SelectCarPrevious destroy the current preview and call
 * SetCar for the neighbouring car. SetCar sets the price and toggles Select's agree and accept
 * objects from the ownership keys car2 to car8. Purchasecar charges currentPriceTag from MyMoney
 * and sets the matching key, and SetIndex saves the chosen index as currentCarIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour
{
    public List<GameObject> carList = new List<GameObject>();
    private string path = "GarageCars/";
    public GameObject[] myCarList;
    /// <summary>
    /// The car currently instantiated for display; each move destroys it before SetCar spawns the
    /// next one.
    /// </summary>
    public GameObject hide;
    public GameObject nextPrevious;
    public GameObject priceTag;
    /// <summary>
    /// Static price of the shown car. It is 0 for index 0 or for an owned car, so Purchasecar then
    /// charges nothing.
    /// </summary>
    public static int currentPriceTag;
    public Vector3 pos;
    public GameObject nextButton;
    public GameObject previousButton;
    public int index;

    // Use this for initialization
    void Awake()
    {
        myCarList = new GameObject[8];
        enabled = true;
        // List order fixes the index used everywhere else, and ownership keys follow index+1
        // rather than the prefab's number. Car3 is index 0 and always free; Car1 is index 1 under
        // key car2.
        carList.Add((GameObject)Resources.Load(path + "Car3"));
        carList.Add((GameObject)Resources.Load(path + "Car1"));
        carList.Add((GameObject)Resources.Load(path + "Car5"));
        carList.Add((GameObject)Resources.Load(path + "Car7"));
        carList.Add((GameObject)Resources.Load(path + "Car8"));
        carList.Add((GameObject)Resources.Load(path + "Car6"));
        carList.Add((GameObject)Resources.Load(path + "Car4"));
        carList.Add((GameObject)Resources.Load(path + "Car2"));
        // The price Text sits on the first child of PriceTag.
        priceTag = GameObject.Find("PriceTag").transform.GetChild(0).gameObject;

        nextButton = GameObject.Find("Next");
        previousButton = GameObject.Find("Previous");
        nextPrevious = GameObject.Find("NextPrevious");
        previousButton.GetComponent<Button>().gameObject.SetActive(true);

        // Shows the car at the current index, which is 0 unless set on the component.
        SetCar();





    }



    public void SelectCarNext()
    {
        if (index == carList.Count - 1) return;
        Destroy(hide);
        // Presses past either end return first, keeping the shown car and index within 0 to 7.
        index++;
        SetCar();
        nextPrevious.GetComponent<AudioSource>().Play();

    }
    public void SelectCarPrevious()
    {
        if (index == 0) return;
        Destroy(hide);
        index--;
        SetCar();
        nextPrevious.GetComponent<AudioSource>().Play();

    }

    public void SetIndex()
    {

        // Stores the shown index under currentCarIndex and removes the preview car.
        PlayerPrefs.SetInt("currentCarIndex", index);
        Destroy(hide);

    }



    public void Purchasecar()
    {

        // Deducts the price held at call time. Example: with MyMoney 20000 at an unowned index 3
        // (price 15000), 5000 is left and car4 is set to 1.
        PlayerPrefs.SetInt("MyMoney", PlayerPrefs.GetInt("MyMoney") - currentPriceTag);
        // Index 0 has no key because it is always owned.
        if (index == 1)
        {
            PlayerPrefs.SetInt("car2", 1);

        }
        if (index == 2)
        {
            PlayerPrefs.SetInt("car3", 1);

        }
        if (index == 3)
        {
            PlayerPrefs.SetInt("car4", 1);

        }
        if (index == 4)
        {
            PlayerPrefs.SetInt("car5", 1);

        }
        if (index == 5)
        {
            PlayerPrefs.SetInt("car6", 1);

        }
        if (index == 6)
        {
            PlayerPrefs.SetInt("car7", 1);

        }
        if (index == 7)
        {
            PlayerPrefs.SetInt("car8", 1);

        }
        // The price drops to 0, so a second press charges nothing; agree and accept are toggled
        // only by the next SetCar.
        currentPriceTag = 0;
        priceTag.gameObject.GetComponent<Text>().text = "" + currentPriceTag;
    }

    void SetCar()
    {
        // Spawns at the prefab's own stored position with no rotation.
        hide = Instantiate(carList[index], carList[index].transform.position, Quaternion.identity);
        if (index == 0)
        {
            currentPriceTag = 0;
            priceTag.gameObject.GetComponent<Text>().text = "0";
            Select.agree.gameObject.SetActive(true);
            Select.accept.gameObject.SetActive(false);

        }
        // Every index from 1 to 7 follows one pattern. If key car{index+1} is 1, agree shows and
        // the price is 0; otherwise accept shows and the price rises from 8000 at index 1 to 60000
        // at index 7.
        if (index == 1)
        {
            if (PlayerPrefs.GetInt("car2") == 1)
            {
                Select.agree.gameObject.SetActive(true);
                Select.accept.gameObject.SetActive(false);

                currentPriceTag = 0;
            }
            else
            {
                Select.agree.gameObject.SetActive(false);
                Select.accept.gameObject.SetActive(true);
                currentPriceTag = 8000;
            }
            priceTag.gameObject.GetComponent<Text>().text = "" + currentPriceTag;


        }
        if (index == 2)
        {
            if (PlayerPrefs.GetInt("car3") == 1)
            {
                Select.agree.gameObject.SetActive(true);
                Select.accept.gameObject.SetActive(false);
                currentPriceTag = 0;
            }
            else
            {
                Select.agree.gameObject.SetActive(false);
                Select.accept.gameObject.SetActive(true);
                currentPriceTag = 10000;
            }
            priceTag.gameObject.GetComponent<Text>().text = "" + currentPriceTag;


        }
        if (index == 3)
        {
            if (PlayerPrefs.GetInt("car4") == 1)
            {
                Select.agree.gameObject.SetActive(true);
                Select.accept.gameObject.SetActive(false);
                currentPriceTag = 0;
            }
            else
            {
                Select.agree.gameObject.SetActive(false);
                Select.accept.gameObject.SetActive(true);
                currentPriceTag = 15000;
            }
            priceTag.gameObject.GetComponent<Text>().text = "" + currentPriceTag;


        }
        if (index == 4)
        {
            if (PlayerPrefs.GetInt("car5") == 1)
            {
                Select.agree.gameObject.SetActive(true);
                Select.accept.gameObject.SetActive(false);
                currentPriceTag = 0;
            }
            else
            {
                Select.agree.gameObject.SetActive(false);
                Select.accept.gameObject.SetActive(true);
                currentPriceTag = 20000;
            }
            priceTag.gameObject.GetComponent<Text>().text = "" + currentPriceTag;


        }
        if (index == 5)
        {
            if (PlayerPrefs.GetInt("car6") == 1)
            {
                Select.agree.gameObject.SetActive(true);
                Select.accept.gameObject.SetActive(false);
                currentPriceTag = 0;
            }
            else
            {
                Select.agree.gameObject.SetActive(false);
                Select.accept.gameObject.SetActive(true);
                currentPriceTag = 30000;
            }
            priceTag.gameObject.GetComponent<Text>().text = "" + currentPriceTag;


        }
        if (index == 6)
        {
            if (PlayerPrefs.GetInt("car7") == 1)
            {
                Select.agree.gameObject.SetActive(true);
                Select.accept.gameObject.SetActive(false);
                currentPriceTag = 0;
            }
            else
            {
                Select.agree.gameObject.SetActive(false);
                Select.accept.gameObject.SetActive(true);
                currentPriceTag = 45000;
            }
            priceTag.gameObject.GetComponent<Text>().text = "" + currentPriceTag;


        }
        if (index == 7)
        {
            if (PlayerPrefs.GetInt("car8") == 1)
            {
                Select.agree.gameObject.SetActive(true);
                Select.accept.gameObject.SetActive(false);
                currentPriceTag = 0;
            }
            else
            {
                Select.agree.gameObject.SetActive(false);
                Select.accept.gameObject.SetActive(true);
                currentPriceTag = 60000;
            }
            priceTag.gameObject.GetComponent<Text>().text = "" + currentPriceTag;

        }
    }
    /// <summary>
    /// Removes the preview car without saving a choice.
    /// </summary>
    public void DestroyHide()
    {
        Destroy(hide);
    }
}
