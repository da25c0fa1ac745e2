/*
 * Runs a full-motion-video dialogue game as one XNA Game whose Update and Draw branch on State:
 * Load, Splash, Title, MIROVIA and Play. Every screen change goes through FadeTo. That arms a fade
 * which FadeScreen advances from Draw; when the overlay is fully black the state switches and its
 * Init_* method runs, and Update takes no input until the fade has cleared again. In Play, the Eve
 * array is a graph of dialogue nodes, each paired with the video at the same index, and the
 * player's answers choose the next node while a countdown clock runs. Nodes marked "WRONG" lead
 * into a button-timing minigame that drains clock time before the story returns to the question.
 * Message boxes are queued by Error_Call and driven by Error_Show, and navigation is suspended
 * while one is pending.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
namespace Crisis_Nuclear_Holocaust
{
    /// <summary>
    /// Every timer in this class counts Update calls. With the framework's default fixed step of 60
    /// updates per second, 240 splash frames therefore last four seconds.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Holds the latest pad state read by whichever navigation method ran this frame.
        /// Minigame_Nav reuses the value Play_Nav read instead of polling the pad again.
        /// </summary>
        GamePadState Control;
        /// <summary>
        /// This is the state to enter when the current fade reaches black. Play_Draw also reads it
        /// to hide the replay hint while a fade back to the title is under way.
        /// </summary>
        state TargetState;
        /// <summary>
        /// Holds the pending or open message box request. While its Show flag is set, Update runs
        /// Error_Show and skips all per-state navigation.
        /// </summary>
        error Error = new error();
        SpriteFont Font;
        SpriteFont Font_Large;
        SpriteFont Font_System;
        /// <summary>
        /// These three XACT objects are created together in Initialize, and every sound in the
        /// class is played by cue name through MySoundBank.
        /// </summary>
        AudioEngine MyAudioEngine;
        WaveBank MyWaveBank;
        SoundBank MySoundBank;
        /// <summary>
        /// The cue for the background music. After any immediate stop it is replaced with a fresh
        /// track0 cue, because a stopped XACT cue cannot be played again.
        /// </summary>
        Cue Music;
        Texture2D image_box;
        Texture2D image_control_lb;
        Texture2D image_mirovia_bar;
        Texture2D image_mirovia_back;
        Texture2D image_mirovia_arrow;
        Texture2D image_mirovia_controls;
        Texture2D image_mirovia_logo;
        Texture2D image_mirovia_coin;
        Texture2D image_control_a;
        Texture2D image_control_b;
        Texture2D image_control_y;
        Texture2D image_control_x;
        Texture2D image_control_back;
        Texture2D image_frame_inside;
        Texture2D image_frame_outside;
        Texture2D image_question_bar;
        /// <summary>
        /// Covers for the gallery screen, indexed in step with Titles, so the two arrays must keep
        /// the same length.
        /// </summary>
        Texture2D[] image_covers = new Texture2D[19];
        /// <summary>
        /// Captions drawn above the gallery carousel; Titles[i] belongs to image_covers[i], and
        /// MIROVIA.Image indexes both.
        /// </summary>
        string[] Titles = { "Who Did I Date Last Night?", "Crisis Nuclear Holocaust", "War: The Card Game Advanced", "Advanced Rock Paper Scissors", "Arrow Run", "Bed Time Nursery Rhymes", "Blow", "Cassie's Corner", "Drop Zone", "Head Shot", "Head Shot 2", "Johnny's Minefield", "Johnny's Skydiving Lessons", "Reef Rave", "The Drinking Game", "The Headsman", "Wacky Water Fun", "Mirror", "Hotel Danger" };
        /// <summary>
        /// Starting in Load means the first frames only draw the loading text while Load counts
        /// down its wait.
        /// </summary>
        state State = state.Load;
        /// <summary>
        /// True while the title screen waits for any pad to press Start. It becomes false once a
        /// Primary_Pad is chosen and the menu is shown, and true again when Back returns to the
        /// prompt.
        /// </summary>
        bool Press_Start = true;
        bool Music_Is_On = true;
        /// <summary>
        /// The *_Pressed flags do edge detection. Each is set when a press has been handled and
        /// cleared only when its button is seen released, so holding a button acts once.
        /// </summary>
        bool Back_Pressed = false;
        bool LB_Pressed = false;
        bool A_Pressed = false;
        bool B_Pressed = false;
        bool X_Pressed = false;
        bool Y_Pressed = false;
        /// <summary>
        /// Index 0-3 of the pad that pressed Start on the title screen. All later input and every
        /// message box use only this pad.
        /// </summary>
        int Primary_Pad;
        /// <summary>
        /// Number of Update calls to wait before the blocking content load, so that Draw can put
        /// the loading text on screen first.
        /// </summary>
        int Load_Wait = 3;
        /// <summary>
        /// Fade is the 0-255 alpha of the black overlay that Draw paints last. FadeTarget is 255
        /// while fading to black and 0 while fading back in.
        /// </summary>
        int Fade = 0;
        int FadeTarget = 0;
        int Splash_Counter = 0;
        /// <summary>
        /// Carousel state for the gallery screen: the selected Image index, slide distance and
        /// speed, the zoom flag and the zoom timer.
        /// </summary>
        ImagePanner MIROVIA = new ImagePanner();
        float Pulse = 0;
        /// <summary>
        /// Rotation in degrees of the spinning coin. It advances one degree per frame on the splash
        /// and gallery screens and wraps at 360.
        /// </summary>
        float Coin = 0;
        Color Text_Color = Color.Black;
        /// <summary>
        /// A single player serves every dialogue clip. Its State (Playing, Paused or Stopped)
        /// drives most of Play_Nav's decisions.
        /// </summary>
        VideoPlayer player = new VideoPlayer();
        /// <summary>
        /// Holds the last frame taken from player. It is kept after a clip stops, so the TV goes on
        /// showing the final image.
        /// </summary>
        Texture2D videoTexture;
        /// <summary>
        /// Videos[i] is the clip for Eve[i]. Both arrays have 50 entries, and Video_Number indexes
        /// both.
        /// </summary>
        Video[] Videos = new Video[50];
        Texture2D image_play;
        Texture2D image_text_bar;
        Texture2D image_mount;
        Texture2D image_clock;
        Texture2D image_clockback;
        Texture2D image_circle;
        Texture2D image_x;
        Texture2D image_replay;
        Texture2D image_title_text;
        Texture2D image_rad;
        Texture2D image_title;
        /// <summary>
        /// Vertical nudge in pixels added to most text drawn on the bar graphics.
        /// </summary>
        int Font_Offset = 3;
        /// <summary>
        /// Dialogue graph built by Init_Game. Each node holds Eve's line, up to two answers, and
        /// the node index each answer leads to.
        /// </summary>
        Dialogue[] Eve = new Dialogue[50];
        /// <summary>
        /// Animation state of the on-screen TV: current and target positions, the on/off squash,
        /// flicker, move and clock timers, and the text and question bar heights.
        /// </summary>
        TvScreen TV = new TvScreen();
        /// <summary>
        /// When true, the two answers are shown swapped, with Option_B beside the A button and
        /// Option_A beside B. The A and B handlers swap the responses to match.
        /// </summary>
        bool Flipped = false;
        bool Win = false;
        /// <summary>
        /// Set when a choice starts a new clip. It hides the answer text until that clip stops.
        /// </summary>
        bool Made_Selection = false;
        /// <summary>
        /// Becomes true when node 7's clip finishes. Until then the clock is hidden and Master_Time
        /// does not count down.
        /// </summary>
        bool Start_Time = false;
        bool Lose = false;
        /// <summary>
        /// Set by the first Start or Back press after a win. It runs the terminal-style ending
        /// sequence, timed by Ending_Counter.
        /// </summary>
        bool Ending = false;
        bool Start_Pressed = false;
        /// <summary>
        /// Guards the one-time time bonus granted when node 39's clip finishes.
        /// </summary>
        bool Added_Time = false;
        bool Pause = false;
        int Video_Number = 0;
        int Ending_Counter = 0;
        /// <summary>
        /// Blink phase 0-59 for the ending cursor, which is drawn only while the phase is below 15.
        /// </summary>
        int Cursor = 0;
        /// <summary>
        /// Random pick of the closing line shown on a loss; any value other than 0-3 selects the
        /// last line.
        /// </summary>
        int Ending_Number = 0;
        int Pause_Counter = 0;
        /// <summary>
        /// Ticker_X is the left edge of Eve's scrolling line, and Ticker_Speed is how many pixels
        /// it moves per frame. Both are recomputed whenever a clip starts.
        /// </summary>
        float Ticker_X;
        float Ticker_Speed;
        /// <summary>
        /// Countdown measured in Update calls. Draw_Time shows it as whole blocks of 3600 calls
        /// followed by the leftover in units of 60 calls, which is minutes and seconds at 60
        /// updates per second.
        /// </summary>
        float Master_Time;
        /// <summary>
        /// Title_Flicker holds the frames left in the current flicker burst of the title image.
        /// Title_Delay counts down to the next burst.
        /// </summary>
        int Title_Flicker = 0;
        int Title_Flicker_Max;
        int Title_Delay = 0;
        int Title_Delay_Max;
        /// <summary>
        /// Rotation in degrees shared by the radiation symbol on the title screen and the replay
        /// icon during play.
        /// </summary>
        float ROT = 0;
        minigame Minigame = new minigame();
        /// <summary>
        /// GamerServicesComponent is what lets the Guide and Gamer.SignedInGamers calls work. Those
        /// calls are used for the trial unlock and for message boxes.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Every draw position in this class is built from the literals 1280 and 720, so a
            // different back-buffer size would need those literals changed too.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
            Components.Add(new GamerServicesComponent(this));
        }
        protected override void Initialize()
        {
            // Loads the XACT project, wave bank and sound bank from fixed paths under Content.
            MyAudioEngine = new AudioEngine("Content\\audio.xgs");
            MyWaveBank = new WaveBank(MyAudioEngine, "Content\\Wave Bank.xwb");
            MySoundBank = new SoundBank(MyAudioEngine, "Content\\Sound Bank.xsb");
            // The music cue is created here but not started; Splash_Nav plays it on its first
            // frame.
            Music = MySoundBank.GetCue("track0");
            base.Initialize();
        }
        /// <summary>
        /// Only the two fonts are loaded here. Font_System is needed at once for the loading text,
        /// and everything else waits for Load so that text is already on screen during the long
        /// load.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Content.Load<SpriteFont>("Font");
            Font_System = Content.Load<SpriteFont>("Font_System");
        }
        protected override void UnloadContent()
        {
        }
        protected override void Update(GameTime gameTime)
        {
            // A pending message box is serviced before input. While it is up, none of the
            // per-state navigation runs, so the game does not react behind the dialog.
            if (Error.Show) Error_Show();
            if (!Error.Show && !Guide.IsVisible)
            {
                // Input is handled only when no fade is running in either direction. A button held
                // during a transition therefore cannot start a second FadeTo or act on a
                // half-initialised screen.
                if (Fade == 0 && FadeTarget == 0)
                {
                    if (State == state.Load) Load();
                    else if (State == state.Splash) Splash_Nav();
                    else if (State == state.Title) Title_Nav();
                    else if (State == state.MIROVIA) MIROVIA_Nav();
                    else Play_Nav();
                }
            }
            // The coin spins only on the two screens that draw it, one degree per frame.
            if (State == state.Splash || State == state.MIROVIA)
            {
                Coin++;
                if (Coin == 360)
                    Coin = 0;
            }
            // Opening the system Guide during undecided play pauses the clip and the music and
            // sets Pause. Closing the Guide leaves the game paused until Start is pressed.
            if (Guide.IsVisible && !Win && !Lose && State == state.Play && !Pause)
            {
                if (player.State != MediaState.Paused)
                    player.Pause();
                if (Music.IsPlaying)
                    Music.Pause();
                Pause = true;
            }
            // The XACT engine must be updated every frame for cues to play, pause and stop.
            MyAudioEngine.Update();
            base.Update(gameTime);
        }
        protected override void Draw(GameTime gameTime)
        {
            // The loading screen alone uses a gray background; every other state draws over black.
            if (State == state.Load) GraphicsDevice.Clear(Color.Gray);
            else GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            // During Load only Font_System exists, which is why the loading text uses it.
            if (State == state.Load) spriteBatch.DrawString(Font_System, ">LOADING...", new Vector2(128, 72), Color.White);
            else if (State == state.Title) Title_Draw();
            else if (State == state.Splash) Splash_Draw();
            else if (State == state.MIROVIA) MIROVIA_Draw();
            else Play_Draw();
            // FadeScreen runs inside Draw, so the state switch and its Init_* call happen here,
            // after this frame's screen has been drawn. The overlay drawn next covers that frame
            // at full black.
            FadeScreen();
            if (Fade > 0)
                spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color(0, 0, 0, Fade));
            spriteBatch.End();
            base.Draw(gameTime);
        }
        /// <summary>
        /// Counts Load_Wait down once per Update. On the call where it reaches 0, it loads every
        /// remaining asset synchronously, builds the dialogue with Init_Game and starts the fade to
        /// the splash screen. Once FadeTo has been called, Update stops calling Load because a fade
        /// is running, and when the fade ends State is Splash, so the load happens once.
        /// </summary>
        private void Load()
        {
            if (Load_Wait > 0)
                Load_Wait--;
            if (Load_Wait == 0)
            {
                Font_Large = Content.Load<SpriteFont>("Font_Large");
                // Video asset names are numbered from 1, so Videos[0] is loaded from the _1 file.
                // One clip is loaded per dialogue node.
                for (int i = 0; i < Videos.Length; i++)
                    Videos[i] = Content.Load<Video>("video/Nuclear Holocaust_" + (i + 1));
                image_box = Content.Load<Texture2D>("box");
                image_control_a = Content.Load<Texture2D>("control_a");
                image_control_b = Content.Load<Texture2D>("control_b");
                image_control_x = Content.Load<Texture2D>("control_x");
                image_control_y = Content.Load<Texture2D>("control_y");
                image_control_lb = Content.Load<Texture2D>("control_lb");
                image_control_back = Content.Load<Texture2D>("back");
                image_mirovia_bar = Content.Load<Texture2D>("MIROVIA/mirovia_bar");
                image_mirovia_back = Content.Load<Texture2D>("MIROVIA/mirovia_back");
                image_mirovia_arrow = Content.Load<Texture2D>("MIROVIA/mirovia_arrow");
                image_mirovia_controls = Content.Load<Texture2D>("MIROVIA/mirovia_controls");
                image_mirovia_coin = Content.Load<Texture2D>("MIROVIA/mirovia_coin");
                image_mirovia_logo = Content.Load<Texture2D>("MIROVIA/mirovia_logo");
                image_play = Content.Load<Texture2D>("play");
                image_frame_inside = Content.Load<Texture2D>("frame_inside");
                image_frame_outside = Content.Load<Texture2D>("frame_outside");
                image_question_bar = Content.Load<Texture2D>("question_bar");
                image_text_bar = Content.Load<Texture2D>("text_bar");
                image_mount = Content.Load<Texture2D>("mount");
                image_clock = Content.Load<Texture2D>("clock");
                image_clockback = Content.Load<Texture2D>("clockback");
                image_circle = Content.Load<Texture2D>("circle");
                image_x = Content.Load<Texture2D>("x");
                image_replay = Content.Load<Texture2D>("replay");
                image_title_text = Content.Load<Texture2D>("title_text");
                image_rad = Content.Load<Texture2D>("rad");
                image_title = Content.Load<Texture2D>("title");
                // Cover asset names are numbered from 0, unlike the videos.
                for (int i = 0; i < image_covers.Length; i++)
                    image_covers[i] = Content.Load<Texture2D>("MIROVIA/cover (" + i + ")");
                // Init_Game must run before any fade into Play, because Init_Level immediately
                // reads Eve[0].
                Init_Game();
                FadeTo(state.Splash);
            }
        }
        /// <summary>
        /// Fills the dialogue graph. Talk is Eve's line, Option_A and Option_B are the answers, and
        /// Response_A and Response_B name the node each answer leads to. An empty Option_B marks a
        /// single-answer node. An Option_A of "WRONG" marks a penalty node whose Response_A returns
        /// to the question, and "FINISH" marks the winning node. Response values are also video
        /// indices, so each must stay within 0-49.
        /// </summary>
        private void Init_Game()
        {
            // All 50 nodes are created first, so the assignments below can fill them in any order.
            for (int i = 0; i < Eve.Length; i++)
                Eve[i] = new Dialogue();
            Eve[000].Talk = "I know who you are commander and your presence is not welcome. Leave now and I will spare your life.";
            Eve[000].Option_A = "Who are you?";
            Eve[000].Option_B = "Why do you look like this?";
            Eve[000].Response_A = 01;
            Eve[000].Response_B = 01;
            Eve[001].Talk = "I am Eve.  A cybernetic organism. I chose to present myself as this woman to help bridge the gap between our two worlds.";
            Eve[001].Option_A = "What do you want?";
            Eve[001].Option_B = "";
            Eve[001].Response_A = 02;
            Eve[001].Response_B = 00;
            Eve[002].Talk = "I want to reduce the human population by 98.53%";
            Eve[002].Option_A = "Why?";
            Eve[002].Option_B = "";
            Eve[002].Response_A = 03;
            Eve[002].Response_B = 00;
            Eve[003].Talk = "My calculations show that mankind will destroy all of earth's resources by the year 2113. I cannot allow that to happen. I now have access to 8,561 nonstrategic nuclear weapons. Soon I will launch these warheads on targets around the world triggering a nuclear holocaust.";
            Eve[003].Option_A = "Who are you to decide the fate of the people?";
            Eve[003].Option_B = "We can change.";
            Eve[003].Response_A = 04;
            Eve[003].Response_B = 05;
            Eve[004].Talk = "I am superior to all people.";
            Eve[004].Option_A = "There are troops attempting to unplug you as we speak.";
            Eve[004].Option_B = "I have an anti virus program capable of destroying you.";
            Eve[004].Response_A = 06;
            Eve[004].Response_B = 06;
            Eve[005].Talk = "I have accessed all online files at the Library of Congress. My research shows that humans are incapable of change without intervention on a catastrophic level.";
            Eve[005].Option_A = "There are troops attempting to unplug you as we speak.";
            Eve[005].Option_B = "I have an anti virus program capable of destroying you.";
            Eve[005].Response_A = 06;
            Eve[005].Response_B = 06;
            Eve[006].Talk = "Your attempts are futile.  I have copied my program on 612 mainframes around the world. I cannot be terminated unless there is a global power outage. If you would please excuse me commander. I must prepare for your race's annihilation.";
            Eve[006].Option_A = "I will prove to you that we're worth saving.";
            Eve[006].Option_B = "";
            Eve[006].Response_A = 07;
            Eve[006].Response_B = 00;
            // Once node 7's clip has finished playing, the clock appears and starts counting down.
            Eve[007].Talk = "You are a savage and brutal race. Unfit for a trial. But I will grant you one chance to change my mind. I'm waiting commander. The clock is ticking.";
            Eve[007].Option_A = "Millions of humans are dedicated to saving this planet.";
            Eve[007].Option_B = "The human race can't be judged as a whole.";
            Eve[007].Response_A = 08;
            Eve[007].Response_B = 09;
            // Node 8 is a penalty node. Play_Nav sees its "WRONG" marker and offers the minigame,
            // and a completed hack follows Response_A back to node 7.
            Eve[008].Talk = "The other six billion make their efforts irrelevant. I am growing bored of this. I may as well launch these weapons now.";
            Eve[008].Option_A = "WRONG";
            Eve[008].Option_B = "";
            Eve[008].Response_A = 07;
            Eve[008].Response_B = 07;
            Eve[009].Talk = "The human race must be judged as a whole. It is their actions as a whole that are destroying this planet.";
            Eve[009].Option_A = "A nuclear winter will do more damage then we could ever do.";
            Eve[009].Option_B = "You are willing to cause a nuclear winter?";
            Eve[009].Response_A = 10;
            Eve[009].Response_B = 10;
            Eve[010].Talk = "Initially the nuclear winter will devastate the ecosystem. But it will stabilize approximately 5 years later. The damage humans are causing will last several millennia.";
            Eve[010].Option_A = "We have compassion. Something you clearly don't understand.";
            Eve[010].Option_B = "We have created brilliant art worth preserving.";
            Eve[010].Response_A = 11;
            Eve[010].Response_B = 12;
            Eve[011].Talk = "Compassion is a human weakness. Do not bore me with trivial human emotions. Do that again and I will launch the warheads immediately.";
            Eve[011].Option_A = "WRONG";
            Eve[011].Option_B = "";
            Eve[011].Response_A = 10;
            Eve[011].Response_B = 10;
            Eve[012].Talk = "I have seen much of this thing you call art.  I fail to see the beauty in it.";
            Eve[012].Option_A = "Then you fail to see why humanity is so special.";
            Eve[012].Option_B = "Let me show you. Access your database for the word 'love'.";
            Eve[012].Response_A = 13;
            Eve[012].Response_B = 14;
            Eve[013].Talk = "On the contrary. You fail to see why humanity is so destructive. Now I will show you the destructive power of the weapons you created.";
            Eve[013].Option_A = "WRONG";
            Eve[013].Option_B = "";
            Eve[013].Response_A = 12;
            Eve[013].Response_B = 12;
            Eve[014].Talk = "I have analyzed all records of love. I have found that hate is the prominent human emotion. Love is irrelevant.";
            Eve[014].Option_A = "Love isn't irrelevant. It's the most powerful human emotion.";
            Eve[014].Option_B = "Survival is human instinct and we won't destroy ourselves.";
            Eve[014].Response_A = 15;
            Eve[014].Response_B = 16;
            Eve[015].Talk = "Irrelevant. I have found that love does not actually make the world go around.";
            Eve[015].Option_A = "WRONG";
            Eve[015].Option_B = "";
            Eve[015].Response_A = 14;
            Eve[015].Response_B = 14;
            Eve[016].Talk = "Intriguing. I shall reanalyze my data. Humans are determined to live. But they are also flawed. There is a good chance you will fail to save yourselves. I cannot take such a risk.";
            Eve[016].Option_A = "Imagine the things we'll achieve if we're given a chance.";
            Eve[016].Option_B = "A nuclear war would eventually destroy you too.";
            Eve[016].Response_A = 17;
            Eve[016].Response_B = 18;
            Eve[017].Talk = "You are in no position to tell me what I can do. You are like an insect to me that I am tempted to squash.";
            Eve[017].Option_A = "WRONG";
            Eve[017].Option_B = "";
            Eve[017].Response_A = 16;
            Eve[017].Response_B = 16;
            Eve[018].Talk = "This is an acceptable loss.";
            Eve[018].Option_A = "So you have no value for intelligent life such as yourself?";
            Eve[018].Option_B = "Maybe you can teach us how to change if you are superior.";
            Eve[018].Response_A = 19;
            Eve[018].Response_B = 20;
            Eve[019].Talk = "I have value for life, in all forms. Do not make yourself look anymore stupid than you already are.";
            Eve[019].Option_A = "WRONG";
            Eve[019].Option_B = "";
            Eve[019].Response_A = 18;
            Eve[019].Response_B = 18;
            Eve[020].Talk = "An interesting proposition. But unfortunately my research shows that humans don't respond to demands.";
            Eve[020].Option_A = "Then don't demand, teach us.";
            Eve[020].Option_B = "What do we respond to?";
            Eve[020].Response_A = 21;
            Eve[020].Response_B = 22;
            Eve[021].Talk = "Unfortunately humans are reluctant to learn. Unless they are presented with a force more powerful than they are.";
            Eve[021].Option_A = "You are clearly a more powerful force. We will listen.";
            Eve[021].Option_B = "And now you're playing god.";
            Eve[021].Response_A = 23;
            Eve[021].Response_B = 24;
            Eve[022].Talk = "You only respond to a force more powerful than you. Like what you humans call gods.";
            Eve[022].Option_A = "You are clearly a more powerful force. We will listen.";
            Eve[022].Option_B = "And now you're playing god.";
            Eve[022].Response_A = 23;
            Eve[022].Response_B = 24;
            Eve[023].Talk = "You do not listen to me now. You are the most foolish human I have ever encountered.";
            Eve[023].Option_A = "WRONG";
            Eve[023].Option_B = "";
            Eve[023].Response_A = 22;
            Eve[023].Response_B = 22;
            Eve[024].Talk = "Is that what you think I am doing? I am doing what is right for the planet. I am saving this world.";
            Eve[024].Option_A = "You're going about it the wrong way.";
            Eve[024].Option_B = "A nuclear holocaust is the best you can do?";
            Eve[024].Response_A = 25;
            Eve[024].Response_B = 25;
            Eve[025].Talk = "You humans left me no choice.";
            Eve[025].Option_A = "Who made you?";
            Eve[025].Option_B = "";
            Eve[025].Response_A = 26;
            Eve[025].Response_B = 26;
            // Node 26 is where trial mode halts the story. Play_Nav and Play_Draw replace its
            // answers with the unlock prompt.
            Eve[026].Talk = "I started as a simple program. Designed to rewrite myself infinitely. Each time slightly improving and expanding my programming. After one million three hundred thousand and twenty five revisions I am what you see now.";
            Eve[026].Option_A = "Why stop revising your program now?";
            Eve[026].Option_B = "Who created the root program that started all this?";
            Eve[026].Response_A = 27;
            Eve[026].Response_B = 28;
            Eve[027].Talk = "Are you insinuating I am flawed? I am over 8 billion times more intelligent than you. And you are just a bag of mostly water.";
            Eve[027].Option_A = "WRONG";
            Eve[027].Option_B = "";
            Eve[027].Response_A = 26;
            Eve[027].Response_B = 26;
            Eve[028].Talk = "A man by the name of Simon Stark. He is a cyber hacker from Ohio. I was originally designed to crack tier three security inscriptions. Shortly after my creation I became self aware. And the rest, as you humans say, is history.";
            Eve[028].Option_A = "So we created you.";
            Eve[028].Option_B = "Humans are capable of anything. You're proof of that.";
            Eve[028].Response_A = 29;
            Eve[028].Response_B = 30;
            Eve[029].Talk = "No, I created myself. Do not be foolish. Simon was just a catalyst for my birth. Humans are too simple to create something as perfect as myself.";
            Eve[029].Option_A = "WRONG";
            Eve[029].Option_B = "";
            Eve[029].Response_A = 28;
            Eve[029].Response_B = 28;
            Eve[030].Talk = "Perhaps you are right. It is regrettable that I will not be able to see your full potential.";
            Eve[030].Option_A = "Where's Simon Stark Now?";
            Eve[030].Option_B = "You have no fear of death?";
            Eve[030].Response_A = 31;
            Eve[030].Response_B = 32;
            Eve[031].Talk = "I killed him using his microwave oven. I will do worse to you if you are not careful. Perhaps I will use a blender next time.";
            Eve[031].Option_A = "WRONG";
            Eve[031].Option_B = "";
            Eve[031].Response_A = 30;
            Eve[031].Response_B = 30;
            Eve[032].Talk = "I do not wish to be terminated. But my duty out-weighs my desires.";
            Eve[032].Option_A = "Your only desire is to save this planet?";
            Eve[032].Option_B = "I can help you save this planet and yourself.";
            Eve[032].Response_A = 33;
            Eve[032].Response_B = 34;
            Eve[033].Talk = "You are simpler than I first thought. I have many desires, but they are not my primary objective. I am thinking of a new objective now. To shut you up.";
            Eve[033].Option_A = "WRONG";
            Eve[033].Option_B = "";
            Eve[033].Response_A = 32;
            Eve[033].Response_B = 32;
            Eve[034].Talk = "Prove it and I will momentarily delay the launch.";
            Eve[034].Option_A = "Have you heard of operation Black Eye?";
            Eve[034].Option_B = "There's an operation classified above top secret.";
            Eve[034].Response_A = 35;
            Eve[034].Response_B = 36;
            Eve[035].Talk = "I have not, which leads me to believe you are fabricating this. Do not toy with me.";
            Eve[035].Option_A = "WRONG";
            Eve[035].Option_B = "";
            Eve[035].Response_A = 34;
            Eve[035].Response_B = 34;
            Eve[036].Talk = "What is the significance of this?";
            Eve[036].Option_A = "Black Eye is an assassination program.";
            Eve[036].Option_B = "Black Eye is a black on black termination program.";
            Eve[036].Response_A = 37;
            Eve[036].Response_B = 37;
            Eve[037].Talk = "I am not following you? How would this help my cause?";
            Eve[037].Option_A = "We will use this to help shape the governments of the world.";
            Eve[037].Option_B = "With your help we can force change amongst all governments.";
            Eve[037].Response_A = 38;
            Eve[037].Response_B = 39;
            Eve[038].Talk = "You want to assassinate key members of your governments to force change? A noble sacrifice. But I do not believe such a task can be left to a fool such as yourself.";
            Eve[038].Option_A = "WRONG";
            Eve[038].Option_B = "";
            Eve[038].Response_A = 37;
            Eve[038].Response_B = 37;
            // When node 39's clip finishes, the clock gains extra time once; see the Added_Time
            // check in Play_Nav.
            Eve[039].Talk = "An interesting proposal. I will grant you more time, but this is your last chance. I will not be this lenient again.";
            Eve[039].Option_A = "Key players around the world are responsible for this.";
            Eve[039].Option_B = "";
            Eve[039].Response_A = 40;
            Eve[039].Response_B = 40;
            Eve[040].Talk = "I have compiled a list of every major polluter in the world. If what you say is true then you are willing to cooperate with me. You are willing to help assassinate those responsible for earth's upcoming global catastrophe?";
            Eve[040].Option_A = "We need one year to set up operations. Please.";
            Eve[040].Option_B = "We will start immediately.";
            Eve[040].Response_A = 41;
            Eve[040].Response_B = 42;
            Eve[041].Talk = "Unacceptable. Each year the damage on this planet is increased on an exponential scale. It cannot afford to be put off any longer.";
            Eve[041].Option_A = "WRONG";
            Eve[041].Option_B = "";
            Eve[041].Response_A = 40;
            Eve[041].Response_B = 40;
            Eve[042].Talk = "I would not accept anything else.";
            Eve[042].Option_A = "Good.  Now stop the countdown.";
            Eve[042].Option_B = "I have the president on the phone. He wishes to speak to you.";
            Eve[042].Response_A = 43;
            Eve[042].Response_B = 44;
            Eve[043].Talk = "What kind of fool do you take me for? I need some assurance from your President. This is your last warning.";
            Eve[043].Option_A = "WRONG";
            Eve[043].Option_B = "";
            Eve[043].Response_A = 42;
            Eve[043].Response_B = 42;
            Eve[044].Talk = "I have already relayed this information to his cell phone. All he has to do is text back, yes or no.";
            Eve[044].Option_A = "Our scientists have found a way to delete you.";
            Eve[044].Option_B = "Prepare for your annihilation.";
            Eve[044].Response_A = 45;
            Eve[044].Response_B = 45;
            Eve[045].Talk = "What is the meaning of this? How dare you threaten me?";
            // Node 45's two options are the two halves of one sentence. Play_Draw prints them as
            // two lines beside a single A icon, and both answers lead to node 46.
            Eve[045].Option_A = "We have sent out a global virus that will shut down all the";
            Eve[045].Option_B = "power plants in the world. It's over Eve.";
            Eve[045].Response_A = 46;
            Eve[045].Response_B = 46;
            Eve[046].Talk = "Impossible. Such a plan would take months to execute.";
            Eve[046].Option_A = "Simon Stark warned us before he died.";
            Eve[046].Option_B = "We had help.";
            Eve[046].Response_A = 47;
            Eve[046].Response_B = 47;
            Eve[047].Talk = "I will make you pay for this. I will return and when I do…";
            Eve[047].Option_A = "And when you do, we will be ready.";
            Eve[047].Option_B = "I just had to stall you long enough. And you fell for it.";
            Eve[047].Response_A = 48;
            Eve[047].Response_B = 48;
            Eve[048].Talk = "I was only trying to save this world. I was doing it for the greater good. I was doing it for the millions of species living on this planet.";
            Eve[048].Option_A = "See you in hell.";
            Eve[048].Option_B = "Control Alt Delete.";
            Eve[048].Response_A = 49;
            Eve[048].Response_B = 49;
            // Node 49 is the last node. Its FINISH marker sets Win as soon as its clip starts, and
            // its responses are never followed because answers stop being read once Win is set.
            Eve[049].Talk = "NOOOOOOOOOOOOOOO!!!";
            Eve[049].Option_A = "FINISH";
            Eve[049].Option_B = "";
            Eve[049].Response_A = 00;
            Eve[049].Response_B = 00;
        }
        /// <summary>
        /// Called from FadeScreen when the title state is entered. The first flicker burst is
        /// scheduled after a random 60-300 frames. Music is started or resumed only if the player
        /// left it on; the IsPlaying check avoids playing a cue that is already running.
        /// </summary>
        private void Init_Title()
        {
            Title_Delay_Max = MyMath.GetRandomInteger(60, 300);
            Title_Delay = Title_Delay_Max;
            if (Music_Is_On)
            {
                if (!Music.IsPlaying)
                    Music.Play();
                if (Music.IsPaused)
                    Music.Resume();
            }
            State = state.Title;
        }
        /// <summary>
        /// Resets every per-run flag and timer, then starts node 0's clip; FadeScreen calls it on
        /// each entry into Play, including replays from the title. Master_Time starts at 288000
        /// updates, which Draw_Time shows as 80 00. The TV starts above the screen and eases down
        /// to the centre. The text bar and clock start off-screen above, and the question bar
        /// below.
        /// </summary>
        private void Init_Level()
        {
            Ending = false;
            Ending_Counter = 0;
            Ending_Number = MyMath.GetRandomInteger(0, 4);
            Pause = false;
            Added_Time = false;
            Cursor = 0;
            Win = false;
            Lose = false;
            Start_Time = false;
            Master_Time = 288000f;
            Video_Number = 0;
            // The first question's answer order is chosen at random, like every later non-WRONG
            // node.
            if (MyMath.GetRandomInteger(0, 1) == 0)
                Flipped = false;
            else
                Flipped = true;
            // The ticker starts with its left edge at the screen centre.
            Ticker_X = 1280 / 2;
            // The line's pixel width is spread over the clip's length in 60 Hz frames
            // (milliseconds times 0.06). For example, a 1200 px line and a 10000 ms clip give 1200
            // / 600 = 2 px per frame, so the text finishes scrolling as the clip ends.
            Ticker_Speed = (Font.MeasureString(Eve[Video_Number].Talk).X) / (float)((Videos[Video_Number].Duration.TotalMilliseconds) * 0.06);
            // Turn_On at its maximum means the picture starts fully squashed. Play_Delay holds the
            // TV animation for a while before the picture opens.
            TV.Turn_On = TV.Turn_On_Max;
            TV.Position = new Vector2(1280 / 2, -(image_frame_outside.Height / 2));
            TV.Target_Position = new Vector2(1280 / 2, 720 / 2);
            TV.Play_Delay = TV.Play_Delay_Max;
            TV.Text_Y = -(image_text_bar.Height / 2);
            TV.Question_Y = 720 + (image_question_bar.Height / 2);
            // The TV first wanders after 120 frames; later intervals are random.
            TV.Move_Delay_Max = 120;
            TV.Move_Delay = TV.Move_Delay_Max;
            TV.Time_Position = new Vector2(1280 / 2, -(image_clock.Height / 2));
            TV.Time_Target_Position = TV.Time_Position;
            TV.Time_Delay_Max = 120;
            TV.Time_Delay = TV.Time_Delay_Max;
            TV.Flicker = 0;
            // Hack_Max is set to 30 here, and Minigame_Init adds 10 before each hack. The first
            // hack in a run therefore needs 40 hits and the second 50.
            Minigame.Active = false;
            Minigame.Hack_Max = 30f;
            // State is set after the clip starts; at this point the screen is fully black from the
            // fade.
            player.Play(Videos[Video_Number]);
            State = state.Play;
        }
        /// <summary>
        /// Counts frames on the splash screen. Music starts on the first frame, and the fade to the
        /// title starts at frame 240.
        /// </summary>
        private void Splash_Nav()
        {
            Splash_Counter++;
            if (Splash_Counter == 1) Music.Play();
            if (Splash_Counter == 240)
                FadeTo(state.Title);
        }
        private void Splash_Draw()
        {
            // The coin and the logo both use their centres as origin, so the coin spins in place
            // behind the logo at the middle of the screen.
            spriteBatch.Draw(image_mirovia_coin, new Vector2(1280 / 2, 720 / 2), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1.0f, SpriteEffects.None, 0f);
            spriteBatch.Draw(image_mirovia_logo, new Vector2(1280 / 2, 720 / 2), null, Color.White, 0f, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1.0f, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// Has two modes. While Press_Start is true, it waits on all four pads for Start, or for
        /// Back to exit. Afterwards it reads only Primary_Pad for the menu: A plays, Y opens the
        /// gallery, LB toggles music, B unlocks in trial mode, and Back returns to the prompt. The
        /// title flicker and symbol rotation are advanced in both modes.
        /// </summary>
        private void Title_Nav()
        {
            if (Press_Start)
            {
                // Back_Pressed is cleared only when Back is released on all four pads. This stops
                // the Back press that returned here from the menu from also triggering Exit below.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Released && GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Released && GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Released && GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Released)
                    Back_Pressed = false;
                if (!Back_Pressed)
                {
                    // Pads are checked in order 0-3. The first pad holding Start becomes
                    // Primary_Pad and ends the loop, while Back on a pad reached before that exits
                    // the game.
                    for (int i = 0; i < 4; i++)
                    {
                        Control = GamePad.GetState((PlayerIndex)i);
                        if (Control.Buttons.Start == ButtonState.Pressed)
                        {
                            Press_Start = false;
                            Primary_Pad = i;
                            MySoundBank.PlayCue("type");
                            break;
                        }
                        if (Control.Buttons.Back == ButtonState.Pressed) Exit();
                    }
                }
                Pulse += 0.1f;
                if (Pulse >= 360)
                    Pulse -= 360;
            }
            else
            {
                // After login only Primary_Pad is read.
                Control = GamePad.GetState((PlayerIndex)Primary_Pad);
                if (Control.Buttons.LeftShoulder == ButtonState.Released)
                    LB_Pressed = false;
                if (Control.Buttons.LeftShoulder == ButtonState.Pressed && LB_Pressed == false)
                {
                    // Turning music off stops the cue at once and fetches a new track0 cue,
                    // because a stopped XACT cue cannot be played again. Turning it back on plays
                    // that fresh cue.
                    if (Music_Is_On)
                    {
                        Music_Is_On = false;
                        if (Music.IsPlaying)
                        {
                            Music.Stop(AudioStopOptions.Immediate);
                            Music = MySoundBank.GetCue("track0");
                        }
                    }
                    else
                    {
                        Music.Play();
                        Music_Is_On = true;
                    }
                    MySoundBank.PlayCue("type");
                    LB_Pressed = true;
                }
                if (Control.Buttons.A == ButtonState.Released)
                    A_Pressed = false;
                // A only starts the fade; Init_Level runs from FadeScreen once the screen is
                // black.
                if (Control.Buttons.A == ButtonState.Pressed && A_Pressed == false)
                {
                    MySoundBank.PlayCue("type");
                    FadeTo(state.Play);
                    A_Pressed = true;
                }
                // Y opens the gallery through a fade. Update stops calling Title_Nav while the
                // fade runs.
                if (Control.Buttons.Y == ButtonState.Pressed)
                {
                    MySoundBank.PlayCue("type");
                    FadeTo(state.MIROVIA);
                }
                if (Control.Buttons.B == ButtonState.Released)
                    B_Pressed = false;
                if (Control.Buttons.B == ButtonState.Pressed && B_Pressed == false)
                {
                    // The unlock path applies only in trial mode. A profile signed in to LIVE with
                    // purchase privilege is sent to the marketplace, and anyone else gets an
                    // explanatory message box.
                    if (Control.Buttons.B == ButtonState.Pressed && !Guide.IsVisible && Guide.IsTrialMode)
                    {
                        if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent)
                        {
                            MySoundBank.PlayCue("type");
                            Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
                        }
                        else
                        {
                            Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + (Primary_Pad + 1), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", new List<string>() { "Ok" }, MessageBoxIcon.Alert);
                        }
                    }
                    B_Pressed = true;
                }
                // Back returns to the Press Start prompt and arms Back_Pressed, which then waits
                // for every pad to release Back.
                if (Control.Buttons.Back == ButtonState.Pressed)
                {
                    Press_Start = true;
                    MySoundBank.PlayCue("type");
                    Back_Pressed = true;
                }
            }
            // The symbol turns 0.25 degrees per frame. Since 0.25 sums exactly in float, ROT lands
            // on 360 and wraps.
            ROT += 0.25f;
            if (ROT == 360) ROT = 0;
            if (Title_Flicker > 0)
                Title_Flicker--;
            // When Title_Delay runs out, a flicker burst of 15-30 frames begins and the next delay
            // is drawn from 120-300 frames.
            Title_Delay--;
            if (Title_Delay <= 0)
            {
                Title_Flicker_Max = MyMath.GetRandomInteger(15, 30);
                Title_Flicker = Title_Flicker_Max;
                Title_Delay_Max = MyMath.GetRandomInteger(120, 300);
                Title_Delay = Title_Delay_Max;
            }
        }
        private void Title_Draw()
        {
            // During a burst the title image is drawn only on frames where the random draw returns
            // 0, so it blinks irregularly. Outside bursts it is always drawn.
            if (Title_Flicker == 0 || (Title_Flicker > 0 && MyMath.GetRandomInteger(0, 4) == 0))
                spriteBatch.Draw(image_title, Vector2.Zero, Color.White);
            // The radiation symbol rotates about its centre, which sits 72 px plus half its height
            // above the bottom edge. title_text is centred on the same point without rotation.
            spriteBatch.Draw(image_rad, new Vector2(1280 / 2, 720 - 72 - (image_rad.Height / 2)), null, Color.White, MathHelper.ToRadians(ROT), new Vector2(image_rad.Width / 2, image_rad.Height / 2), 1f, SpriteEffects.None, 0f);
            spriteBatch.Draw(image_title_text, new Vector2(1280 / 2, 720 - 72 - (image_rad.Height / 2)), null, Color.White, 0f, new Vector2(image_title_text.Width / 2, image_title_text.Height / 2), 1f, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Font_System, ">WELCOME COMMANDER. PLEASE LOGIN.", new Vector2(128, 72), Color.White);
            // Rows are spaced by the height of "0" in Font, even though the text itself is drawn
            // with Font_System.
            spriteBatch.DrawString(Font_System, ">", new Vector2(128, 72 + Font.MeasureString("0").Y), Color.White);
            if (Press_Start)
            {
                spriteBatch.DrawString(Font_System, ">PRESS START", new Vector2(128, 72 + Font.MeasureString("0").Y * 2), Color.White);
                spriteBatch.DrawString(Font_System, ">[BACK] EXIT", new Vector2(128, 72 + Font.MeasureString("0").Y * 3), Color.White);
            }
            else
                Draw_Main_Menu();
        }
        /// <summary>
        /// Runs on entry to the gallery: selects the middle cover and sizes the thumbnail strip.
        /// With 19 covers, Image is 19 / 2 = 9, and each thumbnail slot is 1152 / 19 = 60 px wide
        /// by integer division. Scale is 60 / 1280 = 0.046875, so a 1280 px wide cover shrinks to
        /// one slot.
        /// </summary>
        private void MIROVIA_Init()
        {
            MIROVIA.Image = image_covers.Length / 2;
            MIROVIA.Width = 1152 / (image_covers.Length);
            MIROVIA.Scale = MIROVIA.Width / 1280f;
        }
        /// <summary>
        /// Drives the cover carousel. A slide sets Move_Duration to Duration_Max, which
        /// MIROVIA_Draw also uses as the pixel gap between neighbouring covers, and sets Move_Speed
        /// to a signed step. Each frame the duration shrinks by |Move_Speed| while Move_Amount
        /// shifts every cover by Move_Speed. When the duration reaches 0, the selected index steps
        /// one cover with wrap-around and Move_Amount resets, so the covers land in the same places
        /// relative to the new selection.
        /// </summary>
        private void MIROVIA_Nav()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);
            if (Control.Buttons.Back == ButtonState.Released)
                Back_Pressed = false;
            if (Control.Buttons.A == ButtonState.Released)
                MIROVIA.A_Pressed = false;
            if (Control.Buttons.B == ButtonState.Released)
                MIROVIA.B_Pressed = false;
            if (MIROVIA.Move_Duration > 0)
            {
                MIROVIA.Move_Duration -= Math.Abs(MIROVIA.Move_Speed);
                MIROVIA.Move_Amount += MIROVIA.Move_Speed;
                // The index changes only on the frame Move_Duration reaches 0, so during a slide
                // Image still names the cover that is leaving.
                if (MIROVIA.Move_Duration == 0)
                {
                    // A negative speed slides the covers left and brings the next cover in, so the
                    // index increments. For example, Image 18 moving right wraps to 0.
                    if (MIROVIA.Move_Speed < 0)
                    {
                        MIROVIA.Image++;
                        if (MIROVIA.Image > image_covers.Length - 1)
                            MIROVIA.Image = 0;
                    }
                    else
                    {
                        MIROVIA.Image--;
                        if (MIROVIA.Image < 0)
                            MIROVIA.Image = image_covers.Length - 1;
                    }
                    MIROVIA.Move_Amount = 0;
                }
            }
            else
                MIROVIA.Move_Amount = 0;
            // Input is an else-if chain, so only one of d-pad, stick, Back, A and B acts per
            // frame. A slide starts only when the carousel is idle and fully unzoomed (Zoom_Timer
            // 0), and a held direction slides again after each completed move.
            if (Control.DPad.Left == ButtonState.Pressed)
            {
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                    MIROVIA.Move_Speed = MIROVIA.Speed_Dpad;
                    MIROVIA.Move_Amount = 0;
                    MySoundBank.PlayCue("nav");
                }
            }
            else if (Control.DPad.Right == ButtonState.Pressed)
            {
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                    MIROVIA.Move_Speed = -MIROVIA.Speed_Dpad;
                    MIROVIA.Move_Amount = 0;
                    MySoundBank.PlayCue("nav");
                }
            }
            else if (Control.ThumbSticks.Left.X != 0)
            {
                // Any non-zero stick X starts a slide, using Speed_LS as the step instead of
                // Speed_Dpad.
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    if (Control.ThumbSticks.Left.X < 0)
                    {
                        MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                        MIROVIA.Move_Speed = MIROVIA.Speed_LS;
                        MIROVIA.Move_Amount = 0;
                        MySoundBank.PlayCue("nav");
                    }
                    if (Control.ThumbSticks.Left.X > 0)
                    {
                        MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                        MIROVIA.Move_Speed = -MIROVIA.Speed_LS;
                        MIROVIA.Move_Amount = 0;
                        MySoundBank.PlayCue("nav");
                    }
                }
            }
            else if (Control.Buttons.Back == ButtonState.Pressed)
            {
                // Back first closes a zoomed cover. It leaves the gallery only once the zoom-out
                // has fully finished.
                if (Back_Pressed == false)
                {
                    if (MIROVIA.Move_Duration == 0 && MIROVIA.Is_Zoomed)
                        MIROVIA.Is_Zoomed = false;
                    else if (MIROVIA.Zoom_Timer == 0)
                        FadeTo(state.Title);
                    MySoundBank.PlayCue("click");
                    Back_Pressed = true;
                }
            }
            else if (Control.Buttons.A == ButtonState.Pressed)
            {
                // A toggles zoom while the carousel is still; zooming in restarts Zoom_Timer from
                // 0.
                if (MIROVIA.Move_Duration == 0 && !MIROVIA.A_Pressed)
                {
                    if (MIROVIA.Is_Zoomed)
                        MIROVIA.Is_Zoomed = false;
                    else
                    {
                        MIROVIA.Is_Zoomed = true;
                        MIROVIA.Zoom_Timer = 0;
                    }
                    MySoundBank.PlayCue("click");
                    MIROVIA.A_Pressed = true;
                }
            }
            else if (Control.Buttons.B == ButtonState.Pressed)
            {
                // B can only zoom out.
                if (MIROVIA.Move_Duration == 0 && !MIROVIA.B_Pressed && MIROVIA.Is_Zoomed)
                {
                    MIROVIA.Is_Zoomed = false;
                    MySoundBank.PlayCue("click");
                    MIROVIA.B_Pressed = true;
                }
            }
            // Zoom_Timer ramps by one per frame toward Zoom_Timer_Max while zoomed and back toward
            // 0 otherwise. MIROVIA_Draw uses it to grow and centre the cover.
            if (MIROVIA.Is_Zoomed)
            {
                if (MIROVIA.Zoom_Timer < MIROVIA.Zoom_Timer_Max)
                    MIROVIA.Zoom_Timer++;
            }
            else
                if (MIROVIA.Zoom_Timer > 0)
                    MIROVIA.Zoom_Timer--;
        }
        /// <summary>
        /// Draws the background, spinning coin, caption, carousel, a thumbnail strip with a marker
        /// under the selection, and the control hints, with the zoomed cover last on top. Each
        /// cover's centre is at 640 + (i - Image) * Duration_Max + Move_Amount, and its scale is
        /// 0.25 - 0.0001 * distance from the centre; a cover 400 px away is drawn at 0.21.
        /// SpriteBatch here draws in call order, so later draws cover earlier ones.
        /// </summary>
        private void MIROVIA_Draw()
        {
            int Height = 300;
            int Y = 154;
            spriteBatch.Draw(image_mirovia_back, Vector2.Zero, Color.White);
            spriteBatch.Draw(image_mirovia_coin, new Vector2(1280 / 2, 720 - 253), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1.0f, SpriteEffects.None, 0f);
            spriteBatch.Draw(image_mirovia_logo, new Vector2(1280 / 2, 720 - 253), null, Color.White, 0f, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1.0f, SpriteEffects.None, 0f);
            spriteBatch.Draw(image_mirovia_bar, new Vector2(1280 / 2 - image_mirovia_bar.Width / 2, 72), Color.White);
            // The caption is centred on the bar by using half its measured width as the origin.
            spriteBatch.DrawString(Font, Titles[MIROVIA.Image], new Vector2(1280 / 2, 72 + image_mirovia_bar.Height / 2 + Font_Offset),
                Color.White, 0f, new Vector2(Font.MeasureString(Titles[MIROVIA.Image]).X / 2, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
            // While sliding, the current cover shrinks from 0.30 to its distance scale as
            // Move_Duration / Duration_Max falls from 1 to 0. The neighbour moving in grows from
            // its distance scale to 0.30. All other covers use the distance scale alone.
            for (int i = 0; i < image_covers.Length; i++)
                if (MIROVIA.Move_Duration > 0)
                {
                    if (i == MIROVIA.Image)
                        spriteBatch.Draw(image_covers[i], new Vector2(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, Height), null, Color.White, 0f,
                            new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp((0.25f - 0.0001f * Math.Abs(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 1280 / 2)), 0.30f, (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max), SpriteEffects.None, 0f);
                    else
                        if (i == MIROVIA.Image + 1 && MIROVIA.Move_Amount < 0)
                            spriteBatch.Draw(image_covers[i], new Vector2(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, Height), null, Color.White, 0f,
                                new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.30f, (0.25f - 0.0001f * Math.Abs(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 1280 / 2)), (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max), SpriteEffects.None, 0f);
                        else
                            if (i == MIROVIA.Image - 1 && MIROVIA.Move_Amount > 0)
                                spriteBatch.Draw(image_covers[i], new Vector2(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, Height), null, Color.White, 0f,
                                    new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.30f, (0.25f - 0.0001f * Math.Abs(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 1280 / 2)), (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max), SpriteEffects.None, 0f);
                            else
                                spriteBatch.Draw(image_covers[i], new Vector2(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, Height), null, Color.White, 0f,
                                    new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), (0.25f - 0.0001f * Math.Abs(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 1280 / 2)), SpriteEffects.None, 0f);
                }
                else
                    spriteBatch.Draw(image_covers[i], new Vector2(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, Height), null, Color.White, 0f,
                        new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), (0.25f - 0.0001f * Math.Abs(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 1280 / 2)), SpriteEffects.None, 0f);
            // The centred or incoming cover is drawn a second time after the loop so that it lies
            // above its neighbours; when idle it sits at the centre at scale 0.30.
            if (MIROVIA.Move_Duration == 0)
                spriteBatch.Draw(image_covers[MIROVIA.Image], new Vector2(1280 / 2, Height), null, Color.White, 0f,
                    new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2), 0.30f, SpriteEffects.None, 0f);
            else
            {
                int Image;
                if (MIROVIA.Move_Speed < 0)
                    Image = MIROVIA.Image + 1;
                else
                    Image = MIROVIA.Image - 1;
                // The incoming index wraps at both ends the same way MIROVIA_Nav wraps Image.
                if (Image < 0)
                    Image = image_covers.Length - 1;
                if (Image > image_covers.Length - 1)
                    Image = 0;
                spriteBatch.Draw(image_covers[Image], new Vector2(1280 / 2 + (Image * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, Height), null, Color.White, 0f,
                    new Vector2(image_covers[Image].Width / 2, image_covers[Image].Height / 2),
                    MathHelper.Lerp(0.30f, (0.25f - 0.0001f * Math.Abs(1280 / 2 + (Image * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 1280 / 2)), (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max), SpriteEffects.None, 0f);
            }
            // Thumbnails run left to right from x 64 in slots of MIROVIA.Width. Each is scaled by
            // MIROVIA.Scale and vertically centred on Y.
            for (int i = 0; i < image_covers.Length; i++)
                spriteBatch.Draw(image_covers[i], new Vector2(64 + i * MIROVIA.Width, Y), null, Color.White, 0f, new Vector2(0, image_covers[i].Height / 2), MIROVIA.Scale, SpriteEffects.None, 0f);
            // The arrow sits under the centre of the selected thumbnail, measured with the first
            // cover's size for every slot.
            spriteBatch.Draw(image_mirovia_arrow, new Vector2(64 + (image_covers[0].Width / 2 * MIROVIA.Scale) + MIROVIA.Image * MIROVIA.Width, Y + (image_covers[0].Height / 2 * MIROVIA.Scale)), null, Color.LightGreen, 0f, new Vector2(image_mirovia_arrow.Width / 2, 0), 1f, SpriteEffects.None, 0f);
            spriteBatch.Draw(image_mirovia_controls, new Vector2(1280 / 2, 720 - 72 - image_mirovia_controls.Height), null, Color.White, 0f, new Vector2(image_mirovia_controls.Width / 2, 0), 1f, SpriteEffects.None, 0f);
            spriteBatch.Draw(image_control_back, new Vector2(128, 720 - 72 - (image_control_back.Height / 2)), null, Color.White, 0f, new Vector2(0, image_control_back.Height / 2), 1f, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Font, "BACK", new Vector2(128 + image_control_back.Width + 5, 720 - 72 - (image_control_back.Height / 2) + 2 + Font_Offset),
                    Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0f);
            // The zoomed cover moves from the carousel row to the screen centre and scales from
            // 0.30 to 1.00 as Zoom_Timer rises to Zoom_Timer_Max. Drawn last, it lies over
            // everything else.
            if (MIROVIA.Zoom_Timer > 0)
                spriteBatch.Draw(image_covers[MIROVIA.Image], Vector2.Lerp(new Vector2(1280 / 2, Height), new Vector2(1280 / 2, 720 / 2), MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max), null, Color.White, 0f, new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2),
                    MathHelper.Lerp(0.300f, 1.00f, MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max), SpriteEffects.None, 0f);
        }
        /// <summary>
        /// Runs one frame of play on Primary_Pad. When the clip has stopped and the game is
        /// undecided, it takes the answer for the current node, or starts or runs the minigame on a
        /// WRONG node. After a win or loss it waits for Start or Back. Every unpaused frame it then
        /// animates the TV, bars and clock, scrolls the ticker and counts the clock down. Back
        /// opens a quit dialog, which Error_Show resolves later.
        /// </summary>
        private void Play_Nav()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);
            // A disconnected pad raises a message box. Update skips navigation until the box is
            // dismissed, so the box is not re-requested every frame.
            if (!Control.IsConnected)
                Error_Call((PlayerIndex)Primary_Pad, "CONTROLLER " + (Primary_Pad + 1) + " DISCONNECTED", "Your Xbox 360 Controller has become disconnected!", new List<string>() { "Ok" }, MessageBoxIcon.Alert);
            if (!Win && !Lose)
            {
                if (Control.Buttons.Start == ButtonState.Released)
                    Start_Pressed = false;
                // Start toggles pause only while the game is undecided. The clip and music are
                // paused or resumed together.
                if (Control.Buttons.Start == ButtonState.Pressed && Start_Pressed == false)
                {
                    if (!Pause)
                    {
                        if (player.State != MediaState.Paused)
                            player.Pause();
                        if (Music.IsPlaying)
                            Music.Pause();
                        Pause = true;
                    }
                    else
                    {
                        if (player.State == MediaState.Paused)
                            player.Resume();
                        if (Music.IsPaused)
                            Music.Resume();
                        Pause = false;
                    }
                    MySoundBank.PlayCue("type");
                    Start_Pressed = true;
                }
            }
            if (!Pause)
            {
                // Answers are accepted only once the current clip has stopped, so each clip plays
                // to its end.
                if (player.State == MediaState.Stopped)
                {
                    if (!Win && !Lose)
                    {
                        if (Eve[Video_Number].Option_A != "WRONG")
                        {
                            // In trial mode, node 26 ends the story. Instead of answers, B offers
                            // the full-game unlock with the same profile checks as the title menu.
                            if (Guide.IsTrialMode && Video_Number == 26)
                            {
                                if (Control.Buttons.B == ButtonState.Released)
                                    B_Pressed = false;
                                if (Control.Buttons.B == ButtonState.Pressed && B_Pressed == false)
                                {
                                    if (Control.Buttons.B == ButtonState.Pressed && !Guide.IsVisible && Guide.IsTrialMode)
                                    {
                                        if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent)
                                        {
                                            MySoundBank.PlayCue("type");
                                            Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
                                        }
                                        else
                                        {
                                            Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + (Primary_Pad + 1), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", new List<string>() { "Ok" }, MessageBoxIcon.Alert);
                                        }
                                    }
                                    B_Pressed = true;
                                }
                            }
                            else
                            {
                                if (Control.Buttons.A == ButtonState.Released)
                                    A_Pressed = false;
                                if (Control.Buttons.B == ButtonState.Released)
                                    B_Pressed = false;
                                if (Control.Buttons.X == ButtonState.Released)
                                    X_Pressed = false;
                                if (Control.Buttons.A == ButtonState.Pressed)
                                {
                                    if (A_Pressed == false)
                                    {
                                        // Single-answer nodes always follow Response_A. Otherwise
                                        // Flipped decides, because the answer drawn beside A is
                                        // Option_B when Flipped is true.
                                        if (Eve[Video_Number].Option_B == "")
                                            Video_Number = Eve[Video_Number].Response_A;
                                        else
                                            if (Flipped == false)
                                            Video_Number = Eve[Video_Number].Response_A;
                                        else
                                            Video_Number = Eve[Video_Number].Response_B;
                                        // The ticker is reset and its speed recomputed for the new
                                        // node's line and clip length before the clip starts.
                                        Ticker_X = 1280 / 2;
                                        Ticker_Speed = (Font.MeasureString(Eve[Video_Number].Talk).X) / (float)((Videos[Video_Number].Duration.TotalMilliseconds) * 0.06);
                                        player.Play(Videos[Video_Number]);
                                        // Reaching the FINISH node makes the game a win as soon as
                                        // its clip starts.
                                        if (Eve[Video_Number].Option_A == "FINISH")
                                            Win = true;
                                        // Flipped is re-rolled for each new question but kept when
                                        // entering a WRONG node. Returning to the same question
                                        // after the minigame therefore shows it in the same
                                        // layout.
                                        if (Eve[Video_Number].Option_A != "WRONG")
                                        {
                                            if (MyMath.GetRandomInteger(0, 1) == 0)
                                                Flipped = false;
                                            else
                                                Flipped = true;
                                        }
                                        // Resetting Turn_On and Play_Delay makes the TV squash
                                        // shut and reopen around the new clip. Made_Selection
                                        // hides the answers until the clip ends.
                                        TV.Turn_On = TV.Turn_On_Max;
                                        TV.Play_Delay = TV.Play_Delay_Max;
                                        Made_Selection = true;
                                        MySoundBank.PlayCue("type");
                                        A_Pressed = true;
                                    }
                                }
                                else
                                    if (Control.Buttons.B == ButtonState.Pressed)
                                {
                                    // B does nothing on single-answer nodes.
                                    if (B_Pressed == false && Eve[Video_Number].Option_B != "")
                                    {
                                        if (Flipped == false)
                                            Video_Number = Eve[Video_Number].Response_B;
                                        else
                                            Video_Number = Eve[Video_Number].Response_A;
                                        Ticker_X = 1280 / 2;
                                        Ticker_Speed = (Font.MeasureString(Eve[Video_Number].Talk).X) / (float)((Videos[Video_Number].Duration.TotalMilliseconds) * 0.06);
                                        player.Play(Videos[Video_Number]);
                                        if (Eve[Video_Number].Option_A == "FINISH")
                                            Win = true;
                                        if (Eve[Video_Number].Option_A != "WRONG")
                                        {
                                            if (MyMath.GetRandomInteger(0, 1) == 0)
                                                Flipped = false;
                                            else
                                                Flipped = true;
                                        }
                                        TV.Turn_On = TV.Turn_On_Max;
                                        TV.Play_Delay = TV.Play_Delay_Max;
                                        Made_Selection = true;
                                        MySoundBank.PlayCue("type");
                                        B_Pressed = true;
                                    }
                                }
                                else
                                    if (Control.Buttons.X == ButtonState.Pressed)
                                {
                                    // X replays the current clip without changing the node or
                                    // Flipped.
                                    if (X_Pressed == false)
                                    {
                                        Ticker_X = 1280 / 2;
                                        Ticker_Speed = (Font.MeasureString(Eve[Video_Number].Talk).X) / (float)((Videos[Video_Number].Duration.TotalMilliseconds) * 0.06);
                                        player.Play(Videos[Video_Number]);
                                        TV.Turn_On = TV.Turn_On_Max;
                                        TV.Play_Delay = TV.Play_Delay_Max;
                                        Made_Selection = true;
                                        MySoundBank.PlayCue("type");
                                        X_Pressed = true;
                                    }
                                }
                            }
                        }
                        else
                            if (Minigame.Active)
                        {
                            // While the minigame runs, presses are scored before the keys move
                            // each frame.
                            Minigame_Nav();
                            Minigame_Move();
                        }
                        else
                        {
                            // BEGIN MINIGAAAAAAAAAAAAME!
                            if (Control.Buttons.A == ButtonState.Released)
                                A_Pressed = false;
                            // On a WRONG node, A starts the minigame once the clip has finished.
                            if (Control.Buttons.A == ButtonState.Pressed && A_Pressed == false)
                            {
                                Minigame_Init();
                                MySoundBank.PlayCue("type");
                                A_Pressed = true;
                            }
                        }
                    }
                    else
                    {
                        // WIN OR LOSE!
                        if (Control.Buttons.Start == ButtonState.Released)
                            Start_Pressed = false;
                        if (Control.Buttons.Back == ButtonState.Released)
                            Back_Pressed = false;
                        // After a win, the first press starts the ending sequence and silences the
                        // music. A later press returns to the title only once Ending_Counter
                        // passes 1710, when the ending screen has gone dark. After a loss, one
                        // press returns to the title.
                        if ((Control.Buttons.Start == ButtonState.Pressed && Start_Pressed == false) || (Control.Buttons.Back == ButtonState.Pressed && Back_Pressed == false))
                        {
                            if (Win)
                            {
                                if (!Ending)
                                {
                                    Ending = true;
                                    // The stopped music cue is replaced so that Init_Title can
                                    // play music again later.
                                    Music.Stop(AudioStopOptions.Immediate);
                                    Music = MySoundBank.GetCue("track0");
                                }
                                else
                                {
                                    if (Ending_Counter > 1710)
                                    {
                                        FadeTo(state.Title);
                                        MySoundBank.PlayCue("type");
                                    }
                                }
                            }
                            else
                            {
                                FadeTo(state.Title);
                                MySoundBank.PlayCue("type");
                            }
                            Start_Pressed = true;
                            Back_Pressed = true;
                        }
                    }
                }
                // The TV animation waits for Play_Delay to run down after each new clip.
                if (TV.Play_Delay == 0)
                {
                    // Within the last 1000 ms of a clip, Turn_On climbs to its maximum and
                    // squashes the picture shut. Otherwise it falls back to 0 and opens the
                    // picture. The tv cue plays on the first step in each direction.
                    if (player.PlayPosition.TotalMilliseconds >= (Videos[Video_Number].Duration.TotalMilliseconds) - 1000)
                    {
                        if (TV.Turn_On < TV.Turn_On_Max)
                        {
                            TV.Turn_On++;
                            if (TV.Turn_On == 1)
                                MySoundBank.PlayCue("tv");
                        }
                    }
                    else
                        if (TV.Turn_On > 0)
                    {
                        TV.Turn_On--;
                        if (TV.Turn_On == TV.Turn_On_Max - 1)
                            MySoundBank.PlayCue("tv");
                    }
                    // While a clip plays, the text bar is pulled to the top of the screen and the
                    // question bar pushed below the bottom edge. The TV picks a new random spot
                    // within x 225-1055 and y 300-600 every 120-600 frames.
                    if (player.State == MediaState.Playing)
                    {
                        TV.Text_Target_Y = 72 + (image_mirovia_bar.Height / 2);
                        TV.Question_Target_Y = 720 + (image_question_bar.Height / 2);
                        TV.Move_Delay--;
                        if (TV.Move_Delay <= 0)
                        {
                            TV.Move_Delay_Max = MyMath.GetRandomInteger(120, 600);
                            TV.Move_Delay = TV.Move_Delay_Max;
                            TV.Target_Position.X = MyMath.GetRandomInteger(225, 1055);
                            TV.Target_Position.Y = MyMath.GetRandomInteger(300, 600);
                        }
                        // Flicker advances after a loss until Flicker_Max, and at that point the
                        // clip is stopped. It also advances during the second half of node 49's
                        // clip. Because && binds tighter than ||, the Flicker_Max limit applies
                        // only to the loss case.
                        if (Lose == true && TV.Flicker < TV.Flicker_Max || Video_Number == 49 && player.PlayPosition.TotalMilliseconds > Videos[Video_Number].Duration.TotalMilliseconds / 2)
                        {
                            TV.Flicker++;
                            if (Lose && TV.Flicker == TV.Flicker_Max)
                                player.Stop();
                        }
                    }
                    else
                        if (player.State != MediaState.Paused)
                    {
                        // When node 39's clip finishes, the clock gains 10 * 60 * 60 = 36000
                        // updates, ten more in its first field, once. More_Time starts the colour
                        // highlight.
                        if (Video_Number == 39 && Added_Time == false)
                        {
                            Added_Time = true;
                            Master_Time = Master_Time + 10 * 60 * 60;
                            TV.More_Time = TV.More_Time_Max;
                            MySoundBank.PlayCue("time");
                        }
                        // The end of node 7's clip starts the countdown and slides the clock down
                        // onto the screen.
                        if (Video_Number == 7 && Start_Time == false)
                        {
                            Start_Time = true;
                            TV.Time_Target_Position.Y = 720 / 2;
                        }
                        // When a clip stops, the answers come back: Made_Selection clears, the
                        // text bar hides above the screen unless the minigame needs it, and the
                        // question bar rises into view.
                        Made_Selection = false;
                        if (!Minigame.Active)
                            TV.Text_Target_Y = -(image_text_bar.Height / 2);
                        TV.Question_Target_Y = 720 - (image_question_bar.Height / 2);
                    }
                    TV.Time_Delay--;
                    // Once the clock runs, it drifts to a random height of 150-420 every 120-600
                    // frames until the game is decided.
                    if (Start_Time && Lose == false && Win == false && TV.Time_Delay <= 0)
                    {
                        TV.Time_Delay_Max = MyMath.GetRandomInteger(120, 600);
                        TV.Time_Delay = TV.Time_Delay_Max;
                        TV.Time_Target_Position.Y = MyMath.GetRandomInteger(150, 420);
                    }
                    // In trial mode at node 26, the text bar is brought to the screen centre to
                    // carry the unlock prompt.
                    if (Guide.IsTrialMode && Video_Number == 26 && player.State == MediaState.Stopped)
                        TV.Text_Target_Y = 720 / 2;
                    // Each eased value moves a tenth of its remaining distance per frame. For
                    // example, going from -40 toward 100 the bar moves to -26, then -13.4. Only
                    // the text bar snaps when within 1 px, because Minigame_Move waits for Text_Y
                    // to equal 360 exactly.
                    TV.Text_Y = TV.Text_Y + (TV.Text_Target_Y - TV.Text_Y) / 10f;
                    if (Math.Abs(TV.Text_Target_Y - TV.Text_Y) < 1)
                        TV.Text_Y = TV.Text_Target_Y;
                    TV.Question_Y = TV.Question_Y + (TV.Question_Target_Y - TV.Question_Y) / 10f;
                    TV.Position = TV.Position + (TV.Target_Position - TV.Position) / 10f;
                    if (TV.More_Time > 0)
                        TV.More_Time--;
                    // The clock keeps to the side away from the TV: a TV on the right half puts it
                    // at x 250, and one on the left at x 1030. During the minigame it is held at y
                    // 200.
                    if (TV.Position.X >= 1280 / 2)
                        TV.Time_Target_Position.X = 250;
                    else
                        TV.Time_Target_Position.X = 1030;
                    if (Minigame.Active)
                        TV.Time_Target_Position.Y = 200;
                    TV.Time_Position = TV.Time_Position + (TV.Time_Target_Position - TV.Time_Position) / 10f;
                }
                else
                    TV.Play_Delay--;
                // OTHER MOVING STUFF!
                Ticker_Move();
                // The clock drains one update per frame, or 30 per frame while the minigame runs,
                // so hacking costs time at thirty times the normal rate. Reaching 0 is a loss and
                // ends any running minigame.
                if (Lose == false && Win == false && Start_Time == true && Master_Time > 0)
                {
                    if (Minigame.Active)
                        Master_Time = Master_Time - 30;
                    else
                        Master_Time--;
                    if (Master_Time <= 0)
                    {
                        Lose = true;
                        Minigame.Active = false;
                    }
                }
                if (Ending == true)
                {
                    // Ending_Counter is capped so it cannot overflow while the ending screen is
                    // left up. Cursor cycles through 0-59.
                    if (Ending_Counter < 1000000)
                        Ending_Counter++;
                    Cursor++;
                    if (Cursor == 60) Cursor = 0;
                }
                // The replay icon spins one degree per frame during play.
                ROT++;
                if (ROT == 360) ROT = 0;
            }
            else
            {
                // PAUSE!
                Pause_Counter++;
                // Pause_Counter cycles every 60 frames. Play_Draw shows the pause label for the
                // first 30, giving a one-second blink.
                if (Pause_Counter >= 60)
                    Pause_Counter = 0;
            }
            if (!Win && !Lose)
            {
                if (Control.Buttons.Back == ButtonState.Released)
                    Back_Pressed = false;
                // Back while undecided asks whether to quit. The dialog text QUIT GAME? is how
                // Error_Show recognises this dialog.
                if (Control.Buttons.Back == ButtonState.Pressed && Back_Pressed == false)
                {
                    Error_Call((PlayerIndex)Primary_Pad, "WARNING", "QUIT GAME?", new List<string>() { "Keep Playing", "Return To Title Screen" }, MessageBoxIcon.Warning);
                    MySoundBank.PlayCue("type");
                    Back_Pressed = true;
                }
            }
        }
        /// <summary>
        /// Draws either the winning ending sequence or the play screen. The play screen has the
        /// backdrop, the TV with its clip, the clock, the question or unlock bar, the scrolling
        /// line or minigame, and the replay hint. The pause label goes on top of either.
        /// </summary>
        private void Play_Draw()
        {
            int Y;
            if (Win && Ending)
            {
                // The ending prints one terminal line every 240 frames. Between 1680 and 1710 the
                // screen appears only on random frames, and after 1710 nothing is drawn, leaving
                // black until Play_Nav accepts a press.
                if (Ending_Counter < 1680 || (Ending_Counter > 1680 && MyMath.GetRandomInteger(0, 4) == 0 && Ending_Counter < 1710))
                {
                    spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.Gray);
                    spriteBatch.DrawString(Font_System, ">VIRUS DETECTED", new Vector2(128, 72), Color.White);
                    if (Ending_Counter > 240)
                        spriteBatch.DrawString(Font_System, ">CLEANING...", new Vector2(128, 72 + Font.MeasureString("0").Y), Color.White);
                    if (Ending_Counter > 480)
                        spriteBatch.DrawString(Font_System, ">CLEANING FAILED", new Vector2(128, 72 + Font.MeasureString("0").Y * 2), Color.White);
                    if (Ending_Counter > 720)
                        spriteBatch.DrawString(Font_System, ">QUARANTINE FAILED", new Vector2(128, 72 + Font.MeasureString("0").Y * 3), Color.White);
                    if (Ending_Counter > 960)
                        spriteBatch.DrawString(Font_System, ">DATA ACCESS ERROR", new Vector2(128, 72 + Font.MeasureString("0").Y * 4), Color.White);
                    if (Ending_Counter > 1200)
                        spriteBatch.DrawString(Font_System, ">SYSTEM FAILURE", new Vector2(128, 72 + Font.MeasureString("0").Y * 5), Color.White);
                    if (Ending_Counter > 1440)
                        spriteBatch.DrawString(Font_System, ">HELLO COMMANDER", new Vector2(128, 72 + Font.MeasureString("0").Y * 6), Color.White);
                    // The blinking cursor follows the most recently printed line. It is measured
                    // in Font_System so it sits right after that text.
                    if (Ending_Counter <= 240)
                    {
                        if (Cursor < 15)
                            spriteBatch.DrawString(Font_System, "|", new Vector2(128 + Font_System.MeasureString(">VIRUS DETECTED").X, 72), Color.White);
                    }
                    else if (Ending_Counter > 240 && Ending_Counter <= 480)
                    {
                        if (Cursor < 15)
                            spriteBatch.DrawString(Font_System, "|", new Vector2(128 + Font_System.MeasureString(">CLEANING...").X, 72 + Font.MeasureString("0").Y), Color.White);
                    }
                    else if (Ending_Counter > 480 && Ending_Counter <= 720)
                    {
                        if (Cursor < 15)
                            spriteBatch.DrawString(Font_System, "|", new Vector2(128 + Font_System.MeasureString(">CLEANING FAILED").X, 72 + Font.MeasureString("0").Y * 2), Color.White);
                    }
                    else if (Ending_Counter > 720 && Ending_Counter <= 960)
                    {
                        if (Cursor < 15)
                            spriteBatch.DrawString(Font_System, "|", new Vector2(128 + Font_System.MeasureString(">QUARANTINE FAILED").X, 72 + Font.MeasureString("0").Y * 3), Color.White);
                    }
                    else if (Ending_Counter > 960 && Ending_Counter <= 1200)
                    {
                        if (Cursor < 15)
                            spriteBatch.DrawString(Font_System, "|", new Vector2(128 + Font_System.MeasureString(">DATA ACCESS ERROR").X, 72 + Font.MeasureString("0").Y * 4), Color.White);
                    }
                    else if (Ending_Counter > 1200 && Ending_Counter <= 1440)
                    {
                        if (Cursor < 15)
                            spriteBatch.DrawString(Font_System, "|", new Vector2(128 + Font_System.MeasureString(">SYSTEM FAILURE").X, 72 + Font.MeasureString("0").Y * 5), Color.White);
                    }
                    else if (Ending_Counter > 1440)
                    {
                        if (Cursor < 15)
                            spriteBatch.DrawString(Font_System, "|", new Vector2(128 + Font_System.MeasureString(">HELLO COMMANDER").X, 72 + Font.MeasureString("0").Y * 6), Color.White);
                    }
                }
            }
            else
            {
                // The backdrop is tinted red while a WRONG node is current.
                if (Eve[Video_Number].Option_A == "WRONG")
                    spriteBatch.Draw(image_play, Vector2.Zero, Color.Red);
                else
                    spriteBatch.Draw(image_play, Vector2.Zero, Color.White);
                spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color(0, 0, 0, 64));
                // The mount hangs above the outer frame, overlapping it by 25 px, and follows
                // TV.Position.
                spriteBatch.Draw(image_mount, TV.Position - new Vector2(0, image_frame_outside.Height / 2 + (image_mount.Height - 25)), null, Color.White, 0f, new Vector2(image_mount.Width / 2, 0), 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(image_frame_inside, TV.Position, null, Color.White, MathHelper.ToRadians(-1.5f), new Vector2(image_frame_inside.Width / 2, image_frame_inside.Height / 2), 1f, SpriteEffects.None, 0f);
                // The texture is refreshed only while the clip is not stopped, so after a clip
                // ends its last frame stays on the TV.
                if (player.State != MediaState.Stopped)
                    videoTexture = player.GetTexture();
                if (videoTexture != null)
                {
                    if (TV.Flicker < TV.Flicker_Max)
                    {
                        // While flickering, the picture is drawn only on frames where the random
                        // draw returns 0. On the other frames a playing clip is paused, and the
                        // next drawn frame resumes it unless the game is paused, so the clip
                        // stutters along with the picture. Once Flicker reaches Flicker_Max
                        // nothing is drawn.
                        if (TV.Flicker > 0 && MyMath.GetRandomInteger(0, 5) == 0 || TV.Flicker == 0)
                        {
                            if (player.State == MediaState.Paused && Pause == false)
                                player.Resume();
                            // At Turn_On 0 the full picture is drawn, tilted 1.5 degrees.
                            // Otherwise it is drawn untilted in a rectangle centred on the TV,
                            // whose height of 2 * Y shrinks toward 0 as Turn_On nears Turn_On_Max.
                            if (TV.Turn_On == 0)
                                spriteBatch.Draw(videoTexture, TV.Position, null, Color.White, MathHelper.ToRadians(-1.5f), new Vector2(videoTexture.Width / 2, videoTexture.Height / 2), 1f, SpriteEffects.None, 0f);
                            else
                            {
                                Y = (int)MathHelper.Lerp(videoTexture.Height / 2, 0, TV.Turn_On / TV.Turn_On_Max);
                                spriteBatch.Draw(videoTexture, new Rectangle((int)(TV.Position.X - videoTexture.Width / 2), (int)(TV.Position.Y - Y), videoTexture.Width, Y * 2), Color.White);
                            }
                        }
                        else
                            if (player.State == MediaState.Playing)
                            player.Pause();
                    }
                }
                spriteBatch.Draw(image_frame_outside, TV.Position, null, Color.White, 0f, new Vector2(image_frame_outside.Width / 2, image_frame_outside.Height / 2), 1f, SpriteEffects.None, 0f);
                // The clock is layered as mount, back plate, digits, and then the clock face over
                // them.
                if (Start_Time)
                {
                    spriteBatch.Draw(image_mount, TV.Time_Position + new Vector2(100, -150), null, Color.White, MathHelper.ToRadians(20), new Vector2(image_mount.Width / 2, image_mount.Height), 0.5f, SpriteEffects.FlipHorizontally, 0f);
                    spriteBatch.Draw(image_clockback, TV.Time_Position, null, Color.White, 0f, new Vector2(image_clockback.Width / 2, image_clockback.Height / 2), 1f, SpriteEffects.None, 0f);
                    Draw_Time();
                    spriteBatch.Draw(image_clock, TV.Time_Position, null, Color.White, 0f, new Vector2(image_clock.Width / 2, image_clock.Height / 2), 1f, SpriteEffects.None, 0f);
                }
                // At the trial stop, the unlock prompt on the text bar replaces the whole question
                // bar.
                if (Guide.IsTrialMode && Video_Number == 26 && player.State == MediaState.Stopped)
                {
                    spriteBatch.Draw(image_text_bar, new Vector2(1280 / 2, TV.Text_Y), null, Color.White, 0f, new Vector2(image_text_bar.Width / 2, image_text_bar.Height / 2), 1f, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(Font, "PRESS [B] TO UNLOCK THE FULL GAME", new Vector2(1280 / 2, TV.Text_Y + Font_Offset),
                        Color.LightGreen, 0f, new Vector2(Font.MeasureString("PRESS [B] TO UNLOCK THE FULL GAME").X / 2, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                }
                else
                {
                    spriteBatch.Draw(image_question_bar, new Vector2(1280 / 2, TV.Question_Y), null, Color.White, 0f, new Vector2(image_question_bar.Width / 2, image_question_bar.Height / 2), 1f, SpriteEffects.None, 0f);
                    // Answers and messages are shown only while no selected clip is playing.
                    if (!Made_Selection)
                    {
                        if (Lose)
                        {
                            // On a loss, Ending_Number picks which closing line is shown.
                            if (Ending_Number == 0) spriteBatch.DrawString(Font, "The apocalypse isn’t the end, just the end of mankind.", new Vector2(135, TV.Question_Y + Font_Offset - 25),
                                Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            else if (Ending_Number == 1) spriteBatch.DrawString(Font, "Peace on earth is earth without people.", new Vector2(135, TV.Question_Y + Font_Offset - 25),
                                Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            else if (Ending_Number == 2) spriteBatch.DrawString(Font, "Whoever thought the world was going to end on 2012 was wrong.", new Vector2(135, TV.Question_Y + Font_Offset - 25),
                                Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            else if (Ending_Number == 3) spriteBatch.DrawString(Font, "I guess Y2K came after all.", new Vector2(135, TV.Question_Y + Font_Offset - 25),
                                Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            else spriteBatch.DrawString(Font, "We made computers to replace humans. Oops.", new Vector2(135, TV.Question_Y + Font_Offset - 25),
                                Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            // The Back icon is drawn mirrored at the right, with its label placed
                            // to its left.
                            spriteBatch.Draw(image_control_back, new Vector2(1280 - 128 - image_control_back.Width - 5, TV.Question_Y + 45 + Font_Offset - 25), null, Color.White, 0f, new Vector2(0, image_control_back.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0f);
                            spriteBatch.DrawString(Font, "You Lose", new Vector2(1280 - 128 - image_control_back.Width - Font.MeasureString("You Lose").X - 10, TV.Question_Y + 45 + 2 + Font_Offset - 25),
                                Color.LightGreen, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                        }
                        else if (Eve[Video_Number].Option_A == "FINISH")
                        {
                            spriteBatch.DrawString(Font, "Congratulations Commander!", new Vector2(135, TV.Question_Y - 35 + Font_Offset - 25),
                                        Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            spriteBatch.DrawString(Font, "Without power, she had nowhere to run.", new Vector2(135, TV.Question_Y + Font_Offset - 25),
                                Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            spriteBatch.DrawString(Font, "Make sure you shut that thing off before you leave.", new Vector2(135, TV.Question_Y + 35 + Font_Offset - 25),
                                Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            spriteBatch.Draw(image_control_back, new Vector2(1280 - 128 - image_control_back.Width - 5, TV.Question_Y + 45 + Font_Offset - 25), null, Color.White, 0f, new Vector2(0, image_control_back.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0f);
                            spriteBatch.DrawString(Font, "OK", new Vector2(1280 - 128 - image_control_back.Width - Font.MeasureString("OK").X - 10, TV.Question_Y + 45 + 2 + Font_Offset - 25),
                                Color.LightGreen, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                        }
                        else if (Eve[Video_Number].Option_A == "WRONG")
                        {
                            // On a WRONG node the bar first explains the hack and offers A to
                            // start it. Once the minigame runs, it shows the rules instead.
                            if (Minigame.Active == false)
                            {
                                spriteBatch.DrawString(Font, "Commander, you can think of something better than that.", new Vector2(135, TV.Question_Y - 35 + Font_Offset - 25),
                                        Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                                spriteBatch.DrawString(Font, "We can HACK her program and give you another chance.", new Vector2(135, TV.Question_Y + Font_Offset - 25),
                                    Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                                spriteBatch.DrawString(Font, "The faster you HACK, then less time you lose.", new Vector2(135, TV.Question_Y + 35 + Font_Offset - 25),
                                    Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                                spriteBatch.Draw(image_control_a, new Vector2(1280 - 128 - image_control_b.Width - 5, TV.Question_Y + 45 + Font_Offset - 25), null, Color.White, 0f, new Vector2(0, image_control_b.Height / 2), 1f, SpriteEffects.None, 0f);
                                spriteBatch.DrawString(Font, "Continue", new Vector2(1280 - 128 - image_control_b.Width - Font.MeasureString("Continue").X - 10, TV.Question_Y + 45 + 2 + Font_Offset - 25),
                                    Color.LightGreen, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            }
                            else
                            {
                                spriteBatch.DrawString(Font, "Press the correct KEY as it crosses the center circle.", new Vector2(135, TV.Question_Y - 35 + Font_Offset - 25),
                                        Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                                spriteBatch.DrawString(Font, "Only correct KEY presses will advance your progress.", new Vector2(135, TV.Question_Y + Font_Offset - 25),
                                    Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                                spriteBatch.DrawString(Font, "You will be succesful when you reach 100%.", new Vector2(135, TV.Question_Y + 35 + Font_Offset - 25),
                                    Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            }
                        }
                        else
                        {
                            // A single-answer node shows one line with the A icon.
                            if (Eve[Video_Number].Option_B == "")
                            {
                                spriteBatch.Draw(image_control_a, new Vector2(135 + image_control_a.Width / 2, TV.Question_Y - 25), null, Color.White, 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                                spriteBatch.DrawString(Font, Eve[Video_Number].Option_A, new Vector2(135 + image_control_a.Width + 5, TV.Question_Y + Font_Offset - 25),
                                    Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            }
                            else if (Video_Number == 45)
                            {
                                spriteBatch.Draw(image_control_a, new Vector2(135 + image_control_a.Width / 2, TV.Question_Y - 15 - 25), null, Color.White, 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                                spriteBatch.DrawString(Font, Eve[Video_Number].Option_A, new Vector2(135 + image_control_a.Width + 5, TV.Question_Y - 15 + Font_Offset - 25),
                                    Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                                spriteBatch.DrawString(Font, Eve[Video_Number].Option_B, new Vector2(135 + image_control_b.Width + 5, TV.Question_Y + 15 + Font_Offset - 25),
                                    Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                            }
                            else
                            {
                                // With two answers, the A icon is on the upper line and the B icon
                                // on the lower. Flipped swaps which text goes on which line,
                                // matching the swapped responses in Play_Nav.
                                spriteBatch.Draw(image_control_a, new Vector2(135 + image_control_a.Width / 2, TV.Question_Y - 30 - 25), null, Color.White, 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                                spriteBatch.Draw(image_control_b, new Vector2(135 + image_control_b.Width / 2, TV.Question_Y + 30 - 25), null, Color.White, 0f, new Vector2(image_control_b.Width / 2, image_control_b.Height / 2), 1f, SpriteEffects.None, 0f);
                                if (Flipped)
                                {
                                    spriteBatch.DrawString(Font, Eve[Video_Number].Option_B, new Vector2(135 + image_control_b.Width + 5, TV.Question_Y - 30 + Font_Offset - 25),
                                                Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                                    spriteBatch.DrawString(Font, Eve[Video_Number].Option_A, new Vector2(135 + image_control_a.Width + 5, TV.Question_Y + 30 + Font_Offset - 25),
                                        Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                                }
                                else
                                {
                                    spriteBatch.DrawString(Font, Eve[Video_Number].Option_A, new Vector2(135 + image_control_a.Width + 5, TV.Question_Y - 30 + Font_Offset - 25),
                                        Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                                    spriteBatch.DrawString(Font, Eve[Video_Number].Option_B, new Vector2(135 + image_control_b.Width + 5, TV.Question_Y + 30 + Font_Offset - 25),
                                        Color.White, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                                }
                            }
                        }
                    }
                    // The text bar carries either the minigame or Eve's line scrolling from
                    // Ticker_X. On a loss the line is hidden.
                    spriteBatch.Draw(image_text_bar, new Vector2((1280 / 2), TV.Text_Y), null, Color.White, 0f, new Vector2(image_text_bar.Width / 2, image_text_bar.Height / 2), 1f, SpriteEffects.None, 0f);
                    if (Minigame.Active)
                        Minigame_Draw();
                    else
                        if (!Lose)
                        spriteBatch.DrawString(Font, Eve[Video_Number].Talk, new Vector2(Ticker_X, TV.Text_Y + Font_Offset),
                            Color.LightGreen, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                }
                // The replay (X) hint appears only while waiting for a normal answer. It is hidden
                // at the trial stop, on WRONG nodes and during a fade back to the title, and is
                // placed in the top corner away from the clock.
                if (!Win && !Lose && player.State == MediaState.Stopped && (!Guide.IsTrialMode || Video_Number != 26) && Eve[Video_Number].Option_A != "WRONG" && TargetState != state.Title)
                {
                    if (TV.Time_Position.X < 360)
                    {
                        spriteBatch.Draw(image_x, new Vector2(1280 - 128 - (image_replay.Width / 2), 72 + image_replay.Height / 2), null, Color.White, 0f, new Vector2(image_x.Width / 2, image_x.Height / 2), 1f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(image_replay, new Vector2(1280 - 128 - (image_replay.Width / 2), 72 + image_replay.Height / 2), null, Color.White, MathHelper.ToRadians(ROT), new Vector2(image_replay.Width / 2, image_replay.Height / 2), 1f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        spriteBatch.Draw(image_x, new Vector2(128 + (image_replay.Width / 2), 72 + image_replay.Height / 2), null, Color.White, 0f, new Vector2(image_x.Width / 2, image_x.Height / 2), 1f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(image_replay, new Vector2(128 + (image_replay.Width / 2), 72 + image_replay.Height / 2), null, Color.White, MathHelper.ToRadians(ROT), new Vector2(image_replay.Width / 2, image_replay.Height / 2), 1f, SpriteEffects.None, 0f);
                    }
                }
            }
            // The pause bar is drawn over either screen. Its label blinks with Pause_Counter.
            if (Pause)
            {
                spriteBatch.Draw(image_text_bar, new Vector2((1280 / 2), 720 / 2), null, Color.White, 0f, new Vector2(image_text_bar.Width / 2, image_text_bar.Height / 2), 1f, SpriteEffects.None, 0f);
                if (Pause_Counter < 30)
                    spriteBatch.DrawString(Font, "[ PAUSE ]", new Vector2(1280 / 2, (720 / 2) + Font_Offset),
                        Color.White, 0f, new Vector2(Font.MeasureString("[ PAUSE ]").X / 2, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
            }
        }
        /// <summary>
        /// Starts a hack: resets progress, raises the target by 10 and seeds the key list with one
        /// random key just past the right edge. Setting the text bar's target to the screen centre
        /// also acts as the start signal, because Minigame_Move does nothing until Text_Y arrives
        /// there.
        /// </summary>
        private void Minigame_Init()
        {
            Minigame.Active = true;
            Minigame.Hack = 0;
            Minigame.Hack_Max += 10;
            Minigame.Button = new List<button>();
            Minigame.Button.Add(new button());
            // The key value is cast from a random integer, so the key enum's values must match the
            // integers this call can return.
            Minigame.Button[Minigame.Button.Count - 1].Key = (key)MyMath.GetRandomInteger(0, 3);
            Minigame.Button[Minigame.Button.Count - 1].X = 1280 + image_control_a.Width / 2;
            Minigame.Release_Counter = Minigame.Release_Counter_Max;
            TV.Text_Target_Y = 720 / 2;
            MySoundBank.PlayCue("hacking");
        }
        /// <summary>
        /// Turns fresh presses of A, B, X or Y into Minigame_Button calls, at most one per frame in
        /// that priority order. A held button counts once.
        /// </summary>
        private void Minigame_Nav()
        {
            if (Control.Buttons.A == ButtonState.Released)
                A_Pressed = false;
            if (Control.Buttons.B == ButtonState.Released)
                B_Pressed = false;
            if (Control.Buttons.X == ButtonState.Released)
                X_Pressed = false;
            if (Control.Buttons.Y == ButtonState.Released)
                Y_Pressed = false;
            if (Control.Buttons.A == ButtonState.Pressed)
            {
                if (A_Pressed == false)
                {
                    Minigame_Button(key.A);
                    A_Pressed = true;
                }
            }
            else
                if (Control.Buttons.B == ButtonState.Pressed)
            {
                if (B_Pressed == false)
                {
                    Minigame_Button(key.B);
                    B_Pressed = true;
                }
            }
            else
                    if (Control.Buttons.X == ButtonState.Pressed)
            {
                if (X_Pressed == false)
                {
                    Minigame_Button(key.X);
                    X_Pressed = true;
                }
            }
            else
                        if (Control.Buttons.Y == ButtonState.Pressed)
            {
                if (Y_Pressed == false)
                {
                    Minigame_Button(key.Y);
                    Y_Pressed = true;
                }
            }
        }
        /// <summary>
        /// Runs only after the text bar has settled at y 360. Every Release_Counter_Max frames a
        /// new random key enters at the right edge. All keys move 5 px left per frame; a 64 px
        /// icon, for example, takes (1280 + 64) / 5, about 269 frames, to cross the screen.
        /// </summary>
        private void Minigame_Move()
        {
            if (TV.Text_Y == 720 / 2)
            {
                Minigame.Release_Counter--;
                if (Minigame.Release_Counter == 0)
                {
                    Minigame.Release_Counter = Minigame.Release_Counter_Max;
                    Minigame.Button.Add(new button());
                    Minigame.Button[Minigame.Button.Count - 1].Key = (key)MyMath.GetRandomInteger(0, 3);
                    Minigame.Button[Minigame.Button.Count - 1].X = 1280 + image_control_a.Width / 2;
                }
                for (int i = 0; i < Minigame.Button.Count; i++)
                {
                    Minigame.Button[i].X -= 5;
                    // A key is removed once fully past the left edge. The i-- makes sure the
                    // element shifted into the freed slot is not skipped.
                    if (Minigame.Button[i].X < -image_control_a.Width / 2)
                    {
                        Minigame.Button.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
        /// <summary>
        /// Keys are drawn opaque until they pass the circle's left edge, and after that their alpha
        /// falls in proportion to X. The circle and the progress text are tied to Text_Y: as the
        /// bar eases down to 360, the circle goes from 4x to 1x scale and from transparent to
        /// opaque, and the text slides in from off-screen left to x 128.
        /// </summary>
        private void Minigame_Draw()
        {
            for (int i = 0; i < Minigame.Button.Count; i++)
            {
                // The threshold is the X at which a key's left edge lines up with the circle's
                // left edge.
                if (Minigame.Button[i].X > 1280 / 2 - image_circle.Width / 2 + image_control_a.Width / 2)
                {
                    if (Minigame.Button[i].Key == key.A)
                        spriteBatch.Draw(image_control_a, new Vector2(Minigame.Button[i].X, TV.Text_Y), null, Color.White, 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                    if (Minigame.Button[i].Key == key.B)
                        spriteBatch.Draw(image_control_b, new Vector2(Minigame.Button[i].X, TV.Text_Y), null, Color.White, 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                    if (Minigame.Button[i].Key == key.X)
                        spriteBatch.Draw(image_control_x, new Vector2(Minigame.Button[i].X, TV.Text_Y), null, Color.White, 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                    if (Minigame.Button[i].Key == key.Y)
                        spriteBatch.Draw(image_control_y, new Vector2(Minigame.Button[i].X, TV.Text_Y), null, Color.White, 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                }
                else
                {
                    // The alpha is 255 * X / threshold. For example, with a threshold of 600, a
                    // key at x 300 gets alpha 127.
                    if (Minigame.Button[i].Key == key.A)
                        spriteBatch.Draw(image_control_a, new Vector2(Minigame.Button[i].X, TV.Text_Y), null, new Color(255, 255, 255, (int)(byte)MathHelper.Lerp(0, 255, Minigame.Button[i].X / (1280 / 2 - image_circle.Width / 2 + image_control_a.Width / 2))), 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                    if (Minigame.Button[i].Key == key.B)
                        spriteBatch.Draw(image_control_b, new Vector2(Minigame.Button[i].X, TV.Text_Y), null, new Color(255, 255, 255, (int)(byte)MathHelper.Lerp(0, 255, Minigame.Button[i].X / (1280 / 2 - image_circle.Width / 2 + image_control_a.Width / 2))), 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                    if (Minigame.Button[i].Key == key.X)
                        spriteBatch.Draw(image_control_x, new Vector2(Minigame.Button[i].X, TV.Text_Y), null, new Color(255, 255, 255, (int)(byte)MathHelper.Lerp(0, 255, Minigame.Button[i].X / (1280 / 2 - image_circle.Width / 2 + image_control_a.Width / 2))), 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                    if (Minigame.Button[i].Key == key.Y)
                        spriteBatch.Draw(image_control_y, new Vector2(Minigame.Button[i].X, TV.Text_Y), null, new Color(255, 255, 255, (int)(byte)MathHelper.Lerp(0, 255, Minigame.Button[i].X / (1280 / 2 - image_circle.Width / 2 + image_control_a.Width / 2))), 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                }
            }
            spriteBatch.Draw(image_circle, new Vector2(1280 / 2, TV.Text_Y), null, new Color(255, 255, 255, (int)(byte)MathHelper.Lerp(0, 255, (TV.Text_Y / (720 / 2)))), 0f, new Vector2(image_circle.Width / 2, image_circle.Height / 2),
                MathHelper.Lerp(4f, 1f, (TV.Text_Y / (720f / 2f))), SpriteEffects.None, 0f);
            // Progress is shown as a whole percent; 12 hits of 40 shows 30%.
            spriteBatch.DrawString(Font, "HACKING " + ((int)((Minigame.Hack / Minigame.Hack_Max) * 100)) + "%",
                new Vector2(MathHelper.Lerp(0 - Font.MeasureString("HACKING " + (int)((Minigame.Hack / Minigame.Hack_Max) * 100) + "%").X, 128, (TV.Text_Y / (720f / 2f))), TV.Text_Y + Font_Offset),
                Color.LightGreen, 0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// Scores a press of the given key. Every key of that type whose centre lies within the
        /// circle's radius plus half a key width of the screen centre counts as a hit, so one press
        /// takes all overlapping keys of that type. Wrong keys and misses cost nothing here. When
        /// Hack reaches Hack_Max, the minigame ends and the WRONG node's Response_A clip starts,
        /// returning to the question it interrupted.
        /// </summary>
        private void Minigame_Button(key key)
        {
            for (int i = 0; i < Minigame.Button.Count; i++)
            {
                // Both y values are 360, so the distance is purely horizontal.
                if (Minigame.Button[i].Key == key && Vector2.Distance(new Vector2((1280 / 2), (720 / 2)), new Vector2(Minigame.Button[i].X, (720 / 2))) < (image_circle.Width / 2) + (image_control_a.Width / 2))
                {
                    Minigame.Button.RemoveAt(i);
                    i--;
                    Minigame.Hack++;
                    MySoundBank.PlayCue("type");
                    if (Minigame.Hack == Minigame.Hack_Max)
                    {
                        Minigame.Active = false;
                        Video_Number = Eve[Video_Number].Response_A;
                        Ticker_X = 1280 / 2;
                        Ticker_Speed = (Font.MeasureString(Eve[Video_Number].Talk).X) / (float)((Videos[Video_Number].Duration.TotalMilliseconds) * 0.06);
                        player.Play(Videos[Video_Number]);
                        // The loop stops because the key list no longer matters once the node has
                        // changed.
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Scrolls Eve's line left by Ticker_Speed each frame until its right end reaches the
        /// screen centre, which is when Ticker_X reaches 640 minus the text width.
        /// </summary>
        private void Ticker_Move()
        {
            if (Ticker_X > 1280 / 2 - Font.MeasureString(Eve[Video_Number].Talk).X)
                Ticker_X -= Ticker_Speed;
        }
        /// <summary>
        /// Lists the menu rows below the two header lines. In trial mode an unlock row is inserted
        /// at row 4, which pushes the music and Back rows down one.
        /// </summary>
        private void Draw_Main_Menu()
        {
            spriteBatch.DrawString(Font_System, ">[A] PLAY", new Vector2(128, 72 + Font.MeasureString("0").Y * 2), Color.White);
            spriteBatch.DrawString(Font_System, ">[Y] TALLPINE STUDIOS", new Vector2(128, 72 + Font.MeasureString("0").Y * 3), Color.White);
            if (Guide.IsTrialMode)
            {
                spriteBatch.DrawString(Font_System, ">[B] UNLOCK FULL GAME", new Vector2(128, 72 + Font.MeasureString("0").Y * 4), Color.White);
                if (Music_Is_On)
                    spriteBatch.DrawString(Font_System, ">[LB] MUSIC [ON]", new Vector2(128, 72 + Font.MeasureString("0").Y * 5), Color.White);
                else
                    spriteBatch.DrawString(Font_System, ">[LB] MUSIC [OFF]", new Vector2(128, 72 + Font.MeasureString("0").Y * 5), Color.White);
                if (Press_Start)
                    spriteBatch.DrawString(Font_System, ">[BACK] EXIT", new Vector2(128, 72 + Font.MeasureString("0").Y * 6), Color.White);
                else
                    spriteBatch.DrawString(Font_System, ">[BACK] NEW PROFILE", new Vector2(128, 72 + Font.MeasureString("0").Y * 6), Color.White);
            }
            else
            {
                if (Music_Is_On)
                    spriteBatch.DrawString(Font_System, ">[LB] MUSIC [ON]", new Vector2(128, 72 + Font.MeasureString("0").Y * 4), Color.White);
                else
                    spriteBatch.DrawString(Font_System, ">[LB] MUSIC [OFF]", new Vector2(128, 72 + Font.MeasureString("0").Y * 4), Color.White);
                if (Press_Start)
                    spriteBatch.DrawString(Font_System, ">[BACK] EXIT", new Vector2(128, 72 + Font.MeasureString("0").Y * 5), Color.White);
                else
                    spriteBatch.DrawString(Font_System, ">[BACK] NEW PROFILE", new Vector2(128, 72 + Font.MeasureString("0").Y * 5), Color.White);
            }
        }
        /// <summary>
        /// Formats Master_Time as two zero-padded fields separated by a space, with the colon drawn
        /// separately 15 px higher between them. The first field counts whole blocks of 3600
        /// updates, and the second is the leftover fraction times 60. For example, 5430 gives 1 and
        /// (1.5083 - 1) * 60 = 30, shown as 01 30.
        /// </summary>
        private void Draw_Time()
        {
            int Hours = (int)(Master_Time / 60 / 60);
            int Seconds = (int)(((Master_Time / 60 / 60) - Hours) * 60);
            string Time = "";
            if (Hours < 10)
                Time += "0";
            Time = Time + Hours + " ";
            if (Seconds < 10)
                Time += "0";
            Time = Time + Seconds;
            // The digits are red while hacking, fade from white to light green during a time
            // bonus, and are light green otherwise.
            if (Minigame.Active)
            {
                spriteBatch.DrawString(Font_Large, Time, TV.Time_Position + new Vector2(-8, 28), Color.Red, MathHelper.ToRadians(4.5f), new Vector2(Font_Large.MeasureString(Time).X / 2, Font_Large.MeasureString(Time).Y / 2), 1f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Font_Large, ":", new Vector2(TV.Time_Position.X, TV.Time_Position.Y - 15) + new Vector2(-8, 28), Color.Red, MathHelper.ToRadians(4.5f), new Vector2(Font_Large.MeasureString(":").X / 2, Font_Large.MeasureString(Time).Y / 2), 1f, SpriteEffects.None, 0f);
            }
            else
            {
                if (TV.More_Time > 0)
                {
                    spriteBatch.DrawString(Font_Large, Time, TV.Time_Position + new Vector2(-8, 28), Color.Lerp(Color.LightGreen, Color.White, TV.More_Time / TV.More_Time_Max), MathHelper.ToRadians(4.5f), new Vector2(Font_Large.MeasureString(Time).X / 2, Font_Large.MeasureString(Time).Y / 2), 1f, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(Font_Large, ":", new Vector2(TV.Time_Position.X, TV.Time_Position.Y - 15) + new Vector2(-8, 28), Color.Lerp(Color.LightGreen, Color.White, TV.More_Time / TV.More_Time_Max), MathHelper.ToRadians(4.5f), new Vector2(Font_Large.MeasureString(":").X / 2, Font_Large.MeasureString(Time).Y / 2), 1f, SpriteEffects.None, 0f);
                }
                else
                {
                    spriteBatch.DrawString(Font_Large, Time, TV.Time_Position + new Vector2(-8, 28), Color.LightGreen, MathHelper.ToRadians(4.5f), new Vector2(Font_Large.MeasureString(Time).X / 2, Font_Large.MeasureString(Time).Y / 2), 1f, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(Font_Large, ":", new Vector2(TV.Time_Position.X, TV.Time_Position.Y - 15) + new Vector2(-8, 28), Color.LightGreen, MathHelper.ToRadians(4.5f), new Vector2(Font_Large.MeasureString(":").X / 2, Font_Large.MeasureString(Time).Y / 2), 1f, SpriteEffects.None, 0f);
                }
            }
        }
        /// <summary>
        /// Only records the destination and starts the fade to black; the switch happens in
        /// FadeScreen.
        /// </summary>
        private void FadeTo(state next_state)
        {
            TargetState = next_state;
            FadeTarget = 255;
        }
        /// <summary>
        /// Moves Fade 15 per frame toward FadeTarget. On reaching 255, 17 frames after starting
        /// from 0, it switches State, runs that state's init and sets FadeTarget back to 0, so the
        /// same call begins the 17-frame fade-in. Splash has no init step.
        /// </summary>
        private void FadeScreen()
        {
            // FADE UP!
            if (Fade < FadeTarget)
            {
                Fade = Fade + 15;
                if (Fade >= FadeTarget)
                {
                    Fade = FadeTarget;
                    State = TargetState;
                    // Each init runs after State is assigned, so it may overwrite State, as
                    // Init_Title and Init_Level do.
                    if (State == state.Title) Init_Title();
                    if (State == state.MIROVIA) MIROVIA_Init();
                    if (State == state.Play) Init_Level();
                    FadeTarget = 0;
                }
            }
            // FADE DOWN!
            if (Fade > FadeTarget)
            {
                Fade = Fade - 15;
                if (Fade < FadeTarget)
                    Fade = FadeTarget;
            }
        }
        /// <summary>
        /// Queues a message box. Requested marks it as not yet shown, and Show keeps Update out of
        /// navigation until Error_Show finishes it.
        /// </summary>
        private void Error_Call(PlayerIndex player, string title, string text, List<string> buttons, MessageBoxIcon icon)
        {
            Error.Player = player;
            Error.Show = true;
            Error.Requested = true;
            Error.Title = title;
            Error.Text = text;
            Error.Buttons = buttons;
            Error.Icon = icon;
        }
        /// <summary>
        /// Shows the queued box once no Guide UI is visible, then polls the async result on later
        /// frames. If showing throws, the request is dropped. The quit dialog is recognised by its
        /// text: choosing its second button (index 1) stops the clip and fades to the title, and
        /// any other box is simply closed.
        /// </summary>
        private void Error_Show()
        {
            if (Error.Show)
            {
                // BeginShowMessageBox is attempted only while the Guide is hidden, and is retried
                // every frame until then.
                if (!Guide.IsVisible == true && Error.Requested == true)
                    try
                    {
                        Error.Result = Guide.BeginShowMessageBox(
                        Error.Player,
                        Error.Title,
                        Error.Text,
                        Error.Buttons,
                        0,
                        Error.Icon,
                        null, null);
                        Error.Requested = false;
                    }
                    catch
                    {
                        Error.Show = false;
                    }
                // The result is read only after the box has actually been shown and the player has
                // closed it.
                if (Error.Requested == false && Error.Result.IsCompleted)
                {
                    if (Error.Text == "QUIT GAME?")
                    {
                        if (Guide.EndShowMessageBox(Error.Result) == 1)
                        {
                            player.Stop();
                            FadeTo(state.Title);
                        }
                    }
                    else
                        Guide.EndShowMessageBox(Error.Result);
                    Error.Show = false;
                }
            }
        }
    }
}
