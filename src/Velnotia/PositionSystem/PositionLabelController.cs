/*
 * Shows a car's race-position sprite, then retags and renames the parent car object to match. The
 * tags it sets are the only ones RoadWall's triggers accept. The sprite renderer is fetched only
 * in Start, so setNewSprite must not run before Start.
 */
using UnityEngine;
namespace Velnotia.PositionSystem
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class PositionLabelController : MonoBehaviour
    {
        SpriteRenderer sr;

        private void Start()
        {
            sr = GetComponent<SpriteRenderer>();
        }

        public void setNewSprite(Sprite s) {

            if(sr.sprite != s)
            {
             sr.sprite = s;
            }
            // Sprite name "11" gives the parent tag "1", but a car whose mySelf is "Player" is
            // renamed "Player" while its tag stays "1".
            if(s.name == "11")
            {
                transform.parent.tag = "1";
                transform.parent.name = "1";Positioncontroller.position = s.name;
                if (this.transform.parent.GetComponent<RCC_CarControllerV3>().mySelf =="Player")
                {
                    transform.parent.name = "Player";
                   
                }

            }
            else
            {
                if (transform.parent.GetComponent<RCC_CarControllerV3>().mySelf == "Player") {
                    Positioncontroller.position = s.name;
                    transform.parent.tag = "Player";
                    transform.parent.name = "Player";
                }
                else
                {
                    transform.parent.tag = "Others";
                    transform.parent.name = "Others";
                }
              
            }
         
            
        }
    }
}
