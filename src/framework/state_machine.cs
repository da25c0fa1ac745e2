/*
 * Defines six game states and an error class that carries the inputs of an XNA message box:
 * player, flags, title, text, buttons, icon and async result.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace Crisis_Nuclear_Holocaust {
    enum state { Load, Title, Play, SDG, Splash, MIROVIA }
    class error {
        public PlayerIndex Player;
        public bool Requested, Show;
        public IAsyncResult Result;
        public string Title, Text;
        public List<string> Buttons;
        public MessageBoxIcon Icon;
    }
}
