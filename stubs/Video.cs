// Stand-in for XNA's Video and VideoPlayer: MonoGame DesktopGL throws for both, and no package decodes XNA
// video on Linux. A Video is its length and frame size, read from a placeholder .xnb in Content/video/ by
// VideoReader; the VideoPlayer runs on the wall clock and gives a blank frame of the video's size.
// Declared in the game's namespace, so that Game1's Video and VideoPlayer bind to these.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Crisis_Nuclear_Holocaust
{
    public class Video
    {
        public TimeSpan Duration { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        internal Texture2D Frame;
    }

    // Reads a placeholder video: its length in milliseconds, then its width and height.
    public class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            Video Video = new Video();
            Video.Duration = TimeSpan.FromMilliseconds(input.ReadInt32());
            Video.Width = input.ReadInt32();
            Video.Height = input.ReadInt32();
            IGraphicsDeviceService Graphics = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            Video.Frame = new Texture2D(Graphics.GraphicsDevice, Video.Width, Video.Height);
            Color[] Pixels = new Color[Video.Width * Video.Height];
            Array.Fill(Pixels, Color.DimGray);
            Video.Frame.SetData(Pixels);
            return Video;
        }
    }

    public class VideoPlayer
    {
        Video Current;
        readonly Stopwatch Clock = new Stopwatch();

        public TimeSpan PlayPosition
        {
            get
            {
                if (Current == null)
                    return TimeSpan.Zero;
                return Clock.Elapsed < Current.Duration ? Clock.Elapsed : Current.Duration;
            }
        }

        public MediaState State
        {
            get
            {
                if (Current == null || Clock.Elapsed >= Current.Duration)
                    return MediaState.Stopped;
                return Clock.IsRunning ? MediaState.Playing : MediaState.Paused;
            }
        }

        public void Play(Video video)
        {
            Current = video;
            Clock.Restart();
        }

        public void Pause()
        {
            Clock.Stop();
        }

        public void Resume()
        {
            if (State == MediaState.Paused)
                Clock.Start();
        }

        public void Stop()
        {
            Current = null;
            Clock.Reset();
        }

        public Texture2D GetTexture()
        {
            return Current.Frame;
        }
    }
}
