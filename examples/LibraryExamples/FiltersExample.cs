using System;
using Peltetec.FTIR.DigitalFilters;

namespace LibraryExamples
{
    /// <summary>
    /// 007: the digital filters a scan speed and under-sampling ratio allow, and their default;
    /// LibraryExamples filters [speed udr], e.g. filters s25 u8.
    /// </summary>
    static class FiltersExample
    {
        public static void Run(string[] args)
        {
            DigitalFilters filters = new DigitalFilters();
            if (args.Length > 1)
            {
                filters.Speed = (DigitalFilters.Speeds)Enum.Parse(typeof(DigitalFilters.Speeds), args[0]);
                filters.UDR = (DigitalFilters.UDRs)Enum.Parse(typeof(DigitalFilters.UDRs), args[1]);
            }
            Console.WriteLine("All filters: " + filters.FilterStringList.Length);
            filters.SubListOn = true;
            Console.WriteLine("Speed " + filters.Speed + ", UDR " + filters.UDR + " allows:");
            foreach (string filter in filters.FilterStringList)
                Console.WriteLine("  " + filter);
            string chosen = filters.DefaultFilterString;
            Console.WriteLine("Default: " + chosen + " (filter number " + filters.GetFilterNumberFromFilterString(chosen) + ")");
        }
    }
}
