/*
 * Holds a mutable start and end DateTime; the constructor and setters store values as given,
 * without checking that start precedes end.
 */
using System;

namespace Pelrimex.AppComm
{
    public class DateTimeRange
    {
        private DateTime start;
        private DateTime end;

        public DateTimeRange(DateTime start, DateTime end)
        {
            this.start = start;
            this.end = end;
        }

        public DateTime Start
        {
            get { return start; }
            set { start = value; }
        }

        public DateTime End
        {
            get { return end; }
            set { end = value; }
        }
    }
}
