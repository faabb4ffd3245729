// Test helper: starts the game as the host does (Loading, then Main) with PlayerPrefs in memory,
// feeds it through the host's own commands and keeps what it prints.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    // The game's static fields as they stand before any script has run, put back for each test.
    static readonly (FieldInfo, object)[] INITIAL_STATICS = typeof(State).Assembly.GetTypes()
        .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(field => !field.IsLiteral && !field.IsInitOnly)
        .Select(field => (field, field.GetValue(null) is Array array ? array.Clone() : field.GetValue(null))).ToArray();

    readonly StringWriter m_output = new StringWriter();
    readonly TextWriter m_console = Console.Out;

    // Before the first frame, so that Loading sees the prefs that are set here.
    public Game(params (string key, object value)[] prefs)
    {
        Engine.Reset();
        TapjoyAndroid.points_on_server = 0;
        foreach ((FieldInfo field, object value) in INITIAL_STATICS)
            field.SetValue(null, value is Array array ? array.Clone() : value);
        // The output is redirected before Host.Start, so anything printed during startup is
        // captured too.
        Console.SetOut(m_output);
        Host.Start(null);
        foreach ((string key, object value) in prefs)
        {
            if (value is int number) PlayerPrefs.SetInt(key, number);
            else if (value is float real) PlayerPrefs.SetFloat(key, real);
            else PlayerPrefs.SetString(key, (string)value);
        }
    }

    public string Output { get { return m_output.ToString(); } }

    /// <summary>
    /// Loading shows for about 0.4 s, and Main is open by 0.6 s.
    /// </summary>
    public void Main() { Host.Wait(0.6f); }

    public void Wait(float seconds) { Host.Wait(seconds); }

    public void Tap(GameObject button)
    {
        Vector3 pixel = Camera.main.WorldToScreenPoint(button.transform.position);
        Host.Tap(pixel.x, pixel.y);
    }

    public static GameObject Find(string name) { return Engine.scene_objects.FirstOrDefault(game_object => game_object.name == name); }

    public static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

    public static Coin[] Coins(Func<int, bool> of_type)
    {
        return Engine.scene_objects.Select(game_object => game_object.GetComponent<Coin>()).Where(coin => coin && of_type(coin.m_coin_type)).ToArray();
    }

    public static GameObject[] Prizes_In_Play()
    {
        return State.collections_manager_script.a_obj_trinkets_in_play_area.Cast<GameObject>().ToArray();
    }

    public static float Menu_X() { return State.menus_script.TRANS_MENUS.position.x; }

    // One finger for one frame, for what a tap or a swipe can't show half-way.
    public static void Touch(TouchPhase phase, GameObject over)
    {
        Vector3 pixel = Camera.main.WorldToScreenPoint(over.transform.position);
        Host.Frame(Host.Finger(phase, pixel.x, pixel.y));
    }

    public void Dispose()
    {
        // The console is restored before the check, so a failing assert does not leave output
        // captured.
        Console.SetOut(m_console);
        Assert.DoesNotContain("error:", Output);
    }
}
