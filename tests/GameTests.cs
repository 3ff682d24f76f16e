/*
 * Checks the level through the same calls that a player's commands make: each test loads its scene
 * with Scenes.Play, moves the player with Walk, presses keys with Engine.Frame, and reads back
 * objects, alphas, the prompt and rounded effect values. Run turns seconds into 0.02 s frames, so
 * Run(2.8f) is 140 frames, and most timings are checked just before and just after. Static engine
 * state, such as Time.time, Screen and kept objects, carries over between tests.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: the tests run one at a time, each loading its scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static GameObject Find(string name) => GameObject.Find(name);
    static float Alpha(string name) => Find(name).GetComponent<CanvasGroup>().alpha;
    static string Prompt() => Object.FindObjectOfType<Text>().enabled ? Object.FindObjectOfType<Text>().text : null;
    static float Glow(int item) => Find("Item " + item).transform.GetChild(1).GetComponent<MeshRenderer>().material.color.a;

    static void Walk(float x, float y, float z, float seconds = 0.1f)
    {
        Find("Player").transform.position = new Vector3(x, y, z);
        Engine.Run(seconds);
    }

    static float[] Effects()
    {
        PostProcessProfile p = Object.FindObjectOfType<PostProcessVolume>().profile;
        // Rounded to 3 places, so results such as 0.5 - 0.1 compare equal to the literal 0.4f.
        return System.Array.ConvertAll(new[] { p.GetSetting<ChromaticAberration>().intensity.value, p.GetSetting<ColorGrading>().saturation.value, p.GetSetting<ColorGrading>().contrast.value, p.GetSetting<Grain>().intensity.value, p.GetSetting<LensDistortion>().intensity.value, p.GetSetting<Vignette>().intensity.value }, v => System.MathF.Round(v, 3));
    }

    // Plays the level to the end part, after using the good item or none.
    static void EndPart(bool good)
    {
        // (-1, 1, 4) is inside both item triggers and aimed at item 0; 5.2 s outlasts the end
        // fade, which the fade test bounds at 4.9 to 5.1 s.
        Scenes.Play(2);
        if (good)
        {
            Walk(-1, 1, 4);
            Engine.Frame(KeyCode.E);
        }
        Walk(0, 1, 20, 5.2f);
    }

    [Fact]
    public void IntroShowsStartAfterThreeSecondsAndItLoadsTheLevel()
    {
        Scenes.Play(0);
        // Play, this click and Run(2.8f) make 2 + 1 + 140 frames, 2.86 s, while Start must still
        // be hidden; Run(0.2f) adds 10 more frames and passes 3 s.
        Scenes.Click("Start");
        Engine.Run(2.8f);
        Assert.Null(Find("Start"));
        Assert.Equal(0, Engine.scene);
        Engine.Run(0.2f);
        Scenes.Click("Start");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void MusicPlaysOnStart()
    {
        Scenes.Play(0);
        Assert.True(Find("Music").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ResolutionIsSetAndKeptAcrossLoads()
    {
        Screen.SetResolution(800, 600, false);
        Scenes.Play(0);
        // FindLast takes the one just built, because kept objects from earlier tests stay in
        // Engine.objects.
        GameObject kept = Engine.objects.FindLast(o => o.name == "Resolution");
        Scenes.Play(2);
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.False(kept == null);
    }

    [Fact]
    public void LevelFadesInOverThreeSecondsAndFadeOutOverFive()
    {
        Scenes.Play(2);
        Engine.Run(2.9f);
        Assert.True(Alpha("Fade") > 0);
        Engine.Run(0.2f);
        Assert.Equal(0, Alpha("Fade"));
        GeneralScript general = Find("Game Manager").GetComponent<GeneralScript>();
        // The end zone at z 20 overlaps the player at once.
        Walk(0, 1, 20, 4.9f);
        Assert.False(general.faded);
        Assert.True(Alpha("Fade") is > 0.9f and < 1);
        Engine.Run(0.2f);
        Assert.True(general.faded);
    }

    [Fact]
    public void AimedItemShowsPromptAndHighlightUntilLookedAwayOrLeft()
    {
        Scenes.Play(2);
        Walk(-1, 1, 4, 1.1f);
        Assert.Equal("Press <E> to use item 0", Prompt());
        Assert.Equal(0.5f, Glow(0));
        // Each item is then at depth 2 and 1 unit off to the side, so it sits about 0.5 x 623.5 =
        // 312 pixels off centre, beyond selectDistance 100.
        Walk(0, 1, 4, 1.1f);
        Assert.Null(Prompt());
        Assert.Equal(0, Glow(0));
        Walk(-1, 1, 4, 0.1f);
        Walk(-1, 1, -4);
        Assert.Null(Find("Highlight"));
    }

    [Fact]
    public void UsingItemsSwapsChildrenPlaysSoundAndStepsTheEffects()
    {
        Scenes.Play(2);
        Walk(-1, 1, 4);
        Engine.Frame(KeyCode.E);
        Transform item = Find("Item 0").transform;
        Assert.Equal((false, false, true), (item.GetChild(0).gameObject.activeSelf, item.GetChild(1).gameObject.activeSelf, item.GetChild(2).gameObject.activeSelf));
        Assert.True(item.GetComponent<AudioSource>().isPlaying);
        // The starting values 0.5, 0, 0, 0.5, 20, 0.5 are moved by item 0's goodUse as UP steps of
        // 0.1, 10, 10, 0.1, 5 and 0.1.
        Assert.Equal(new[] { 0.4f, 20, 10, 0.5f, 15, 0.4f }, Effects());
        Assert.True(Alpha("Good Panel") > 0);
        Engine.Run(1);
        Assert.Equal(0, Alpha("Good Panel"));
        Walk(1, 1, 4);
        Engine.Frame(KeyCode.E);
        Assert.True(Alpha("Bad Panel") > 0);
        // Item 1's badUse 2, 1, 1, 1, 0, 1 as DOWN steps: chromatic 0.4 + 0.2, saturation and
        // contrast down 10, grain and vignette up 0.1, lens unchanged.
        Assert.Equal(new[] { 0.6f, 10, 0, 0.6f, 15, 0.5f }, Effects());
        Assert.Equal(0, Alpha("Good Panel"));
    }

    [Theory]
    [InlineData(true, "Opened Door", "Good Sound")]
    [InlineData(false, "Omcha", "Bad Sound")]
    public void EndPartOpensTheDoorOrShowsTheNooseByTheMood(bool good, string shown, string sound)
    {
        EndPart(good);
        Assert.NotNull(Find(shown));
        Assert.Equal(!good, Find("Closed Door") != null);
        Assert.Null(Find(good ? "Omcha" : "Opened Door"));
        Assert.True(Find(sound).GetComponent<AudioSource>().isPlaying);
        Engine.Run(3.1f);
        Assert.Equal(0, Alpha("Fade"));
    }

    [Theory]
    [InlineData(true, -4, 4)]
    [InlineData(false, 4, 3)]
    public void EndingTriggerFadesAndLoadsItsMenu(bool good, float x, int scene)
    {
        EndPart(good);
        Engine.Run(3.1f);
        // The player stands on the centre of the 2 x 2 x 2 ending box, at x -4 or 4 and z 30.
        Walk(x, 1, 30, 1.9f);
        Assert.Equal(2, Engine.scene);
        Engine.Run(0.2f);
        Assert.Equal(scene, Engine.scene);
    }

    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    public void EndMenusFreeTheCursorAndTheirButtonsWork(int menu)
    {
        Scenes.Play(2);
        Scenes.Play(menu);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Scenes.Click("Restart");
        Assert.Equal(2, Engine.scene);
        Scenes.Play(menu);
        Scenes.Click("Main Menu");
        Assert.Equal(0, Engine.scene);
        Scenes.Play(menu);
        Scenes.Click("Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void DisketaStartsAfter120StepsAndIsDestroyedOnThePlayer()
    {
        Scenes.Play(2);
        GameObject disk = Find("Disketa");
        // Standing in PokretDiskete's 4 x 2 x 4 box at (10, 1, 10) for 120 frames leaves the disk
        // at z 0; five more frames move it.
        Walk(10, 1, 10, 2.4f);
        Assert.Equal(0, disk.transform.position.z);
        Engine.Run(0.1f);
        Assert.True(disk.transform.position.z > 0);
        Engine.Run(2);
        // disk == null uses Object's operator, which is true once the engine has destroyed the
        // object; Assert.Null checks the plain reference and would not see that.
        Assert.True(disk == null);
    }

    [Fact]
    public void Disketa2MovesAlongXAtOnceAndIsDestroyedOnThePlayer()
    {
        Scenes.Play(2);
        GameObject disk = Find("Disketa2");
        Walk(20, 1, 20, 0.02f);
        // One 0.02 s frame: 14 + speed 5 x 0.02 = 14.1 along x.
        Assert.Equal(new Vector3(14.1f, 1, 20), disk.transform.position);
        Engine.Run(1);
        Assert.True(disk == null);
    }

    [Fact]
    public void SelectionRules()
    {
        Scenes.Play(2);
        // Just outside selectDistance of the centre.
        Walk(-1 + 101 * 2 / (Screen.height / 2f / System.MathF.Tan(System.MathF.PI / 6)), 1, 4);
        Assert.Null(Prompt());
        // Aimed at item 0 while inside item 1's trigger too, which is looked away from.
        Walk(-1, 1, 4);
        Assert.Equal("Press <E> to use item 0", Prompt());
        Engine.Frame(KeyCode.E);
        float[] used = Effects();
        Engine.Run(0.5f);
        Engine.Frame(KeyCode.E);
        Assert.Equal("", Prompt());
        Assert.Equal(used, Effects());
        Walk(-1, 1, -4);
        Walk(-1, 1, 4);
        Assert.Null(Prompt());
    }

    [Fact]
    public void AsManyStepsDownAsUpIsNotHealthy()
    {
        Scenes.Play(2);
        Walk(-1, 1, 4);
        // Item 0's goodUse and item 1's badUse each add up to 6, so with one call per unit, steps
        // returns to 0 and isHealthy is false.
        Engine.Frame(KeyCode.E);
        Walk(1, 1, 4);
        Engine.Frame(KeyCode.E);
        Walk(0, 1, 20, 5.2f);
        Assert.NotNull(Find("Omcha"));
    }
}
