using UnityEngine;

public class MapCell : MonoBehaviour
{
    public float killThirst;
    public bool warHero;
    public MapDoor[] mapDoors;

    // Use this for initialization
    void Start()
    {
        // Random.value lies in [0, 1]. When two cells overlap, the one with the higher value
        // destroys the other.
        killThirst = Random.value;
        mapDoors = GetComponentsInChildren<MapDoor>();
    }

    // Update is called once per frame
    void Update()
    {

        // This runs every frame, so any door not yet marked connected is destroyed at that point.
        foreach (MapDoor door in mapDoors)
        {
            if (!door.connected)
            {
                if (door != null)
                {
                    Destroy(door.gameObject);
                }
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        Debug.Log("********************************");
        Debug.Log("I AM THE COLLIDER: " + gameObject.name);
        Debug.Log("MY THIRST: " + killThirst);
        Debug.Log("------------------");
        Debug.Log("COLLDING WITH: " + other.name);

        // Only another cell has a thirst to compare; a door or any other collider is passed over.
        MapCell theirCell = other.GetComponent<MapCell>();
        if (other.gameObject != null && theirCell != null)
        {
            Debug.Log("THEIR THIRST: " + theirCell.killThirst);

            // Once warHero is set, this cell destroys no further overlapping cells.
            if (killThirst > theirCell.killThirst && !warHero)
            {
                Destroy(other.gameObject);
                warHero = true;
            }
        }

        Debug.Log("********************************");

    }
}
