// The host: does the Unity player's part for the game's scripts. It builds the scenes (Scenes.cs),
// runs the frames at 30 a second and feeds the touches, read as commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Each frame advances the engine by this fixed step, so game time runs at 30 frames per game
    /// second however fast the host runs. Wait turns seconds into frames with it.
    /// </summary>
    const float FRAME_SECONDS = 1f / 30;

    public static void Main(string[] args)
    {
        // The first argument, if given, names the prefs file. Otherwise a file of that name in the
        // working directory is used. Start loads the first scene, so it has to run before any
        // command is read.
        Start(args.Length > 0 ? args[0] : "playerprefs.txt");
        // Lines are read until standard input ends or Engine.quit is set, by the quit command or
        // by game code. Each line runs to completion, including all of its frames, before the next
        // line is read.
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Start(string prefs_file)
    {
        // The prefs file and the scene builder are both set before the first Load_Scene call, so
        // the first scene is built by Scenes.Build and reads and writes the chosen file.
        PlayerPrefs.file = prefs_file;
        Engine.build_scene = Scenes.Build;
        Engine.Load_Scene("Loading");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A word that is not a number becomes NaN instead of being dropped, so the counts checked
        // below cover every word after the command. For example, "tap 100 abc" gives [100, NaN]
        // and still passes the two-number check.
        float[] numbers = words.Skip(1).Select(word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : float.NaN).ToArray();
        // An empty or all-space line yields the command "", which matches no branch and prints
        // nothing.
        string command = words.Length > 0 ? words[0] : "";
        // A command runs only with its exact argument count. Otherwise it falls through to the
        // unknown-command message. The key and fall commands check words instead of numbers
        // because their arguments are names.
        if (command == "wait" && numbers.Length == 1) Wait(numbers[0]);
        else if (command == "tap" && numbers.Length == 2) Tap(numbers[0], numbers[1]);
        else if (command == "swipe" && numbers.Length == 3) Swipe(numbers[0], numbers[1], numbers[2]);
        else if (command == "key" && words.Length == 2 && words[1] == "escape") Key_Escape();
        else if (command == "fall" && words.Length == 3) Fall(words[1], words[2]);
        else if (command == "look") Look();
        else if (command == "quit") Engine.quit = true;
        else if (command != "") Console.WriteLine("unknown command: " + line);
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds / FRAME_SECONDS rounded: wait 1 runs 30 frames, wait 0.1 runs
        // 3, and wait 0.01 rounds to 0 and runs none. The loop also stops as soon as a frame sets
        // Engine.quit.
        for (int frame = 0; frame < Math.Round(seconds / FRAME_SECONDS) && !Engine.quit; frame++) Frame();
    }

    public static void Tap(float x, float y)
    {
        // A tap takes two frames with the finger at the same point: Began on the first and Ended
        // on the next.
        Frame(Finger(TouchPhase.Began, x, y));
        Frame(Finger(TouchPhase.Ended, x, y));
    }

    public static void Swipe(float x, float from_y, float to_y)
    {
        Frame(Finger(TouchPhase.Began, x, from_y));
        // A swipe takes six frames: Began at from_y, then four Moved steps each a quarter of the
        // way. For example, 100 to 500 moves through 200, 300, 400 and 500 before Ended at 500.
        for (int step = 1; step <= 4; step++) Frame(Finger(TouchPhase.Moved, x, from_y + (to_y - from_y) * step / 4));
        Frame(Finger(TouchPhase.Ended, x, to_y));
    }

    public static void Key_Escape()
    {
        // Escape counts as held for exactly one frame and is released right after it.
        Input.keys_held = new[] { KeyCode.Escape };
        Frame();
        Input.keys_held = new KeyCode[0];
    }

    // Stands in for the physics: reports that an object of that kind entered the trigger.
    public static void Fall(string trigger, string kind)
    {
        // The trigger word is mapped to the component type its object carries. An unknown word
        // gives null, so no object matches and the "no trigger" message is printed.
        Type trigger_type = trigger == "pan" ? typeof(Pan_Player) : trigger == "gutter" ? typeof(Pan_Carnie) : trigger == "landing" ? typeof(CoinLandingTrigger) : null;
        GameObject target = Engine.scene_objects.FirstOrDefault(game_object => trigger_type != null && game_object.GetComponent(trigger_type));
        // Trinkets come from the collections manager's in-play list, skipping entries that are not
        // GameObjects or test false. Coins are filtered by m_coin_type: 0 for "coin", anything
        // else for "special". With no manager, "trinket" reaches the coin filter, matches neither
        // case and yields nothing.
        IEnumerable<GameObject> candidates = kind == "trinket" && State.collections_manager_script
            ? State.collections_manager_script.a_obj_trinkets_in_play_area.Cast<object>().OfType<GameObject>().Where(trinket => trinket)
            : Engine.scene_objects.Where(game_object => game_object.GetComponent<Coin>() is Coin coin && (kind == "coin" ? coin.m_coin_type == 0 : kind == "special" && coin.m_coin_type != 0));
        // The landing trigger takes the last candidate in list order. The pan and the gutter take
        // the candidate with the smallest z, which is the one nearest the camera and the pan,
        // since the camera looks along +z.
        GameObject fallen = trigger == "landing" ? candidates.LastOrDefault() : candidates.OrderBy(game_object => game_object.transform.position.z).FirstOrDefault();
        if (!target) Console.WriteLine("no trigger named " + trigger);
        else if (!fallen) Console.WriteLine("no " + kind + " to fall into the " + trigger);
        else target.SendMessage("OnTriggerEnter", fallen.collider);
    }

    // The screen in words: the panel shown, then each active text and collider in the camera's view.
    public static void Look()
    {
        if (State.menus_script)
        {
            float x = State.menus_script.TRANS_MENUS.position.x;
            // The panel is named from the menus' x. A panel is shown when the menus move by minus
            // its local x: welcome_panel sits at -5, so it is shown at x 5. Any other x is printed
            // as a number.
            Console.WriteLine("panel: " + (x == 0 ? "game" : x == 5 ? "welcome" : x == -5 ? "collections" : x == 15 ? "quit" : "x " + x));
        }
        Camera camera = Camera.main;
        foreach (GameObject game_object in Engine.scene_objects)
        {
            TextMesh text = game_object.GetComponent<TextMesh>();
            // Text counts only if it is non-empty, and a collider only if it is enabled.
            bool has_text = text && text.text != "", has_collider = game_object.collider && game_object.collider.enabled;
            Vector3 pixel = camera.WorldToScreenPoint(game_object.transform.position);
            // Only the object's pivot is projected. An object whose pivot lies outside the
            // 0..width by 0..height screen, or behind the camera (z < 0), is skipped even if part
            // of it would be visible.
            if (!game_object.active || !(has_text || has_collider) || pixel.x < 0 || pixel.x > Screen.width || pixel.y < 0 || pixel.y > Screen.height || pixel.z < 0) continue;
            // Coordinates are truncated to whole pixels, which can be passed straight back to tap.
            // Newlines become spaces so each object stays on one output line.
            Console.WriteLine(game_object.name + " at (" + (int)pixel.x + ", " + (int)pixel.y + ")" + (has_text ? ": \"" + text.text.Replace("\n", " ") + "\"" : ""));
        }
    }

    public static Touch Finger(TouchPhase phase, float x, float y)
    {
        return new Touch { phase = phase, position = new Vector2(x, y) };
    }

    public static void Frame(params Touch[] touches)
    {
        // The touches exist only for this one frame and are cleared afterwards, so a finger never
        // carries over into later frames such as those of a wait.
        Input.touches = touches;
        Engine.Run_Frame(FRAME_SECONDS);
        Input.touches = new Touch[0];
    }
}
