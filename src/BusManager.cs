/*
 * Reparents passengers under the given transform so they move with it.
 */
using UnityEngine;

public class BusManager : MonoBehaviour
{
   public GameObject passengers;

    public void setChild(Transform t)
    {
        passengers.transform.parent = t;
    }


}
