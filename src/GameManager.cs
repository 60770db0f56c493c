/*
 * Keeps a static reference to itself. At start, it shuffles the keys array and activates its first
 * six, so a random six of the placed keys appear each session.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject[] keys;
    public static GameManager instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Shuffle the array of all the keys
        ShuffleArray(keys);

        // Randomly select and enable the desired number of keys
        EnableRandomObjects(6);
    }

    void ShuffleArray(GameObject[] array)
    {
        for (int i = array.Length - 1; i > 0; i--)
        {
            // Fisher-Yates step. Random.Range with ints excludes its upper bound, so i + 1 lets an
            // element stay in place; for 10 keys, the first step picks from 0 to 9.
            int randomIndex = Random.Range(0, i + 1);
            GameObject temp = array[i];
            array[i] = array[randomIndex];
            array[randomIndex] = temp;
        }
    }

    void EnableRandomObjects(int count)
    {
        for (int i = 0; i < count; i++)
        {
            if (i < keys.Length)
            {
                keys[i].SetActive(true);
            }
        }
    }
}
