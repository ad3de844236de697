/*
 * Trigger wall that tracks each car's checkpoint progress. It reacts only to colliders tagged "1",
 * "Others" or "Player" and looks up the CarHandler on the collider's root object. Its wallIndex
 * comes from RoadPositionSystem.
 */
using UnityEngine;
namespace Velnotia.PositionSystem
{
    public class RoadWall : MonoBehaviour
    {
        public bool passed;
        public int wallIndex = 1;
        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag =="1"||other.gameObject.tag == "Others" || other.gameObject.tag == "Player")
            {
                var cs = other.transform.root.gameObject.GetComponent<CarHandler>();
                if (cs != null)
                {

                    // Counts a crossing only when this wall is the car's next point, so other
                    // walls ignore the car.
                    if (cs.getNextPointIndexSystem() == wallIndex)
                    {
                        cs.numbersOfCrossedTheCheckPoint++;

                    }
                }
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "1" || other.gameObject.tag == "Others" || other.gameObject.tag == "Player")
            {
                var cs = other.transform.root.gameObject.GetComponent<CarHandler>();
                if (cs != null)
                {

                    if (cs.getNextPointIndexSystem() == wallIndex)
                    {
                        Vector3 diff = other.gameObject.transform.position - transform.position;

                        // A negative dot means the car left on the side opposite the wall's
                        // forward axis, so it is recorded as past this wall. Otherwise its last
                        // index is set to the previous wall.
                        if (Vector3.Dot(transform.forward, diff) < 0)
                        {

                            cs.setLastPtIndex(wallIndex);
                        }
                        else
                        {
                            cs.setLastPtIndex(wallIndex - 1);
                        }
                    }

                }
            }
            // Set by any collider named "Player", whatever its tag, and never reset here.
            if (other.gameObject.name == "Player")
            {
                passed = true;
            }

        }
        public void setWallIndex(int index)
        {
            wallIndex = index;
        }

        public void OnDrawGizmos()
        {

            Gizmos.color = Color.blue;
            Gizmos.DrawLine(GetComponent<Collider>().transform.position, GetComponent<Collider>().transform.position + GetComponent<Collider>().transform.forward.normalized * 10);


        }
    }
}
