// The host's part: builds the scene, runs the frames and passes typed input.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public static class Program
{
    public static void Main()
    {
        // BuildScene becomes scene 0, so LoadScene(0) here and any reload of index 0 rebuild the
        // scene from that method.
        SceneManager.scenes.Add(BuildScene);
        SceneManager.LoadScene(0);
        // The first pass runs "wait 0", which advances no frame, so the starting screen prints
        // before any input; the loop ends when ReadLine returns null.
        for (string line = "wait 0"; line != null; line = System.Console.ReadLine())
        {
            System.Console.Write(Command(line));
        }
    }

    // A typed command, then what the screen shows.
    public static string Command(string line)
    {
        // Appending " 0" gives every command a second word, so "begin", a bare "wait" or an
        // unparsable number reads as 0; "scroll -90" splits into scroll, -90 and 0.
        string[] words = (line + " 0").Split(' ');
        float.TryParse(words[1], out float amount);
        switch (words[0])
        {
            case "begin":
                Object.FindObjectOfType<MainManager>().Begin();
                break;
            case "replay":
                Object.FindObjectOfType<MainManager>().ReloadScene();
                break;
            case "scroll":
                Input.mouseScrollDelta = new Vector2(0, amount);
                // Scroll then falls into wait with .02, running exactly one frame, at whose end
                // the engine clears the delta again.
                amount = .02f;
                goto case "wait";
            case "wait":
                // Time advances in 0.02-second frames while more than .01 remains, so "wait 1"
                // runs 50 frames and "wait 0" none.
                for (; amount > .01f; amount -= .02f)
                {
                    Engine.Frame(.02f);
                }
                break;
            default:
                // Unknown or empty commands return only this help, without the screen.
                return "commands: begin, scroll N, wait S, replay\n";
        }
        // FindObjectsOfType sees only objects active in the hierarchy, so prefabs under the
        // inactive holder never print, and the score texts stay hidden while their canvas is
        // inactive.
        string screen = $"time {Time.time:0.0}, sun {Object.FindObjectOfType<SunController>().transform.eulerAngles.z}, score {Object.FindObjectOfType<MainManager>().score}\n";
        foreach (Plant plant in Object.FindObjectsOfType<Plant>())
        {
            screen += $"{plant.GetType().Name} at {plant.transform.position.x}: health {plant.health:0}, scale {plant.transform.localScale.x:0.0}, alpha {plant.GetComponentsInChildren<SpriteRenderer>()[0].color.a:0.0}\n";
        }
        foreach (TextMeshProUGUI text in Object.FindObjectsOfType<TextMeshProUGUI>())
        {
            screen += text.text + "\n";
        }
        return screen;
    }

    // The scene; prefabs sit under an inactive object.
    public static void BuildScene()
    {
        // The inactive holder keeps prefabs out of FindObjectsOfType and so out of every frame's
        // Update; Instantiate gives copies no parent, so they run.
        Transform prefabs = new GameObject().transform;
        prefabs.gameObject.SetActive(false);
        // The Sun sits 10 to the left of its rotating parent: at 270 degrees that puts it at (0,
        // 10), and at 180 at (10, 0).
        Make<Sun>(Make<SunController>(null).transform, -10).transform.parent.eulerAngles = new Vector3(0, 0, 270);
        Make<CircleCollider2D>(null, 7, 1).radius = 1;

        var plant = Make<Plant>(prefabs);
        Make<RelativeJoint2D>(plant.transform).gameObject.AddComponent<Limb>().maxAngularOffset = 40;
        Make<SpriteRenderer>(plant.transform, -.5f, 1).gameObject.AddComponent<RelativeJoint2D>().gameObject.AddComponent<Leaf>().maxAngularOffset = 40;
        Make<Leaf>(plant.transform, .5f, 1).gameObject.AddComponent<SpriteRenderer>();
        var mushroom = Make<Mushroom>(prefabs);
        (mushroom.limbMinScale, mushroom.limbMaxScale) = (.5f, 1.5f);
        Make<Leaf>(Make<SpriteRenderer>(mushroom.transform, 0, 1).transform);
        foreach (Plant kind in new[] { plant, mushroom })
        {
            (kind.health, kind.sunGrowRate, kind.decayRate, kind.limbs) = (50, 3, 2, new List<Limb>());
            (kind.burst, kind.deathBurst) = (Make<ParticleSystem>(prefabs).gameObject, Make<ParticleSystem>(prefabs).gameObject);
        }

        var manager = Make<MainManager>(null);
        for (int x = -4; x <= 4; x += 4)
        {
            var spawner = Make<PlantSpawner>(null, x);
            (spawner.plantPrefabs, spawner.maxScale) = (new List<GameObject> { plant.gameObject, mushroom.gameObject }, 1.5f);
        }
        (manager.spawners, manager.maxPlants, manager.initialSpawnDelay, manager.spawnAcceleration) = (new List<PlantSpawner>(), 5, 6, .5f);
        manager.startCanvas = Make<Canvas>(null);
        Make<TextMeshProUGUI>(manager.startCanvas.transform).text = "[Begin]";
        Transform score = (manager.scoreCanvas = Make<Canvas>(null)).transform;
        score.gameObject.SetActive(false);
        (manager.scoreText, manager.thrivedText, manager.perishedText) = (Make<TextMeshProUGUI>(score), Make<TextMeshProUGUI>(score), Make<TextMeshProUGUI>(score));
    }

    static T Make<T>(Transform parent, float x = 0, float y = 0) where T : Component, new()
    {
        var obj = new GameObject();
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj.AddComponent<T>();
    }
}
