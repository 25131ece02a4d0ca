/*
 * Runs one round of play. Awake freezes time until Begin is called. Plants then spawn at random
 * empty spawners on a shrinking delay. Plant calls PlantBloomed or PlantDied, and once
 * plantsCompleted reaches maxPlants the score canvas is shown. Spawn timing alternates between
 * scheduling, when nextSpawn is null, and firing.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class MainManager : MonoBehaviour
{
    public int score;
    public int plantsThrived;
    public int plantsPerished;
    public int plantsCompleted;
    public int maxPlants;
    public List<PlantSpawner> spawners;

    public float initialSpawnDelay;
    public float spawnAcceleration;
    public float? nextSpawn;

    public Canvas scoreCanvas;
    public Canvas startCanvas;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI thrivedText;
    public TextMeshProUGUI perishedText;

    private void Awake()
    {
        // store spawners
        spawners.AddRange(FindObjectsOfType<PlantSpawner>());

        // freeze game time till begin
        Time.timeScale = 0;
    }

    private void Start()
    {
        // The first plant appears at load, even while time is frozen.
        SpawnPlantRandom();
    }

    private void Update()
    {
        // spawn plant on time
        if (!nextSpawn.HasValue)
        {
            // Time.time does not advance while timeScale is 0, so this deadline only passes after
            // Begin.
            nextSpawn = Time.time + initialSpawnDelay;
        }
        else if (Time.time >= nextSpawn)
        {
            SpawnPlantRandom();

            // Each spawn shortens the delay but keeps it within 2–10 seconds; for example, 5 with
            // acceleration 0.5 gives 4.5, 4, and so on down to 2.
            initialSpawnDelay = Mathf.Clamp(initialSpawnDelay - spawnAcceleration, 2, 10);
            // Clearing it makes the next Update schedule a fresh deadline with the new delay.
            nextSpawn = null;
        }

        // run endGame after completing set plants
        if (plantsCompleted >= maxPlants)
        {
            // Keeps running every frame once the limit is reached, rewriting the same text.
            EndGame();
        }
    }

    public void PlantDied()
    {
        // Score is bloom count minus death count and can go negative.
        score--;
        plantsPerished++;
        plantsCompleted++;
    }

    public void PlantBloomed()
    {
        score++;
        plantsThrived++;
        plantsCompleted++;
    }

    public void SpawnPlantRandom()
    {
        // Tries up to 100 random spawners whose plant is null; a destroyed plant compares equal to
        // null. If every spawner is occupied, this spawn is skipped.
        for (int i = 0; i < 100; ++i)
        {
            int index = Random.Range(0, spawners.Count);
            if (spawners[index].plant == null)
            {
                spawners[index].SpawnPlant();
                return;
            }
        }
    }

    public void EndGame()
    {
        // freeze time and display score
        Time.timeScale = 0;
        scoreCanvas.gameObject.SetActive(true);
        scoreText.text = "score: " + score;
        thrivedText.text = plantsThrived + " plants thrived";
        perishedText.text = plantsPerished + " plants perished";
    }

    public void ReloadScene()
    {
        // reload scene
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Begin()
    {
        // unfreeze time, hide start canvas
        Time.timeScale = 1;
        startCanvas.gameObject.SetActive(false);
    }
}
