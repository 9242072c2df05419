namespace OneWire
{
    /// <summary>
    /// Splits a minute count into whole weeks, days and hours for display. Minutes left over after
    /// the hours are dropped.
    /// </summary>
    internal struct sWeeksDaysHours
    {
        public uint Weeks;
        public uint Days;
        public uint Hours;
        private uint loclMinutes;
        private uint TotalMins;

        /// <summary>
        /// Converts the Total Minutes into Weeks, Days, and Hours for the purposes of Display
        /// </summary>
        public uint TotalMinutes
        {
            get { return TotalMins; }

            set
            {
                TotalMins = value;
                loclMinutes = TotalMins;

                // Example: 11,000 minutes gives 1 week (10,080), leaving 920, which is 0 days and
                // 15 hours, with 20 minutes dropped.
                Weeks = loclMinutes / (uint)(60 * 24 * 7);
                loclMinutes = (uint)(loclMinutes - (Weeks * 60 * 24 * 7));
                Days = (uint)(loclMinutes / (60 * 24));
                loclMinutes = (uint)(loclMinutes - (Days * 24 * 60));
                Hours = (uint)(loclMinutes / 60);
                // ignore the left over minutes that won't be displayed
            }
        }

    }

}
