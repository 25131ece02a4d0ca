/*
 * Spawn point: instantiates a random prefab at its position with random uniform scale. It keeps
 * the instance in plant, which MainManager checks for occupancy.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlantSpawner : MonoBehaviour
{
    public List<GameObject> plantPrefabs;
    public GameObject plant;
    public float maxScale;

    public void SpawnPlant()
    {
        // spawn prefab and randomize scale to add variance
        plant = Instantiate(plantPrefabs[Random.Range(0, plantPrefabs.Count)], transform.position, Quaternion.identity);
        // Scale lies between 0.5 and maxScale; z stays 1.
        float scale = Random.Range(.5f, maxScale);
        plant.transform.localScale = new Vector3(scale, scale, 1);
    }
}
