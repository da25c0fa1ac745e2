// Stand-in for the Xbox 360 controller on machines that have none. When MonoGame reports a controller for a
// player, its state comes back unchanged. Otherwise player one's pad is read from the keyboard (Enter = Start,
// Escape = Back, A, B, X, Y, Q = LB, the arrow keys = the D-pad; the sticks stay centred), and players two to
// four stay disconnected. Pressed holds player one's buttons down as well, for a test to press them.
// Declared in the game's namespace, so that Game1's GamePad.GetState binds to this.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Crisis_Nuclear_Holocaust
{
    public static class GamePad
    {
        public static Buttons Pressed;

        static readonly Keys[] Pad_Keys = { Keys.Enter, Keys.Escape, Keys.A, Keys.B, Keys.X, Keys.Y, Keys.Q, Keys.Up, Keys.Down, Keys.Left, Keys.Right };
        static readonly Buttons[] Pad_Buttons = { Buttons.Start, Buttons.Back, Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.LeftShoulder, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        public static GamePadState GetState(PlayerIndex player)
        {
            GamePadState Controller = Microsoft.Xna.Framework.Input.GamePad.GetState(player);
            if (Controller.IsConnected || player != PlayerIndex.One)
                return Controller;
            KeyboardState Keyboard_State = Keyboard.GetState();
            Buttons Held = Pressed;
            for (int i = 0; i < Pad_Keys.Length; i++)
                if (Keyboard_State.IsKeyDown(Pad_Keys[i]))
                    Held |= Pad_Buttons[i];
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Held);
        }
    }
}
