/*
 * Drives colour fades: Reset starts a stopwatch, and each Animate call sets every item's colour
 * part way from FromColor to ToColor by the share of Duration that has passed, until the full time
 * is reached. Pausing stops the stopwatch without clearing it, so the fade resumes where it left
 * off.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Media;
using ShapePrimitives;

namespace OpenGLViewModel
{
    /// <summary>
    /// Moves the colour of each item from its FromColor to its ToColor over Duration milliseconds after Reset().
    /// </summary>
    public class AnimationController
    {
        private List<IAnimatable> items = new List<IAnimatable>();
        private Stopwatch Clock = new Stopwatch();
        private bool animationPaused;
        private bool Running;

        /// <summary>
        /// Milliseconds; zero or less makes the first Animate call jump straight to ToColor.
        /// </summary>
        public int Duration = 500;

        public List<IAnimatable> Items
        {
            get { return items; }
        }

        public bool AnimationPaused
        {
            get { return animationPaused; }
            set
            {
                animationPaused = value;
                // Resuming restarts the clock only while an animation is running, and
                // Stopwatch.Start carries on from the time already counted.
                if (animationPaused)
                {
                    Clock.Stop();
                }
                else if (Running)
                {
                    Clock.Start();
                }
            }
        }

        public void Reset()
        {
            Clock.Reset();
            Running = true;
            if (!animationPaused)
            {
                Clock.Start();
            }
        }

        /// <summary>
        /// Sets the colours for the time passed since Reset(); false when there is nothing to animate.
        /// </summary>
        public bool Animate()
        {
            if (!Running || animationPaused)
            {
                return false;
            }
            // Duration 500 with 250 ms passed gives t = 0.5; the fraction is capped at 1.
            float t = Duration > 0 ? Math.Min(1f, Clock.ElapsedMilliseconds / (float)Duration) : 1f;
            foreach (IAnimatable item in items)
            {
                Color from = item.FromColor, to = item.ToColor;
                item.SetColor(Color.FromArgb(Mix(from.A, to.A, t), Mix(from.R, to.R, t), Mix(from.G, to.G, t), Mix(from.B, to.B, t)));
            }
            // The last call sets exactly ToColor and still returns true, so the caller draws it
            // once more.
            if (t >= 1f)
            {
                Running = false;
                Clock.Stop();
            }
            return true;
        }

        private static byte Mix(byte From, byte To, float t)
        {
            // Math.Round rounds halves to even: from 10 to 20 at t = 0.25 gives 12.5, stored as
            // 12.
            return (byte)Math.Round(From + (To - From) * t);
        }
    }
}
