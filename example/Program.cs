// The start: it does the engine's part and no more. It builds a scene's objects the way the scene
// would, then reads commands from standard input, one a line:
//   wait SECONDS   runs frames of 1/30 s
//   tap            presses the mouse button for the next frame
//   show           prints each active GameObject by its path with what it shows
//   load SCENE     replaces the scene with another (statics and PlayerPrefs stay)
//   any other word calls that public method of the scene's main script, as its button would.
// Scenes: game [JUMPSFILE] [NAME:FLAG ...] [--domestic] [--no-banner], highscores [--domestic],
// loading [--screen WIDTHxHEIGHT].
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    /// <summary>The stand-in server, started with the first scene that talks to one.</summary>
    public static GameServer server;

    public static void Main(string[] args)
    {
        string[] options = args.Skip(1).ToArray();
        MonoBehaviour main = load(args[0], options);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            // Looked up before the built-in words are checked, but those words are tested first,
            // so a public method called wait, tap, show or load is never reached. Type.EmptyTypes
            // limits the match to public methods without parameters.
            MethodInfo button = main.GetType().GetMethod(words[0], Type.EmptyTypes);
            // The number is parsed with the invariant culture, so "0.5" means half a second on any
            // machine; a missing or malformed argument throws and ends the run.
            if (words[0] == "wait")
                wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "tap")
                Input.Tap();
            else if (words[0] == "show")
                Console.Write(show());
            else if (words[0] == "load")
                main = load(words[1], options);
            else if (button != null)
                button.Invoke(main, null);
            else
                Console.WriteLine("no such command: " + words[0]);
        }
        // Requests are printed only once input runs out; with only the loading scene no server
        // exists and nothing is printed.
        foreach (string request in server?.getRequests() ?? Enumerable.Empty<string>())
            Console.WriteLine("server got: " + request);
    }

    public static void wait(float seconds)
    {
        // Seconds become a whole number of frames: wait 1.5 runs 45 frames, and wait 0.01 rounds
        // to 0 and runs none.
        EngineLoop.Run((int)Math.Round(seconds * 30), 1 / 30f);
    }

    /// <summary>Builds the scene and returns its main script.</summary>
    public static MonoBehaviour load(string scene, string[] options)
    {
        // Clearing first keeps the old scene's objects out of show, and resetting loadedLevelName
        // lets show report only a level asked for by this scene.
        EngineLoop.Clear();
        Application.loadedLevelName = null;
        // One flag sets both edition settings: domestic turns the competition list on and
        // international off.
        bool domestic = options.Contains("--domestic");
        RegisterStart.international = !domestic;
        RegisterStart.showCompoList = domestic;
        if (scene != "loading")
        {
            // The server is made once and kept across loads; the loading scene neither starts one
            // nor changes serverUrl.
            server = server ?? new GameServer(GameServer.freePort());
            RegisterStart.serverUrl = server.url;
        }
        switch (scene)
        {
            case "game": return game(options, domestic);
            case "highscores": return highscores(domestic);
            case "loading": return loading(options);
            default: throw new ArgumentException("no scene " + scene);
        }
    }

    static MonoBehaviour game(string[] options, bool domestic)
    {
        // The players are registered once, as the menu before the first game would.
        if (PlayersInfo.getNumberOfPlayers() == 0)
        {
            // An option such as "Bo:3" gives the name Bo and flag 3; a flag that is not an integer
            // throws, and anything after a second colon is ignored.
            foreach (string[] player in options.Where(o => o.Contains(':')).Select(o => o.Split(':')))
                PlayersInfo.AddPlayer(player[0], int.Parse(player[1]), string.Empty);
        }
        // The first option that is neither a flag nor a player is the jumps file; without one,
        // jumps.txt beside the executable is read.
        string jumps = options.FirstOrDefault(o => !o.StartsWith("--") && !o.Contains(':'));
        add<Jumper>("jumper", null).jumps = File.ReadAllLines(jumps ?? Path.Combine(AppContext.BaseDirectory, "jumps.txt"));

        IngameGUIMaster gui = fill(add<IngameGUIMaster>("gui", null));
        gui.international = !domestic;
        gui.super.AddComponent<EZScreenPlacement>();
        // Arrays are built by hand because fill makes children only for single GameObject or
        // component fields.
        gui.judges = Enumerable.Range(1, 5).Select(i => add<SpriteText>("judge" + i, gui.superJudge)).ToArray();
        gui.playersEnd = Enumerable.Range(1, 4).Select(i => fill(add<PlayerIngameGUI>("place" + i, gui.endGame))).ToArray();
        // Moves children that fill put under gui onto super, so they are shown by their path under
        // it.
        under(gui.super, gui.playerGame, gui.playerFlag, gui.topScore.transform, gui.superJudge.transform, gui.superScore.transform, gui.roundOf);
        under(gui.topScore, gui.scoreTop, gui.scoreTopLabel);

        // serverUrl ends in "/", so the name becomes the path, and the server answers with the
        // file of that name or 404.
        gui.lotto.bannerUrl = RegisterStart.serverUrl + (options.Contains("--no-banner") ? "nobanner" : "banner");
        gui.oddsBombe.oddsUrl = RegisterStart.serverUrl + "odds";
        gui.oddsBombe.rows = Enumerable.Range(1, 3).Select(i => fill(add<CalneTiaGameItem>("game" + i, gui.oddsBombe.gameObject))).ToArray();
        if (domestic)
        {
            under(gui.endGame, gui.lotto, gui.oddsBombe);
        }
        else
        {
            // The international edition hides the lottery banner and the odds list with all their
            // children.
            gui.lotto.gameObject.SetActiveRecursively(false);
            gui.oddsBombe.gameObject.SetActiveRecursively(false);
        }
        gui.endGame.SetActiveRecursively(false);
        gui.BrameTec.SetActiveRecursively(domestic);
        return gui;
    }

    static MonoBehaviour highscores(bool domestic)
    {
        HighscoreManager manager = add<HighscoreManager>("highscores", null);
        // The fetcher sits on the manager's object, and its fields are filled with their own
        // children.
        fill(manager.gameObject.AddComponent<HighscoreFetcher>());
        // The row prefab lies outside the scene's hierarchy, and inactive.
        manager.scoreFab = add<UIListItemContainer>("scoreFab", null);
        fill(manager.scoreFab.gameObject.AddComponent<PlayerHighScoreItem>());
        manager.scoreFab.gameObject.SetActiveRecursively(false);
        // Filling the manager last leaves scoreFab as set, because fill only replaces fields that
        // are still null.
        fill(manager).international = !domestic;
        return manager;
    }

    static MonoBehaviour loading(string[] options)
    {
        // "--screen" must be followed by a size such as 1024x768; the default 960x640 has ratio
        // 1.5, so GUIScaler.theScale is 1, while 1024x768 gives 0.889.
        int at = Array.IndexOf(options, "--screen");
        string[] size = (at >= 0 ? options[at + 1] : "960x640").Split('x');
        Screen.width = int.Parse(size[0]);
        Screen.height = int.Parse(size[1]);

        LoadingScreen screen = add<LoadingScreen>("theLoadScene", null);
        screen.theLoadScene = screen.gameObject;
        // theGameScene is made as a child by fill, then detached to be a root and deactivated.
        fill(screen).theGameScene.transform.parent = null;
        screen.theGameScene.active = false;
        screen.funnyMessagesWhileLoading = new[] { "Waxing the skis", "Checking the wind", "Raking the landing" };
        fill(add<LoadingAnimScript>("loadingAnim", screen.gameObject)).animSpeed = 90;

        LoadSceneAfterFade fade = add<LoadSceneAfterFade>("panel", null);
        fade.gameObject.AddComponent<UIPanel>().transitionTime = 3;
        // The fade panel, its fields filled, is set to load the game level.
        fill(fade).levelToLoad = "game";
        fade.textRenderer.enabled = false;
        fill(add<JukeboxScript>("jukebox", null));
        PixelHack hack = add<PixelHack>("pixelHack", null);
        hack.pixelHackX = 30;
        hack.pixelHackY = 15;
        PixelHack2 hack2 = add<PixelHack2>("pixelHack2", null);
        hack2.pixelHackX = -30;
        hack2.pixelHackY = 15;
        return screen;
    }

    static GameObject child(string name, GameObject parent)
    {
        GameObject made = new GameObject(name);
        // A null parent leaves the new object at the root of the scene.
        made.transform.parent = parent?.transform;
        return made;
    }

    static T add<T>(string name, GameObject parent) where T : Component, new()
    {
        return child(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Gives each empty public GameObject or component field of the script a child named after the
    /// field, as the scene's inspector references would; those components are filled in turn.
    /// </summary>
    static T fill<T>(T script) where T : Component
    {
        // Fields that already hold a value are skipped, so values set before fill survive; each
        // new component is filled in turn, down its own fields.
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(script, child(field.Name, script.gameObject));
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                GameObject made = child(field.Name, script.gameObject);
                // The PackedSprite goes on first because SuperFlag's Start reads it from the same
                // object.
                if (field.FieldType == typeof(SuperFlag))
                    made.AddComponent<PackedSprite>();
                // AddComponent is called through reflection because the field's type is known only
                // at run time.
                object component = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(made, null);
                field.SetValue(script, fill((Component)component));
            }
        }
        return script;
    }

    static void under(GameObject parent, params Component[] children)
    {
        foreach (Component child in children)
            child.transform.parent = parent.transform;
    }

    /// <summary>Each active GameObject by its path, with its text, alpha, flag, place, turn and volume.</summary>
    public static string show()
    {
        StringBuilder shown = new StringBuilder();
        // Only roots are started from; describe walks each subtree, giving paths such as
        // gui/judge1.
        foreach (GameObject root in EngineLoop.objects.Where(o => o.transform.parent == null))
            describe(root, string.Empty, shown);
        if (Application.loadedLevelName != null)
            shown.AppendLine("level loaded: " + Application.loadedLevelName);
        return shown.ToString();
    }

    static void describe(GameObject gameObject, string path, StringBuilder shown)
    {
        // An inactive object hides itself and all below it, whatever their own state.
        if (!gameObject.active)
            return;
        path += gameObject.name;
        Transform place = gameObject.transform;
        SpriteText text = gameObject.GetComponent<SpriteText>();
        SpriteRoot sprite = gameObject.GetComponent<SpriteRoot>();
        SuperFlag flag = gameObject.GetComponent<SuperFlag>();
        AudioSource audio = gameObject.GetComponent<AudioSource>();
        Renderer renderer = gameObject.GetComponent<Renderer>();
        // Parts left null are dropped: a SpriteText "Hi" at alpha 0.5 prints as judge1: "Hi",
        // alpha 0.50.
        string[] parts =
        {
            text != null && text.Text.Length > 0 ? "\"" + text.Text + "\"" : null,
            sprite != null && sprite.color.a < 1 ? "alpha " + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture) : null,
            flag != null ? "flag " + flag.currentCountry : null,
            place.localPosition.x != 0 || place.localPosition.y != 0 ? "at " + place.position : null,
            place.eulerAngles.z != 0 ? "turned " + place.eulerAngles.z.ToString("0.#", CultureInfo.InvariantCulture) : null,
            audio != null ? "volume " + audio.volume.ToString("0.00", CultureInfo.InvariantCulture) : null,
            renderer != null && !renderer.enabled ? "renderer off" : null,
        };
        string details = string.Join(", ", parts.Where(p => p != null));
        shown.AppendLine(path + (details.Length > 0 ? ": " + details : string.Empty));
        foreach (Transform child in place.children)
            describe(child.gameObject, path + "/", shown);
    }
}
