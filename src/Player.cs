/*
 * On Awake, places four copies of the player prefab at pos[0] to pos[3] under this object, named 0
 * to 3, so pos needs at least four entries.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public GameObject player;
    public Vector3[] pos = new Vector3[4];
    void Awake()
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject people = Instantiate(player, pos[i], Quaternion.identity) as GameObject;
            people.transform.parent = transform;
            people.name = i.ToString();
        }

    }
}
