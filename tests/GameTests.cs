/*
 * Drives the game through Program.Command and matches the resulting screen text against regular
 * expressions, plus one direct check on freshly instantiated plants. The static constructor
 * registers the scene builder once, and the instance constructor reloads scene 0 before each test.
 * Plays keeps only the last command's screen, because the Aggregate step ignores the text it
 * carries.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in is static, so each test loads a fresh scene.
public class GameTests
{
    static GameTests() => SceneManager.scenes.Add(Program.BuildScene);

    public GameTests() => SceneManager.LoadScene(0);

    // Commands, then the screen; at sun 180 the rock shades every leaf.
    [Theory]
    [InlineData("wait 1", "score 0\n.+health 50, scale (0.[5-9]|1.[0-5]).+\n\\[Begin]\n$")]
    [InlineData("begin,wait 6.1", "score 0\n(.+\n){2}$")]
    [InlineData("begin,wait 11.6", "score 0\n(.+\n){3}$")]
    [InlineData("scroll -90,begin,wait 24", "score 0\n(.+\n){3}$")]
    [InlineData("scroll 100", "sun 359,")]
    [InlineData("scroll -100", "sun 180,")]
    [InlineData("begin,wait 5", "(Plant.*health 70|Mushroom.*health 55)")]
    [InlineData("scroll -90,begin,wait 25.2", "score 0\n.+alpha 0.[1-9]")]
    [InlineData("scroll -90,begin,wait 28", "score -1\n")]
    [InlineData("begin,wait 200", "score: 5\n5 plants thrived\n0 plants perished\n$")]
    [InlineData("begin,wait 200,replay", "score 0\n.+health 50.+\n\\[Begin]\n$")]
    public void Plays(string commands, string screen)
    {
        Assert.Matches(screen, commands.Split(',').Aggregate("", (shown, command) => Program.Command(command)));
    }

    [Fact]
    public void HealthBendsLimbsAndScalesMushroomCaps()
    {
        var kinds = Object.FindObjectOfType<PlantSpawner>().plantPrefabs.ConvertAll(kind => Object.Instantiate(kind, new Vector3(), Quaternion.identity).transform.GetComponent<Plant>());
        kinds[0].health = kinds[1].health = 25;
        Program.Command("wait 0.1");
        // After five frames, the second joint found, on the leaf at (-0.5, 1), must read 30, and
        // the parent of the mushroom's first limb must be at scale .75.
        Assert.Equal((30f, .75f), (kinds[0].GetComponentsInChildren<RelativeJoint2D>()[1].angularOffset, kinds[1].limbs[0].transform.parent.localScale.x));
    }
}
