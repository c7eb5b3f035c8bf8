/*
 * Shows one randomly chosen object from objectPool by hiding the object at currentIndex and
 * showing the newly picked one; the pick can repeat the current index.
 */
using UnityEngine;

public class Aleatore : MonoBehaviour
{

    public GameObject[] objectPool;
    private int currentIndex;

    public void Start()
    {
        // Integer Random.Range excludes its maximum, so indices run from 0 to Length minus 1.
        int newIndex = UnityEngine.Random.Range(0, objectPool.Length);
        objectPool[currentIndex].SetActive(false);
        currentIndex = newIndex;
        objectPool[currentIndex].SetActive(true);
    }

    public void NewRandomObject()
    {
        int newIndex = UnityEngine.Random.Range(0, objectPool.Length);
        objectPool[currentIndex].SetActive(false);
        currentIndex = newIndex;
        objectPool[currentIndex].SetActive(true);
    }
}
