/*
 * Lays a column of coins ahead of the spawner. Each SpawnCoins call steps z through 0, 25, ... 175
 * (8 coins), picks x within 8 units of the x read at Start, and moves the spawner to each point
 * before instantiating. Afterwards z goes back to the start, while x keeps the last random value.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour
{
    public GameObject coin;
    private float startX;
    private float startZ;
    private int spawnSpacing = 25;
    private int spawnLength = 180;
    private float xConst = 8f;

    void Start()
    {
        startX = this.transform.position.x;
        SpawnCoins();
    }

    public void SpawnCoins()
    {
        startZ = this.transform.position.z;

        for (int i = 0; i < spawnLength; i += spawnSpacing)
        {
            transform.position = new Vector3(Random.Range(startX + xConst, startX - xConst), transform.position.y, startZ + i);
            Instantiate(coin, transform.position, coin.transform.rotation);
        }

        transform.position = new Vector3(transform.position.x, transform.position.y, startZ);
    }
}
