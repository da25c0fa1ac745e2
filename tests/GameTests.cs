/*
 * Runs Game1 through xUnit facts, each in its own Harness: from the first frames to the title and
 * menu, play and its dialogue answers, the hacking minigame, the clock, both endings, trial mode,
 * pause, quit, a lost controller and the MIROVIA screen. Each fact drives the game with player
 * one's buttons and by setting Game1's private fields, then checks private fields, the video
 * player and the music cue. Facts that answer a Guide message box click a real SDL window found by
 * its screen position, so they need an X display with xdotool and xwininfo.
 */
using System;
using Crisis_Nuclear_Holocaust;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void Start_Loads_Then_Splash_Then_Title()
    {
        using (Harness Game = new Harness())
        {
            // One frame in, the game is still loading; the waits after it allow the default 1200
            // frames for the splash, 10 for the music and 400 for the title.
            Game.Frames(1);
            Assert.Equal("Load", Game.State);
            Assert.True(Game.Until(() => Game.Settled("Splash")));
            Assert.True(Game.Until(() => Game.Music.IsPlaying, 10));
            Assert.True(Game.Until(() => Game.Settled("Title"), 400));
            Assert.True(Game.Get<bool>("Press_Start"));
        }
    }

    [Fact]
    public void Title_Start_Opens_Menu_Back_Returns_And_Back_Exits()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Title();
            // Start on the title clears the Press Start prompt and records pad 0, player one, as
            // the primary pad.
            Game.Press(Buttons.Start);
            Assert.False(Game.Get<bool>("Press_Start"));
            Assert.Equal(0, Game.Get<int>("Primary_Pad"));
            // The first Back only returns to the prompt; the second raises Game1.Exiting, which
            // the Harness records in Exited.
            Game.Press(Buttons.Back);
            Assert.True(Game.Get<bool>("Press_Start"));
            Assert.False(Game.Exited);
            Game.Press(Buttons.Back);
            Assert.True(Game.Exited);
        }
    }

    [Fact]
    public void Menu_LB_Turns_Music_Off_And_On()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Title();
            Game.Press(Buttons.Start);
            Assert.True(Game.Music.IsPlaying);
            Game.Press(Buttons.LeftShoulder);
            Assert.False(Game.Get<bool>("Music_Is_On"));
            Assert.False(Game.Music.IsPlaying);
            Game.Press(Buttons.LeftShoulder);
            Assert.True(Game.Get<bool>("Music_Is_On"));
            Assert.True(Game.Music.IsPlaying);
        }
    }

    [Fact]
    public void Menu_A_Starts_Play_At_Node_0_With_Its_Video()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            Assert.Equal(0, Game.Node);
            Assert.Equal(MediaState.Playing, Game.Player.State);
            // Play begins with the clock not yet started and Master_Time at 288000.
            Assert.False(Game.Get<bool>("Start_Time"));
            Assert.Equal(288000f, Game.Get<float>("Master_Time"));
        }
    }

    [Fact]
    public void Dialogue_Answers_Follow_Eve_And_Flipped_And_X_Replays()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            // A while node 0's video plays answers nothing; only after the video stops and one
            // more frame runs does A move to node 1.
            Game.Press(Buttons.A);
            Assert.Equal(0, Game.Node);
            Assert.True(Game.Until(() => Game.Player.State == MediaState.Stopped, 600));
            Game.Frames(1);
            Game.Press(Buttons.A);
            Assert.Equal(1, Game.Node);
            Assert.Equal(MediaState.Playing, Game.Player.State);
            // Flipped swaps the buttons: false sends A to Response_A and B to Response_B, true the
            // other way round; each press starts again from node 3 because the one before moved
            // away.
            foreach (bool Flipped in new[] { false, true })
            {
                Game.At_Node(3);
                Game.Set("Flipped", Flipped);
                Game.Press(Buttons.A);
                Assert.Equal(Flipped ? Game.Eve[3].Response_B : Game.Eve[3].Response_A, Game.Node);
                Game.At_Node(3);
                Game.Set("Flipped", Flipped);
                Game.Press(Buttons.B);
                Assert.Equal(Flipped ? Game.Eve[3].Response_A : Game.Eve[3].Response_B, Game.Node);
            }
            // X at node 12 stays there and plays its video again.
            Game.At_Node(12);
            Game.Press(Buttons.X);
            Assert.Equal(12, Game.Node);
            Assert.Equal(MediaState.Playing, Game.Player.State);
        }
    }

    [Fact]
    public void Single_Answer_Takes_A_Either_Way_And_Ignores_B()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            // Node 1 has one answer: B does nothing even with Flipped set, leaving the video
            // stopped, while A takes Response_A.
            Game.At_Node(1);
            Game.Set("Flipped", true);
            Game.Press(Buttons.B);
            Assert.Equal(1, Game.Node);
            Assert.Equal(MediaState.Stopped, Game.Player.State);
            Game.Press(Buttons.A);
            Assert.Equal(Game.Eve[1].Response_A, Game.Node);
        }
    }

    // Presses the key of a button once it is inside the circle.
    static void Hit(Harness Game, bool matching)
    {
        // Target is assigned inside the Until lambda so that the button found is still known after
        // the wait.
        button Target = null;
        // Waits for any button whose X lies within 40 pixels of 640.
        Assert.True(Game.Until(() => (Target = Game.Minigame.Button.Find(b => Math.Abs(b.X - 640) < 40)) != null));
        if (!matching)
            Game.Minigame.Button.ForEach(b => b.Key = key.A);
        // (int)Target.Key indexes A, B, X, Y in that order, so a key whose value is 2 is pressed
        // as Buttons.X.
        Buttons[] Keys = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y };
        Game.Press(matching ? Keys[(int)Target.Key] : Buttons.B);
    }

    [Fact]
    public void Wrong_Answer_Hacking_Returns_To_Node_Before()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            Game.At_Node(8);
            Game.Press(Buttons.A);
            Assert.True(Game.Minigame.Active);
            Assert.Equal(40f, Game.Minigame.Hack_Max);
            Hit(Game, true);
            Assert.True(Game.Minigame.Hack >= 1);
            // Rather than 40 hits, Hack is put one short of Hack_Max, so the next matching hit
            // ends the minigame and moves to Eve[8].Response_A with its video playing.
            Game.Minigame.Hack = Game.Minigame.Hack_Max - 1;
            Hit(Game, true);
            Assert.False(Game.Minigame.Active);
            Assert.Equal(Game.Eve[8].Response_A, Game.Node);
            Assert.Equal(MediaState.Playing, Game.Player.State);
        }
    }

    [Fact]
    public void Hacking_Counts_Only_The_Matching_Key_In_The_Circle_And_Speeds_The_Clock()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            Game.At_Node(11);
            // Start_Time is set so that Master_Time is running and can be compared before and
            // after.
            Game.Set("Start_Time", true);
            Game.Press(Buttons.A);
            Assert.True(Game.Minigame.Active);
            // A and B right after the minigame opens leave Hack at 0, as does the mismatched key
            // in the circle.
            Game.Press(Buttons.A);
            Game.Press(Buttons.B);
            Assert.Equal(0f, Game.Minigame.Hack);
            Hit(Game, false);
            Assert.Equal(0f, Game.Minigame.Hack);
            // Right after the wrong key, a single frame takes at least 30 off Master_Time.
            float Before = Game.Get<float>("Master_Time");
            Game.Frames(1);
            Assert.True(Before - Game.Get<float>("Master_Time") >= 30);
            // The minigame is turned off by hand before node 11 is entered again; this second
            // entry gives Hack_Max 50, not the 40 seen at node 8.
            Game.Minigame.Active = false;
            Game.At_Node(11);
            Game.Press(Buttons.A);
            Assert.Equal(50f, Game.Minigame.Hack_Max);
        }
    }

    [Fact]
    public void Clock_Starts_At_Node_7_And_At_Zero_Player_Loses()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            Game.At_Node(6);
            Assert.False(Game.Get<bool>("Start_Time"));
            // Node 6 leaves the clock stopped; node 7 starts it within 60 frames.
            Game.At_Node(7);
            Assert.True(Game.Until(() => Game.Get<bool>("Start_Time"), 60));
            TvScreen TV = Game.Get<TvScreen>("TV");
            // Move_Delay_Max 0 and Time_Delay 1 make the delay run out on the next frame, after
            // which Time_Delay must be reloaded to within 5 of Time_Delay_Max.
            TV.Move_Delay_Max = 0;
            TV.Time_Delay = 1;
            Game.Frames(1);
            Assert.InRange(TV.Time_Delay_Max - TV.Time_Delay, 0, 5);
            float Before = Game.Get<float>("Master_Time");
            Game.Frames(10);
            Assert.True(Game.Get<float>("Master_Time") < Before);
            // With 3 left, the clock reaches zero and Lose is set within 30 frames, with an
            // Ending_Number from 0 to 4.
            Game.Set("Master_Time", 3f);
            Assert.True(Game.Until(() => Game.Get<bool>("Lose"), 30));
            Assert.InRange(Game.Get<int>("Ending_Number"), 0, 4);
            // After losing, A stays on node 7 and Start returns to the title.
            Game.Press(Buttons.A);
            Assert.Equal(7, Game.Node);
            Game.Press(Buttons.Start);
            Assert.True(Game.Until(() => Game.Settled("Title")));
        }
    }

    [Fact]
    public void Node_39_Adds_Ten_To_The_Clock_Once()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            Game.At_Node(39);
            Assert.True(Game.Get<bool>("Added_Time"));
            // The clock gains 36000 once: replaying with X and arriving at node 39 again leaves
            // Master_Time unchanged while Added_Time stays set.
            Assert.Equal(288000f + 36000f, Game.Get<float>("Master_Time"));
            Game.Press(Buttons.X);
            Game.At_Node(39);
            Assert.Equal(288000f + 36000f, Game.Get<float>("Master_Time"));
        }
    }

    [Fact]
    public void Node_49_Wins_And_The_Ending_Returns_To_Title()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            Game.At_Node(48);
            // B at node 48 leads to node 49, which sets Win.
            Game.Press(Buttons.B);
            Assert.Equal(49, Game.Node);
            Assert.True(Game.Get<bool>("Win"));
            // Stopping the video by hand lets Start move on to the ending at once, which stops the
            // music.
            Game.Player.Stop();
            Game.Press(Buttons.Start);
            Assert.True(Game.Get<bool>("Ending"));
            Assert.False(Game.Music.IsPlaying);
            // A second Start keeps State at Play while Ending_Counter counts up; after it is set
            // to 1705 and ten frames run, Back returns to the title.
            Game.Press(Buttons.Start);
            Assert.Equal("Play", Game.State);
            Assert.True(Game.Get<int>("Ending_Counter") > 0);
            Game.Set("Ending_Counter", 1705);
            Game.Frames(10);
            Game.Press(Buttons.Back);
            Assert.True(Game.Until(() => Game.Settled("Title")));
        }
    }

    [Fact]
    public void Trial_Stops_After_Node_26_Until_Unlocked()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            Game.At_Node(26);
            // In trial mode neither button leaves node 26: A does nothing and B opens player one's
            // message box, whose single button leaves the node unchanged.
            Game.Press(Buttons.A);
            Assert.Equal(26, Game.Node);
            Game.Press(Buttons.B);
            Assert.Equal("MESSAGE FOR PLAYER 1", Game.Error.Title);
            Assert.StartsWith("A signed in gamer profile is required to unlock the full game.", Game.Error.Text);
            Game.Answer("MESSAGE FOR PLAYER 1", 0, 1);
            Assert.Equal(26, Game.Node);
            // No profile is ever signed in, so the game is unlocked by setting Guide.IsTrialMode
            // directly; A then leaves node 26 for 27 or 28.
            Guide.IsTrialMode = false;
            Game.Press(Buttons.Start);
            Game.Press(Buttons.A);
            Assert.Contains(Game.Node, new[] { 27, 28 });
        }
    }

    [Fact]
    public void Menu_B_In_Trial_Needs_A_Signed_In_Profile()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Title();
            Game.Press(Buttons.Start);
            // B in the menu in trial mode shows the same box, and once it is answered the game
            // stays in trial mode on the title.
            Game.Press(Buttons.B);
            Assert.True(Game.Error.Show);
            Assert.Equal("MESSAGE FOR PLAYER 1", Game.Error.Title);
            Game.Answer("MESSAGE FOR PLAYER 1", 0, 1);
            Assert.True(Guide.IsTrialMode);
            Assert.Equal("Title", Game.State);
        }
    }

    [Fact]
    public void Start_Pauses_And_Resumes_Video_And_Music()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            // Pausing stops the VideoPlayer's Stopwatch, so PlayPosition must be identical after
            // 30 more frames.
            Game.Press(Buttons.Start);
            Assert.True(Game.Get<bool>("Pause"));
            Assert.Equal(MediaState.Paused, Game.Player.State);
            Assert.True(Game.Music.IsPaused);
            TimeSpan Position = Game.Player.PlayPosition;
            Game.Frames(30);
            Assert.Equal(Position, Game.Player.PlayPosition);
            Game.Press(Buttons.Start);
            Assert.False(Game.Get<bool>("Pause"));
            Assert.Equal(MediaState.Playing, Game.Player.State);
            Assert.False(Game.Music.IsPaused);
        }
    }

    [Fact]
    public void Back_In_Play_Asks_Quit_Game()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            Game.Press(Buttons.Back);
            Assert.Equal("QUIT GAME?", Game.Error.Text);
            // The box opens on a worker thread, so the test waits up to 60 frames for
            // Guide.IsVisible, which counts open boxes, and for Pause.
            Assert.True(Game.Until(() => Guide.IsVisible && Game.Get<bool>("Pause"), 60));
            // Button 0 of 2 keeps playing; after a second Back, button 1 of 2 returns to the title
            // with the video stopped.
            Game.Answer("WARNING", 0, 2);
            Game.Frames(30);
            Assert.Equal("Play", Game.State);
            Game.Press(Buttons.Back);
            Game.Answer("WARNING", 1, 2);
            Assert.True(Game.Until(() => Game.Settled("Title")));
            Assert.Equal(MediaState.Stopped, Game.Player.State);
        }
    }

    [Fact]
    public void Unplugged_Controller_Is_Reported()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Play();
            // Pad 1 is player two, which GamePad reports disconnected unless a real controller is
            // present, so within two frames the box names controller 2.
            Game.Set("Primary_Pad", 1);
            Game.Frames(2);
            Assert.Equal("CONTROLLER 2 DISCONNECTED", Game.Error.Title);
            // Set back to player one before the box is answered, so that the pad being checked is
            // connected again.
            Game.Set("Primary_Pad", 0);
            Game.Answer("CONTROLLER 2 DISCONNECTED", 0, 1);
            Assert.Equal("Play", Game.State);
        }
    }

    [Fact]
    public void Mirovia_Screen_Moves_Wraps_Zooms_And_Returns()
    {
        using (Harness Game = new Harness())
        {
            Game.To_Title();
            Game.Press(Buttons.Start);
            // Y in the menu opens MIROVIA at image 9; each D-pad press is followed by a wait for
            // Move_Duration to reach 0.
            Game.Press(Buttons.Y);
            Assert.True(Game.Until(() => Game.Settled("MIROVIA")));
            ImagePanner Panner = Game.Get<ImagePanner>("MIROVIA");
            Assert.Equal(9, Panner.Image);
            Game.Press(Buttons.DPadRight);
            Assert.True(Game.Until(() => Panner.Move_Duration == 0));
            Assert.Equal(10, Panner.Image);
            // Images wrap both ways: right from 18 gives 0 and left from 0 gives 18.
            Panner.Image = 18;
            Game.Press(Buttons.DPadRight);
            Assert.True(Game.Until(() => Panner.Move_Duration == 0));
            Assert.Equal(0, Panner.Image);
            Game.Press(Buttons.DPadLeft);
            Assert.True(Game.Until(() => Panner.Move_Duration == 0));
            Assert.Equal(18, Panner.Image);
            // A zooms in and B out; Back while zoomed also zooms out, and only once Zoom_Timer is
            // 0 does a second Back return to the title.
            Game.Press(Buttons.A);
            Assert.True(Panner.Is_Zoomed);
            Game.Press(Buttons.B);
            Assert.False(Panner.Is_Zoomed);
            Game.Press(Buttons.A);
            Game.Press(Buttons.Back);
            Assert.False(Panner.Is_Zoomed);
            Assert.True(Game.Until(() => Panner.Zoom_Timer == 0));
            Game.Press(Buttons.Back);
            Assert.True(Game.Until(() => Game.Settled("Title")));
        }
    }
}
