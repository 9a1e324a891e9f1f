/*
 * Launches random fruit and bombs upward from below the view, each on its own timer. Each frame,
 * Update compares each timer with game time. When a timer is due, it moves the spawner itself to a
 * random x on the line y = -6 and spawns there. It then pushes the object upward with a slight
 * sideways tilt and reschedules that timer with random jitter.
 */
using UnityEngine;

public class FruitSpawner : MonoBehaviour
{
    public GameObject[] fruit;
    public GameObject bombPrefab;
    public float fruitSpeed;
    public float velOffset;
    public float fruitSpawnDelay, bombSpawnDelay;
    float fruitTimer, bombTimer;
    
    void Awake()
    {
        fruitTimer = Time.time + fruitSpawnDelay;
        bombTimer = Time.time + bombSpawnDelay;
    }

    void Update()
    {
        if (fruitTimer < Time.time)
        {
            transform.position = new Vector3(Random.Range(-6f, 6f), -6, 0);
            // Every fruit entry and bombPrefab need a Rigidbody2D, since the force is applied
            // through it.
            GameObject obj = Instantiate(fruit[Random.Range(0, fruit.Length)], transform.position, Quaternion.identity);
            float speed = fruitSpeed + Random.Range(-velOffset, velOffset);
            Vector3 direction = new Vector3(Random.Range(-0.1f, 0.1f), 1, 0);
            obj.GetComponent<Rigidbody2D> ().AddForce (direction * speed);
            // Jitter brings the next fruit 0.6 s earlier up to 0.2 s later, e.g. delay 1 gives 0.4
            // to 1.2 s.
            fruitTimer = Time.time + fruitSpawnDelay + Random.Range(-0.6f, 0.2f);
        }
        if (bombTimer < Time.time)
        {
            transform.position = new Vector3(Random.Range(-6f, 6f), -6, 0);
            GameObject obj = Instantiate(bombPrefab, transform.position, Quaternion.identity);
            float speed = fruitSpeed + Random.Range(-50f, 50f);
            Vector3 direction = new Vector3(Random.Range(-0.1f, 0.1f), 1, 0);
            obj.GetComponent<Rigidbody2D> ().AddForce (direction * speed);
            // The float overload makes this offset run from -1 to 2 s, so bombs can come up to 3 s
            // apart beyond the base delay.
            bombTimer = Time.time + bombSpawnDelay + Random.Range(-1, 2f);
        }
    }
}
