/*
 * Holds image panning and zooming settings as public, mutable fields, with no methods of its own.
 */
namespace Crisis_Nuclear_Holocaust {
    class ImagePanner {
        public bool A_Pressed, B_Pressed;

        public bool Is_Zoomed;

        public int Duration_Max = 50;
        public int Image;
        public int Move_Duration;
        public int Move_Amount;
        public int Move_Speed;

        public float Scale;
        public int Speed_LS = 10, Speed_Dpad = 5;

        public float Width;
        /// <summary>
        /// Zoom_Timer starts at zero, and its ceiling defaults to 20.
        /// </summary>
        public float Zoom_Timer, Zoom_Timer_Max = 20;
    }
}
