// Stand-in for Xbox LIVE (Microsoft.Xna.Framework.GamerServices), which MonoGame does not have and these
// machines can't reach. The game is unpaid, so it stays in trial mode; nobody is ever signed in; the
// Marketplace can't be opened. The Guide's message boxes are real dialogs, shown through SDL2 on a worker
// thread so that the game loop goes on, as it did under the Xbox Guide.
// Microsoft.Xna.Framework.Storage is declared empty: Game1 names it and uses nothing from it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.Storage
{
}

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public bool IsSignedInToLive { get; }
        public GamerPrivileges Privileges { get; }
    }

    public class SignedInGamerCollection
    {
        // No profile is ever signed in here.
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public static class Guide
    {
        // The game is not bought here; only a test's own call may set this.
        public static bool IsTrialMode { get; set; } = true;

        static int Open_Boxes;

        public static bool IsVisible
        {
            get { return Volatile.Read(ref Open_Boxes) > 0; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            // The Marketplace can't be had here: the game stays in trial mode.
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            List<string> Labels = new List<string>(buttons);
            Interlocked.Increment(ref Open_Boxes);
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    return Show_Message_Box(title, text, Labels, focusButton, icon);
                }
                finally
                {
                    Interlocked.Decrement(ref Open_Boxes);
                }
            }, TaskCreationOptions.LongRunning);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((Task<int?>)result).Result;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct SDL_MessageBoxButtonData
        {
            public uint Flags;
            public int Button_Id;
            public IntPtr Text;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct SDL_MessageBoxData
        {
            public uint Flags;
            public IntPtr Window;
            public IntPtr Title;
            public IntPtr Message;
            public int Button_Count;
            public IntPtr Buttons;
            public IntPtr Color_Scheme;
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_ShowMessageBox(ref SDL_MessageBoxData data, out int button_id);

        const uint SDL_MESSAGEBOX_RETURNKEY_DEFAULT = 0x01;
        const uint SDL_MESSAGEBOX_BUTTONS_LEFT_TO_RIGHT = 0x80;
        static readonly uint[] Icon_Flags = { 0x00, 0x10, 0x20, 0x40 };

        // Blocks until a button is chosen; null when the box is closed without one.
        static int? Show_Message_Box(string title, string text, List<string> labels, int focusButton, MessageBoxIcon icon)
        {
            List<IntPtr> Strings = new List<IntPtr>();
            SDL_MessageBoxButtonData[] Buttons = new SDL_MessageBoxButtonData[labels.Count];
            for (int i = 0; i < labels.Count; i++)
            {
                Strings.Add(Marshal.StringToCoTaskMemUTF8(labels[i]));
                Buttons[i].Flags = i == focusButton ? SDL_MESSAGEBOX_RETURNKEY_DEFAULT : 0;
                Buttons[i].Button_Id = i;
                Buttons[i].Text = Strings[i];
            }
            GCHandle Pinned = GCHandle.Alloc(Buttons, GCHandleType.Pinned);
            try
            {
                SDL_MessageBoxData Data = new SDL_MessageBoxData();
                Data.Flags = Icon_Flags[(int)icon] | SDL_MESSAGEBOX_BUTTONS_LEFT_TO_RIGHT;
                Strings.Add(Data.Title = Marshal.StringToCoTaskMemUTF8(title));
                Strings.Add(Data.Message = Marshal.StringToCoTaskMemUTF8(text));
                Data.Button_Count = Buttons.Length;
                Data.Buttons = Pinned.AddrOfPinnedObject();
                int Chosen;
                if (SDL_ShowMessageBox(ref Data, out Chosen) != 0 || Chosen < 0)
                    return null;
                return Chosen;
            }
            finally
            {
                Pinned.Free();
                foreach (IntPtr s in Strings)
                    Marshal.FreeCoTaskMem(s);
            }
        }
    }
}
