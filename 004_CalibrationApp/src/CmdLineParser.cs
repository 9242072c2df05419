using System;

namespace CalibrationApp
{
	/// <summary>
	/// Class to contain any command line arguments specific to the order of calibrations
	/// </summary>
	public class CmdLineParser
	{
		// ATR Mode (for ATR machines, newer/smaller Spectrum Two's, etc. 
		private const string ImMode1 = "--atr";
		private const string ImMode2 = "-atr";
		private const string ImMode3 = "/atr";
		/// <summary>
		/// The bare word is accepted with no prefix.
		/// </summary>
		private const string ImMode4 = "atr";
		// debug mode
		private const string DbMode1 = "-d";
		private const string DbMode2 = "/d";
		// manual mode
		private const string ManualMode1 = "-m";
		private const string ManualMode2 = "--manual";
		private const string ManualMode3 = "/manual";
		private const string ManualMode4 = "/m";

		/// <summary>
		/// All flags are reset first, so each call reflects only the given args. Matching is exact
		/// and case-sensitive after trimming, unknown arguments are ignored, and flags can be
		/// combined. A null array throws.
		/// </summary>
		public static void Parse(string[] args)
		{
			IsATRMode = false;
			IsDebug = false;
			IsManualMode = false; 
			// With no arguments, all flags stay false.
			if (args.Length > 0)
			{
				foreach (string s in args)
				{
					// ATR mode?
					if (s.Trim() == ImMode1 || s.Trim() == ImMode2 || s.Trim() == ImMode3 || s.Trim() == ImMode4)
					{
						IsATRMode = true;
					}
					if (s.Trim() == DbMode1 || s.Trim() == DbMode2)
					{
						IsDebug = true;
					}
					// manual mode?
					if (s.Trim() == ManualMode1 || s.Trim() == ManualMode2 || s.Trim() == ManualMode3 || s.Trim() == ManualMode4)
					{
						IsManualMode = true;
					}
				}
			}
		}

		public static bool IsATRMode
		{
			get;
			private set;
		}

		public static bool IsDebug
		{
			get;
			private set;
		}

		public static bool IsManualMode
		{
			get;
			private set;
		}
	}
}
