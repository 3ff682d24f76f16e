/*
 * Registers builders for scenes 0, 2, 3 and 4 in Engine.scenes and loads one scene. Each builder
 * clears the shared button table, creates placeholder GameObjects, adds the game's components and
 * sets their public fields to fixed values. Click runs the action recorded under a name only while
 * an active object of that name exists, so the table's keys double as object names. The positions
 * and box sizes set here decide which triggers overlap when the player is moved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: builds in code the objects each scene would hold (placeholders, no art) and
// clicks its buttons as their onClick would.
public static class Scenes
{
    static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    /// <summary>
    /// LoadScene only records the index: the first Frame ends by removing unkept objects and
    /// running the builder, and the second gives the new behaviours Awake and Start, so the scene
    /// is ready when Play returns.
    /// </summary>
    public static void Play(int scene)
    {
        Engine.scenes[0] = Intro;
        Engine.scenes[2] = Level;
        Engine.scenes[3] = () =>
        {
            EndmenuBad menu = Add<EndmenuBad>("Menu");
            Menu(menu.Restart, menu.MainMenu, menu.QuitGame);
        };
        Engine.scenes[4] = () =>
        {
            EndmenuGood menu = Add<EndmenuGood>("Menu");
            Menu(menu.Restart, menu.MainMenu, menu.QuitGame);
        };
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    // An inactive button ignores the click.
    public static void Click(string name)
    {
        if (GameObject.Find(name) != null && buttons.TryGetValue(name, out Action onClick))
        {
            onClick();
        }
        // The frame always runs, so a scene load requested by the action is applied before Click
        // returns.
        Engine.Frame();
    }

    static GameObject New(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    static T Add<T>(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged") where T : Component, new() => New(name, x, y, z, tag).AddComponent<T>();

    /// <summary>
    /// Takes any component and returns the collider, so callers get back to the object through
    /// gameObject or GetComponent; the size is the full extent, centred on the object's position.
    /// </summary>
    static Collider Box(Component on, float x, float y, float z)
    {
        Collider box = on.gameObject.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        return box;
    }

    static void Intro()
    {
        buttons.Clear();
        IntroMenu intro = Add<IntroMenu>("Intro");
        buttons["Start"] = intro.StartGame;
        // The Start object is created active and handed to ButtonAppear; Click only reaches it
        // while it stays active.
        intro.gameObject.AddComponent<ButtonAppear>().StartButton = New("Start");
        AudioScript music = Add<AudioScript>("Music");
        music.sound = music.gameObject.AddComponent<AudioSource>();
        Add<ForceResolution>("Resolution");
    }

    static void Menu(Action restart, Action mainMenu, Action quit)
    {
        buttons.Clear();
        buttons["Restart"] = restart;
        buttons["Main Menu"] = mainMenu;
        buttons["Quit"] = quit;
        // One placeholder per key, so Find in Click succeeds for each menu button.
        foreach (string name in buttons.Keys)
        {
            New(name);
        }
    }

    // Items at z 6 with overlapping triggers; the end zone at z 20; the doors and the noose at z 30;
    // the disks beside the path.
    static void Level()
    {
        buttons.Clear();
        // The first-person controller locks the cursor.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        // A single CanvasGroup object, shared as fadePanel by GeneralScript and PlayerScript.
        GameObject fade = Add<CanvasGroup>("Fade").gameObject;
        PostProcessProfile profile = new PostProcessProfile();
        profile.AddSettings<ChromaticAberration>().intensity.value = 0.5f;
        profile.AddSettings<ColorGrading>();
        profile.AddSettings<Grain>().intensity.value = 0.5f;
        profile.AddSettings<LensDistortion>().intensity.value = 20;
        profile.AddSettings<Vignette>().intensity.value = 0.5f;

        GeneralScript general = Add<GeneralScript>("Game Manager");
        general.fadePanel = fade;
        general.timeToFade = 1;
        general.selectGlowStrength = 0.5f;
        general.closedDoor = New("Closed Door", 0, 1, 30);
        general.openedDoor = Box(New("Opened Door", -4, 1, 30, "GoodEnding").transform, 2, 2, 2).gameObject;
        general.omcha = Box(New("Omcha", 4, 1, 30, "BadEnding").transform, 2, 2, 2).gameObject;
        // Both endings start inactive, so Find and the trigger pass skip them until they are
        // activated.
        general.openedDoor.SetActive(false);
        general.omcha.SetActive(false);
        MoodScript mood = general.gameObject.AddComponent<MoodScript>();
        mood.goodPanel = Add<CanvasGroup>("Good Panel").gameObject;
        mood.badPanel = Add<CanvasGroup>("Bad Panel").gameObject;
        // CanvasGroup starts at alpha 1, so the mood panels are zeroed here while Fade stays at 1.
        mood.goodPanel.GetComponent<CanvasGroup>().alpha = 0;
        mood.badPanel.GetComponent<CanvasGroup>().alpha = 0;
        mood.itemsMaxNum = 2;
        PostProcessingScript post = general.gameObject.AddComponent<PostProcessingScript>();
        post.volume = general.gameObject.AddComponent<PostProcessVolume>();
        post.volume.profile = profile;
        // With these steps, item 0's goodUse 1, 2, 1, 0, 1, 1 taken as UP calls turns the starting
        // values 0.5, 0, 0, 0.5, 20, 0.5 into 0.4, 20, 10, 0.5, 15, 0.4, the values the tests
        // expect.
        post.chromaticAberrationStep = 0.1f;
        post.saturationStep = 10;
        post.contrastStep = 10;
        post.grainStep = 0.1f;
        post.lensDistortionStep = 5;
        post.vignetteStep = 0.1f;
        general.gameObject.AddComponent<CollectionScript>().interactiveItems = new[]
        {
            Item(0, true, -1, new[] { 1, 2, 1, 0, 1, 1 }, new[] { 1, 1, 1, 1, 1, 1 }),
            Item(1, false, 1, new[] { 1, 1, 1, 1, 1, 1 }, new[] { 2, 1, 1, 1, 0, 1 })
        };

        // Tagged Player, the tag EndPartScript checks on entry; its 1 x 2 x 1 box is what touches
        // the item, end and ending boxes.
        PlayerScript player = Add<PlayerScript>("Player", 0, 1, 0, "Player");
        Box(player, 1, 2, 1);
        player.camera = player.gameObject.AddComponent<Camera>();
        player.selectedText = Add<Text>("Prompt");
        player.fadePanel = fade;

        EndPartScript end = Box(Add<EndPartScript>("End Zone", 0, 1, 20), 6, 2, 2).GetComponent<EndPartScript>();
        end.goodSound = Add<AudioSource>("Good Sound");
        end.badSound = Add<AudioSource>("Bad Sound");

        Box(Add<Disketa>("Disketa", 10, 1, 0), 1, 1, 1).GetComponent<Disketa>().speed = 5;
        Box(Add<PokretDiskete>("PokretDiskete", 10, 1, 10), 4, 2, 4);
        Box(Add<Disketa2>("Disketa2", 14, 1, 20), 1, 1, 1).GetComponent<Disketa2>().speed = 5;
        Box(Add<PokretDiskete2>("PokretDiskete2", 20, 1, 20), 4, 2, 4);
    }

    // Children: 0 the model, 1 the highlight (inactive), 2 the used model (inactive).
    static GameObject Item(int itemNum, bool good, float x, int[] goodUse, int[] badUse)
    {
        ItemScript item = Add<ItemScript>("Item " + itemNum, x, 1, 6, "Item");
        // A 6 x 4 x 6 box: the items at x -1 and 1 overlap each other, and a player at (-1, 1, 4)
        // is inside both.
        Box(item, 6, 4, 6);
        item.itemNum = itemNum;
        item.good = good;
        item.goodUse = goodUse;
        item.badUse = badUse;
        item.selectDistance = 100;
        item.sound = item.gameObject.AddComponent<AudioSource>();
        foreach (string child in new[] { "Model", "Highlight", "Used" })
        {
            GameObject part = New(child, x, 1, 6);
            part.transform.parent = item.transform;
            part.SetActive(child == "Model");
        }
        // Yellow at alpha 0 on child 1, the Highlight; the tests read this alpha as the glow.
        item.transform.GetChild(1).gameObject.AddComponent<MeshRenderer>().material.color = new Color(1, 1, 0, 0);
        return item.gameObject;
    }
}
