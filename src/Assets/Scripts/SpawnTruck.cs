/*
 * Activates the truck picked by the saved "player" index and places it at this object's position
 * and rotation.
 */
using UnityEngine;

public class SpawnTruck : MonoBehaviour
{
    public GameObject[] Truck;
    void Awake() 
    {
        // An unset "player" key reads as 0, and the index must fall within Truck.
        Truck[PlayerPrefs.GetInt("player")].SetActive(true);
        Truck[PlayerPrefs.GetInt("player")].transform.position = this.gameObject.transform.position;
        Truck[PlayerPrefs.GetInt("player")].transform.rotation = this.gameObject.transform.rotation;
    }
    void Update()
    {
        
    }
}
