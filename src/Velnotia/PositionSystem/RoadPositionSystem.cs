/*
 * Ranks cars along a route of checkpoints and gives each car its position sprite. Start turns the
 * children of waypointsContainer into trigger walls built from colliderPrefab, gives each wall a
 * 1-based index and marks one wall as the finish line. RoadWall then updates each car's checkpoint
 * progress. Every frame, Update sorts the cars and gives the car at sorted index i the sprite
 * positionLabels[i], and GetPositionsList reads that same order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Velnotia.PositionSystem
{
    public class RoadPositionSystem : MonoBehaviour
    {
        [Header("Checkpoints")]

        [Space(height: 10)]
        public Transform directionForTheStartCheckPoint;
        /// <summary>
        /// Filled in Start from waypointsContainer. Each entry is then replaced by the wall spawned
        /// at its position.
        /// </summary>
        public GameObject[] checkPoints;
        public Transform directionForTheFinishCheckPoint;
        [HideInInspector]
        public CarHandler[] cars;
        [Header("Collider prefab")]
        [Space(height: 10)]
        public GameObject colliderPrefab;

        [Header("Lap Mode Configuration")]
        [Space(height: 10)]
        public bool isLap;
        public int numbersOfLaps;
        public Transform waypointsContainer;
        public Transform mainParent;

        [Header("Postion labels source")]
        [Space(height: 10)]
        public Sprite[] positionLabels;

        string[] positions;

        [HideInInspector]
        public Transform[] roadPoints;

        float gizmoRadius = 0.5f;

        void Start()
        {
            checkPoints = new GameObject[waypointsContainer.childCount];
            for (int i = 0; i < waypointsContainer.childCount; i++) {
                checkPoints[i] = waypointsContainer.GetChild(i).gameObject;
            }
            if (!isLap)
            {
                numbersOfLaps = 0;
            }
            cars = FindObjectsOfType<CarHandler>();

            // The start marker comes first and the finish marker last, so three waypoints give
            // five points, with indices 1 to 3 being the waypoints. Only these interior points get
            // walls, because each wall needs a previous and a next point to orient it.
            roadPoints = new Transform[checkPoints.Length + 2];

            roadPoints[0] = directionForTheStartCheckPoint;
            roadPoints[roadPoints.Length - 1] = directionForTheFinishCheckPoint;
            for (int i = 1; i < roadPoints.Length - 1; i++)
            {
                roadPoints[i] = checkPoints[i - 1].transform;
            }

            for (int i = 1; i < roadPoints.Length - 1; i++)
            {
               
                var cln = Instantiate(colliderPrefab, colliderPrefab.transform.position, colliderPrefab.transform.rotation);
                cln.transform.SetParent(mainParent.transform);
                cln.transform.position = roadPoints[i].transform.position;
                Vector3 v = roadPoints[i + 1].transform.position - roadPoints[i].transform.position;
                Vector3 v2 = roadPoints[i - 1].transform.position - roadPoints[i].transform.position;
     

                // Points the wall's right axis at the next point, then turns it back by half the
                // angle between the to-next and to-previous vectors. A straight stretch gives 180,
                // a yaw drop of 90, and a right-angle bend gives 90, a drop of 45.
                cln.transform.right = v;

                float angle = Vector3.Angle(v, v2);

                Vector3 eulerAngles = cln.transform.rotation.eulerAngles;

                eulerAngles.y -= angle/2;

                cln.transform.rotation = Quaternion.Euler(eulerAngles);
                var rw = cln.GetComponent<RoadWall>();
                // RoadWall reacts only to a car whose getNextPointIndexSystem equals this index.
                rw.setWallIndex(i);
                checkPoints[i - 1] = cln;
                Debug.DrawLine(cln.transform.position, cln.transform.position +cln.transform.forward.normalized*50 , Color.blue);
            }
            // In lap mode the first wall is the finish line and gets the lap count; otherwise the
            // last wall is. With no waypoints, no finish line is added.
            if (checkPoints.Length != 0)
            {
                if (isLap)
                {
                    var fl = checkPoints[0].AddComponent<FinishLine>();
                    fl.numbersOfLaps = numbersOfLaps;
                    fl.isLap = true;
                }
                else
                {
                    checkPoints[checkPoints.Length - 1].AddComponent<FinishLine>();
                }
            }
        }
   

        void Update()
        {
            Array.Sort(cars, CompareCarPos);		// Sort players according to the nearest checkpoints
            updatePositionLabels();
        }
        void OnDrawGizmos()
        {
            if (roadPoints.Length > 1)
            {

                for (int i = 0; i < checkPoints.Length; i++)
                {
                    Gizmos.color = Color.white;
                    Gizmos.DrawWireSphere(checkPoints[i].transform.position, gizmoRadius);
                    // Appends i+1 to any checkpoint name that does not end in a digit, so "Gate"
                    // at index 0 becomes "Gate1". Names already ending in a digit are left alone.
                    char c= checkPoints[i].name[checkPoints[i].name.Length - 1];
                    if (c > '9' || c < '0')
                    {
                        checkPoints[i].name += (i + 1);
                    }
                    if (i > 0) {
                        Gizmos.color = Color.red;
                        Gizmos.DrawLine(checkPoints[i - 1].transform.position, checkPoints[i].transform.position);
                    }
                }


            }
        }

        public int getNumbersOfCheckPoints()
        {
            return checkPoints.Length;
        }
        public string[] GetPositionsList()
        {
            // The array is sized from cars on the first call and reused after that. It returns
            // names in the order of the last sort.
            if (positions == null) {
                positions = new string[cars.Length];
            }
            for (int i=0;i< cars.Length;i++)
            {
                positions[i] = cars[i].name; 
            }
            return positions;
        }
      
        void updatePositionLabels()
        {
            // Needs at least one sprite per car; otherwise it logs an error and changes no label.
            // Cars without a label controller are skipped but still hold their rank.
            if(cars.Length <= positionLabels.Length)
            {
                for(int i=0;i<cars.Length;i++)
                {
                    if (cars[i].PosLabelController != null) {
                        cars[i].PosLabelController.setNewSprite(positionLabels[i]);
                    }
                }
            }
            else
            {
                Debug.LogError("Road Position System: please attach more position lables");
            }
        }
        /// <summary>
        /// A negative result puts a ahead of b. More laps rank first, then a higher last checkpoint
        /// index, then whichever car is further along a's road direction. For example, with the
        /// same lap and index, a being 5 units ahead along roadDir gives pDot 5 and returns -1.
        /// </summary>
        int CompareCarPos(CarHandler a, CarHandler b)
        {
            if (a.currentLap < b.currentLap)
            {
                return 1;
            }
            else if (a.currentLap > b.currentLap)
            {
                return -1;
            }
            else
            {
                if (a.getLastPtIndex() < b.getLastPtIndex())
                {
                    return 1;
                }
                else if (a.getLastPtIndex() > b.getLastPtIndex())
                {
                    return -1;
                }
                else if (a.getLastPtIndex() == b.getLastPtIndex())
                {
                    Vector3 roadDir = a.getRoadDirection();
                    Vector3 diff = a.gameObject.transform.position - b.gameObject.transform.position;
                    float pDot = Vector3.Dot(roadDir, diff);
                    if (pDot < 0)
                    {
                        return 1;
                    }
                    else if (pDot > 0)
                    {
                        return -1;
                    }
                    else if (Mathf.Approximately(pDot, 0))
                    {
                        return 0;
                    }
                }
            }
                // Reached when no branch above has returned, and ranks a behind b.
                return 1;
        }
    }
}
