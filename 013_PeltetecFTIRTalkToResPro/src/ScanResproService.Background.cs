namespace Peltetec.FTIR.TalkToResPro
{
		public partial class ScanResproService
		{
				/// <summary>
				/// The background spectrum the method ratios against, as the host names it
				/// ("file.bsp(n)" or "CURRENT(id)"); Save hands it to the Ratio operation.
				/// </summary>
				public string BackgroundFileName { get; set; }
		}
}
