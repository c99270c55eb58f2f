/*
 * Wraps one Stopwatch that the constructor creates stopped. ElapsedMilliseconds stays zero until
 * Start is called. Stop pauses without clearing, Reset stops and zeroes, and Restart zeroes and
 * starts again.
 */
using System.Diagnostics;

namespace JalviNo.CalteNo.Common
{
    public class WatchHelper
    {
        private Stopwatch watch;

        /// <summary>
        /// Subclasses reach the same Stopwatch through this property.
        /// </summary>
        protected Stopwatch Watch
        {
            get { return this.watch; }
        }

        public WatchHelper()
        {
            if (this.watch == null)
            {
                this.watch = new Stopwatch();
            }
        }

        public long ElapsedMilliseconds
        {
            get
            {
                return this.Watch.ElapsedMilliseconds;
            }
        }

        public void Reset()
        {
            this.Watch.Reset();
        }

        public void Restart()
        {
            this.Watch.Restart();
        }

        public void Start()
        {
            this.Watch.Start();
        }

        public void Stop()
        {
            this.Watch.Stop();
        }
    }
}
