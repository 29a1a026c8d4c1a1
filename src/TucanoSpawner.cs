/*
 * Every spawnInterval seconds, spawns a Tucano at height spawnY on a random side, at plus or minus
 * spawnXDistance in world x, as long as the shared count kept by Tucano is below maxTucanos.
 */
using System.Collections;
using UnityEngine;

public class TucanoSpawner : MonoBehaviour
{
    [Header("Spawn Settings")]
    public GameObject tucanoPrefab;
    public float spawnInterval = 3f;      // uma a cada 3s
    public float spawnY = 7f;
    public float spawnXDistance = 12f;

    public static int currentTucanoCount;


    [Header("Limites")]
    public int maxTucanos = 8;

    void Start()
    {
        StartCoroutine(SpawnRoutine());
    }

    IEnumerator SpawnRoutine()
    {
        while (true)
        {
            if (currentTucanoCount < maxTucanos)
            {
                SpawnTucano();
            }
            yield return new WaitForSeconds(spawnInterval);
        }
    }

    void SpawnTucano()
    {
        // The int overload excludes the maximum, so this is 0 or 1. By default, 0 spawns at x -12
        // moving right, and 1 spawns at x +12 moving left.
        int fromRight = Random.Range(0, 2);

        float x = fromRight == 0 ? -spawnXDistance : spawnXDistance;
        Vector3 spawnPos = new Vector3(x, spawnY, 0);

        GameObject t = Instantiate(tucanoPrefab, spawnPos, Quaternion.identity);
        t.GetComponent<Tucano>().startFromRight = fromRight == 1;
    }
}
