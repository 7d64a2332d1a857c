/*
 * Tracks a step count against a total and turns it into a percentage.
 */
using System;

using TeldeVik.Utilities;

namespace TeldeVik.Objects
{
    public class ProgressCounter
    {
        public ProgressCounter()
        {
        }

        public int Total{get; set; }

        public int Counter { get; set; }

        public int Output
        {
            get
            {
                // Both terms are offset by one, so a zero total cannot divide by zero. For
                // example, Total 9 and Counter 4 give 100*5/10 = 50, and Counter equal to Total
                // gives 100.
                return ConvertUtils.ToInt((100 * System.Convert.ToDouble(this.Counter + 1) / (this.Total + 1)));
            }
        }

        /// <summary>
        /// Only the upper bound is clamped: this method never lets Counter pass Total.
        /// </summary>
        public void Increment(int i = 1)
        {
            this.Counter += i;
            if (this.Counter > this.Total)
            {
                this.Counter = this.Total;
            }
        }

        public void Clear()
        {
            this.Total = 0;
            this.Counter = 0;
        }
    }
}
