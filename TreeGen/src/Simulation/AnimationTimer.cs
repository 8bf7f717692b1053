/*
 * Runs an animation clock on a System.Timers.Timer firing every 20 ms: each tick adds the interval
 * to Time, capped at Duration, and raises TimerTick, and the tick after Time reaches Duration
 * calls Stop, which rewinds Time to 0. Play toggles between playing and pausing, and Pause keeps
 * Time, so playback resumes where it paused.
 */
using System;
using System.Timers;

namespace TreeGen.Simulation {
    /// <summary>
    /// Abstracts a timer that's meant to control an animation. 
    /// TimerTick and Status will do the right thing no matter what the underlying clock does.
    /// </summary>
    internal class AnimationTimer {
        private Timer timer;

        public float Time {
            get; private set;
        }
        public float Duration { get; set; }

        public enum AnimationStatus { Stop, Play, Pause };
        public AnimationStatus Status { get; private set; }

        public AnimationTimer() {
            timer = new Timer();
            timer.AutoReset = true;
            timer.Interval = 20;
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }

        private void timer_Elapsed(object sender, System.EventArgs e) {
            if(Time >= Duration) {
                Stop();
            }
            else {
                // Time counts one interval per tick rather than measured time: with Duration 100
                // and Interval 20 it goes 20, 40, 60, 80, 100, and the sixth tick stops.
                Time = Math.Min(Duration, Time + (float)timer.Interval);
            }

            if(TimerTick != null) TimerTick(this, null);
        }

        public void Play() {
            if(Status == AnimationStatus.Play) {
                Pause();
            }
            else {
                Status = AnimationStatus.Play;
                timer.Enabled = true;
            }
        }

        public void Pause() {
            timer.Enabled = false;
            Status = AnimationStatus.Pause;
        }

        public void Stop() {
            timer.Enabled = false;
            Time = 0;
            Status = AnimationStatus.Stop;
            if(TimerTick != null) TimerTick(this, null);
        }

        public float Interval {
            get { return (float)timer.Interval; }
            set { timer.Interval = value; }
        }

        public event ElapsedEventHandler TimerTick;
    }
}
