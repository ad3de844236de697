using UnityEngine;
namespace Velnotia.PositionSystem
{
    /// <summary>
    /// Counts a lap when a car crosses the finishing wall having passed every wall before it in
    /// order.
    /// </summary>
    public class FinishLine : MonoBehaviour
    {
        public bool isLap;
        public int numbersOfLaps;
        private RoadPositionSystem roadPositionSystem;

        private void Start()
        {
            roadPositionSystem = FindObjectOfType<RoadPositionSystem>();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "1" || other.gameObject.tag == "Others" || other.gameObject.tag == "Player")
            {
                var cs = other.transform.root.gameObject.GetComponent<CarHandler>();
                if (cs != null)
                {
                    // RoadWall's OnTriggerExit has not moved lastPtIndex yet, so it still holds the
                    // wall before this one: the last wall in a lap race (the finish is wall 1), the
                    // one before the last in point-to-point (the finish is the last wall).
                    int lastWall = roadPositionSystem.getNumbersOfCheckPoints();
                    int wallBefore = isLap ? lastWall : lastWall - 1;
                    int maxLap = isLap ? numbersOfLaps : 1;
                    if (cs.getLastPtIndex() == wallBefore && cs.currentLap < maxLap)
                    {
                        cs.currentLap++;
                    }
                }
            }
        }
    }
}
