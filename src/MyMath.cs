/*
 * Static helpers for angles, directions and randomness; angles are radians where zero points up
 * (negative Y) and grow toward positive X, so GetAngle and GetVector undo each other. One shared
 * Random feeds every random method.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Crisis_Nuclear_Holocaust
{
    static class MyMath
    {
        public static float GetAngle(Vector2 Vector)
        {
            return (float)Math.Atan2(Vector.X, -Vector.Y);
        }
        public static Vector2 GetVector(float Angle)
        {
            return new Vector2((float)Math.Sin(Angle), -(float)Math.Cos(Angle));
        }
        public static Vector2 PointTo(Vector2 Source, Vector2 Target)
        {
            Target -= Source;
            Target.Normalize();
            return Target;
        }
        private static Random randomize = new Random();
        public static int GetRandomInteger(int Min, int Max)
        {
            // Next excludes its upper bound, so adding one makes Max inclusive: (1, 6) returns 1
            // to 6.
            return randomize.Next(Min, Max + 1);
        }
        public static double GetRandomDouble()
        {
            return randomize.NextDouble();
        }
        public static float Lerp(float a, float b)
        {
            return MathHelper.Lerp(a, b, (float)randomize.NextDouble());
        }
        public static float WrapAngle360(float angle)
        {
            // Corrects by one turn only, so inputs in [-360, 720) land in [0, 360): 370 gives 10,
            // -30 gives 330.
            if (angle < 0) angle += 360;
            if (angle >= 360) angle -= 360;
            return angle;
        }
        public static float Turn(float currentAngle, float desiredAngle, float turnSpeed)
        {
            // Takes the shorter way round: current 3.0, desired -3.0 gives -6.0, wrapped to about
            // 0.28, then clamped to turnSpeed.
            float Angle = MathHelper.WrapAngle(desiredAngle - currentAngle);
            Angle = MathHelper.Clamp(Angle, -turnSpeed, turnSpeed);
            return MathHelper.WrapAngle(currentAngle + Angle);
        }
        public static Color Color_Pastel()
        {
            return new Color((byte)randomize.Next(128, 256), (byte)randomize.Next(128, 256), (byte)randomize.Next(128, 256));
        }
        public static Color Color_All()
        {
            return new Color((byte)randomize.Next(0, 256), (byte)randomize.Next(0, 256), (byte)randomize.Next(0, 256));
        }
    }
}
