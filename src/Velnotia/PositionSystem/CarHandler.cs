using UnityEngine;
namespace Velnotia.PositionSystem
{
    /// <summary>
    /// A car's progress: its lap and the last wall it passed (0 before the first wall).
    /// </summary>
    public class CarHandler : MonoBehaviour
    {
        public int currentLap;
        public int numbersOfCrossedTheCheckPoint;
        public PositionLabelController PosLabelController;
        private int lastPtIndex;
        private RoadPositionSystem roadPositionSystem;

        private void Start()
        {
            roadPositionSystem = FindObjectOfType<RoadPositionSystem>();
        }

        public int getLastPtIndex()
        {
            return lastPtIndex;
        }

        public void setLastPtIndex(int index)
        {
            lastPtIndex = index;
        }

        /// <summary>
        /// The wall the car must cross next. In a lap race the last wall is followed by wall 1.
        /// </summary>
        public int getNextPointIndexSystem()
        {
            if (roadPositionSystem.isLap && lastPtIndex == roadPositionSystem.getNumbersOfCheckPoints())
            {
                return 1;
            }
            return lastPtIndex + 1;
        }

        /// <summary>
        /// The road segment the car is on, from its last road point to the next.
        /// </summary>
        public Vector3 getRoadDirection()
        {
            return roadPositionSystem.roadPoints[lastPtIndex + 1].position - roadPositionSystem.roadPoints[lastPtIndex].position;
        }
    }
}
