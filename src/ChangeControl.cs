/*
 * Handles touch presses on control-scheme buttons, with the behaviour picked by the pressed
 * object's name. ChangeControl opens the panel and hides the current button. Arrow, Tilt and Steer
 * pass 0, 1 or 2 to the RCC_MobileButtons on the object or one of its parents, close the panel and
 * store the same number as MyControl. Any press, even one with an unmatched name, plays the
 * AudioSource on the object named Button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeControl : MonoBehaviour, IPointerDownHandler
{
    public GameObject controlPanel;
    public GameObject currentButton;

    public void OnPointerDown(PointerEventData data)
    {
        if (gameObject.name == "ChangeControl")
        {
            controlPanel.gameObject.SetActive(true);
            currentButton.gameObject.SetActive(false);
        }

        if (gameObject.name == "Arrow")
        {
            gameObject.GetComponentInParent<RCC_MobileButtons>().ChangeController(0);
            controlPanel.gameObject.SetActive(false);
            currentButton.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MyControl", 0);

        }
        if (gameObject.name == "Tilt")
        {
            gameObject.GetComponentInParent<RCC_MobileButtons>().ChangeController(1);
            controlPanel.gameObject.SetActive(false);
            currentButton.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MyControl", 1);
        }
        if (gameObject.name == "Steer")
        {
            gameObject.GetComponentInParent<RCC_MobileButtons>().ChangeController(2);
            controlPanel.gameObject.SetActive(false);
            currentButton.gameObject.SetActive(true);

            PlayerPrefs.SetInt("MyControl", 2);
        }
        GameObject.Find("Button").gameObject.GetComponent<AudioSource>().Play();
    }

}
