/*
 * Plain state holders with no behaviour: a minigame's progress and button list, and a TV screen's
 * timers, text offsets and positions, with most counters paired with a _Max limit.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace Crisis_Nuclear_Holocaust
{
    class minigame
    {
        public bool Active;
        public int Release_Counter;
        public int Release_Counter_Max = 20;
        public float Hack;
        public float Hack_Max = 30;
        /// <summary>
        /// Not created here, so it stays null until assigned.
        /// </summary>
        public List<button> Button;
    }
    class TvScreen
    {
        public int Play_Delay;
        public int Play_Delay_Max = 30;
        public int Move_Delay;
        /// <summary>
        /// Has no initializer and starts at zero, as does Time_Delay_Max.
        /// </summary>
        public int Move_Delay_Max;
        public int Time_Delay;
        public int Time_Delay_Max;
        public int Flicker;
        public int Flicker_Max = 60;
        public float Turn_On;
        public float Turn_On_Max = 10;
        public float Text_Y;
        public float Text_Target_Y;
        public float Question_Y;
        public float Question_Target_Y;
        public Vector2 Position;
        public Vector2 Target_Position;
        public Vector2 Time_Position;
        public Vector2 Time_Target_Position;
        public float More_Time;
        public float More_Time_Max = 60;
    }
}
