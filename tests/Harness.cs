/*
 * Every call that advances the game runs whole frames with RunOneFrame, keeping tests in step with
 * Game1's Update and Draw without a running game loop. Press, Until and the To_ and At_ helpers
 * build on Frames, and Answer keeps frames running while it finds the Guide's SDL window with
 * xwininfo and clicks it with xdotool.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using Crisis_Nuclear_Holocaust;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using GamePad = Crisis_Nuclear_Holocaust.GamePad;

// Drives Game1 as Program creates it, frame by frame, pressing player one's buttons through the controller
// stand-in and reading Game1's private fields by reflection.
sealed class Harness : IDisposable
{
    public readonly Game1 Game;
    public bool Exited;

    public Harness()
    {
        // MonoGame shuts OpenAL down when a Game is disposed and never starts it again: let this Game start it.
        FieldInfo Sound_State = typeof(SoundEffect).GetField("_systemState", BindingFlags.NonPublic | BindingFlags.Static);
        Sound_State.SetValue(null, Enum.ToObject(Sound_State.FieldType, 0));
        // Pressed and IsTrialMode are static and outlive a Harness, so each one starts with no
        // button held and the game in trial mode.
        GamePad.Pressed = 0;
        Guide.IsTrialMode = true;
        Game = new Game1();
        Game.Exiting += (s, e) => Exited = true;
    }

    public void Dispose()
    {
        Game.Dispose();
    }

    public T Get<T>(string name)
    {
        // GetField returns null for a misspelt name, so the call throws; value-type fields come
        // back boxed and unbox only as their exact type, so a float field needs Get<float>.
        return (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
    }

    public void Set(string name, object value)
    {
        typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Game, value);
    }

    public string State { get { return Get<object>("State").ToString(); } }
    public int Node { get { return Get<int>("Video_Number"); } }
    public VideoPlayer Player { get { return Get<VideoPlayer>("player"); } }
    public Cue Music { get { return Get<Cue>("Music"); } }
    public error Error { get { return Get<error>("Error"); } }
    public minigame Minigame { get { return Get<minigame>("Minigame"); } }
    public Dialogue[] Eve { get { return Get<Dialogue[]>("Eve"); } }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Game.RunOneFrame();
    }

    public bool Until(Func<bool> done, int max_frames = 1200)
    {
        // Returns at once, with no frame run, when done is already true; otherwise at most
        // max_frames frames run and done's final value is returned.
        for (int i = 0; i < max_frames && !done(); i++)
            Game.RunOneFrame();
        return done();
    }

    public void Press(Buttons buttons)
    {
        // Three frames held and three released, so two Press calls in a row give two separate
        // presses, not one long hold.
        GamePad.Pressed = buttons;
        Frames(3);
        GamePad.Pressed = 0;
        Frames(3);
    }

    public bool Settled(string state)
    {
        // The fades must both be 0 as well, so a screen still fading in or out doesn't count as
        // reached.
        return State == state && Get<int>("Fade") == 0 && Get<int>("FadeTarget") == 0;
    }

    // The title screen, with the splash cut short.
    public void To_Title()
    {
        Until(() => Settled("Splash"));
        Set("Splash_Counter", 238);
        Assert_True(Until(() => Settled("Title")));
    }

    public void To_Play()
    {
        To_Title();
        Press(Buttons.Start);
        Press(Buttons.A);
        Assert_True(Until(() => Settled("Play")));
    }

    // Begins a case at a node whose video has just ended.
    public void At_Node(int node)
    {
        Set("Video_Number", node);
        // Stopping the player makes the node's video look finished; the wait and two frames let
        // the game act on it.
        Player.Stop();
        Assert_True(Until(() => Get<TvScreen>("TV").Play_Delay == 0, 60));
        Frames(2);
    }

    // Answers the Guide's open message box as a player does: a click on one of its buttons.
    public void Answer(string title, int button, int buttons)
    {
        // Up to ten clicks are tried while Error.Show stays set.
        for (int Tries = 0; Tries < 10 && Error.Show; Tries++)
        {
            Match Box = null;
            Assert_True(Until(() => (Box = Find_Box(title)).Success, 100));
            int X = int.Parse(Box.Groups[1].Value), Y = int.Parse(Box.Groups[2].Value);
            int Width = int.Parse(Box.Groups[3].Value), Height = int.Parse(Box.Groups[4].Value);
            // Each button gets an equal share of the width and is clicked at its centre: button 1
            // of 2 in a 400-wide box at X 100 gives 100 + 400 * 3 / 4 = 400, 27 pixels above the
            // bottom edge.
            Run("xdotool", "mousemove " + (X + Width * (2 * button + 1) / (2 * buttons)) + " " + (Y + Height - 27) + " click 1");
            Until(() => !Error.Show, 60);
        }
        Assert_True(!Error.Show);
    }

    Match Find_Box(string title)
    {
        // Frames run before each query so the game goes on while the box opens.
        Frames(5);
        string Info = Run("xwininfo", "-name \"" + title + "\"");
        // Captures absolute X and Y, which may be negative, then width and height, in that order.
        return Regex.Match(Info, @"Absolute upper-left X:\s+(-?\d+)\s+Absolute upper-left Y:\s+(-?\d+)[\s\S]*Width:\s+(\d+)\s+Height:\s+(\d+)");
    }

    static string Run(string program, string arguments)
    {
        ProcessStartInfo Start = new ProcessStartInfo(program, arguments);
        Start.RedirectStandardOutput = true;
        Start.RedirectStandardError = true;
        using (Process Tool = Process.Start(Start))
        {
            // Standard output is read to its end before WaitForExit, so a full pipe can't hold the
            // tool up.
            string Output = Tool.StandardOutput.ReadToEnd();
            Tool.WaitForExit();
            return Output;
        }
    }

    static void Assert_True(bool condition)
    {
        Xunit.Assert.True(condition);
    }
}
