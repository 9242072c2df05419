using Peltetec.FTIR.AccessoryRecognition;
using Peltetec.FTIR.ResproInterfaces;

namespace Peltetec.FTIR.TalkToResPro
{
	public static class FTIRConsts
	{
		/// <summary>
		/// Wavenumber Resolution as it is known within Respro, and used in udr.csv
		/// </summary>
		public const string Aperture_NotInstalled = "NI";
		/// <summary>
		/// Aperture codes are string indices, not sizes: larger codes select smaller apertures, and
		/// "NI" marks the absence of an aperture wheel.
		/// </summary>
		public const string Aperture_Open = "0";
		public const string Aperture_4 = "1";
		public const string Aperture_2 = "2";
		public const string Aperture_1 = "3";
		public const string Aperture_point5 = "4";
		public const string Aperture_point4 = "5";
		public const string Aperture_point25 = "6";
		public const string Aperture_point1 = "7";

		/// <summary>
		/// Resolution strings double as keys into the end-wavenumber table in
		/// UsableScanRangeCalculator, so their exact text must not change.
		/// </summary>
		public const string Resolution_point1 = "0.1";
		public const string Resolution_point25 = "0.25";
		public const string Resolution_point5 = "0.5";
		public const string Resolution_1 = "1";
		public const string Resolution_2 = "2";
		public const string Resolution_4 = "4";
		public const string Resolution_8 = "8";
		public const string Resolution_16 = "16";
		public const string Resolution_32 = "32";	// Stingray Only

		/// <summary>
		/// Type of Scan for Stingray Scanning
		/// </summary>
		public const string AsymmetricScan = "ASYM";
		/// <summary>
		/// Scan types are sent as these literal strings, so their spelling has to stay as shown.
		/// </summary>
		public const string SymmetricScan = "SYM";

		/// <summary>
		/// Identifiers are passed straight to ShowApplicationHelp; renumbering breaks the link to
		/// the matching help topic.
		/// </summary>
		public class HelpId
		{
			// Method Editor Help Identifiers (must match OB Methods Help File)
			public static uint BasicSummaryPage = 200000;
			public static uint CommonSettingsPage = 200001;
			public static uint NotesPage = 200002;
			public static uint BackgroundPage = 200003;
			public static uint SlowKineticsPage = 200004;
			public static uint AdvancedSummaryPage = 200005;
			public static uint CollectPage = 200006;
			public static uint SpectralProcessingPage = 200007;
			public static uint SpectrometerConfigurationPage = 200008;
			public static uint MicroscopeConfigurationPage = 200009;
		}

		/// <summary>
		/// Values are explicit because GetModel returns them and callers may compare on the number.
		/// </summary>
		public enum InstrumentType
		{
			/// <summary>
			/// Cary 600 Series
			/// </summary>
			obe1 = 1,
			/// <summary>
			/// 600/3100 Series
			/// </summary>
			obe2 = 2,
			/// <summary>
			/// Pro Series
			/// </summary>
			obe3 = 3,
			/// <summary>
			/// Sword Series
			/// </summary>
			obe4 = 4,
			/// <summary>
			/// Vaisylar Series
			/// </summary>
			obe5 = 5,
			/// <summary>
			/// Vortex Series
			/// </summary>
			obe6 = 6,
			
		}
	}
}
