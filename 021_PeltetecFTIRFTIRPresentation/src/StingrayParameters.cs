/*
 * Holds imaging scan settings as strings for an editor and copies them from and to the scan
 * service. GetParameters reads the service into the properties, and SetParameters writes them
 * back, creating or destroying the service's mosaic object first and saving last. Pixel
 * aggregation is shown as the square of the service's value.
 */
using System;
using Peltetec.FTIR.ResproInterfaces;

namespace Peltetec.FTIR.FTIRPresentation
{
  public class StingrayParameters
  {
    private IScanResproService _resProScanService;

    public StingrayParameters(IScanResproService resProScanService)
    {
      _resProScanService = resProScanService;
    }

    public bool IsMosaic
    {
      // Only the exact string "Yes" counts; any other text or casing reads as false.
      get { return _resProScanService.IsMosaic == "Yes"; }
    }

    public string TilesX { get; set; }
    public string TilesY { get; set; }
    public string PixelAggregationSize { get; set; }
    public bool SelectMosaicMode { get; set; }
    public string MosaicFilesX { get; set; }
    public string MosaicFilesY { get; set; }
    public string MosaicDatasetFullPath { get; set; }

    public void GetParameters()
    {
      TilesX = _resProScanService.MosaicTilesX;
      TilesY = _resProScanService.MosaicTilesY;
      int pixelAgg;
      int numberOfPixelsAggregated = 1;
      // A service value of "3" shows as "9"; an unparsable value leaves 1.
      if (Int32.TryParse(_resProScanService.PixelAggregationSize, out pixelAgg))
      {
        numberOfPixelsAggregated = pixelAgg * pixelAgg;
      }
      PixelAggregationSize = numberOfPixelsAggregated.ToString("");
      SelectMosaicMode = IsMosaic;
      if (IsMosaic)
      {
        _resProScanService.GetMosaicObject();
        MosaicFilesX = _resProScanService.MosaicFilesX;
        MosaicFilesY = _resProScanService.MosaicFilesY;
        MosaicDatasetFullPath = _resProScanService.MosaicDatasetFullPath;
      }
      else
      {
        MosaicFilesX = "1";
        MosaicFilesY = "1";
        MosaicDatasetFullPath = string.Empty;
      }
    }

    public void SetParameters()
    {
      SetMosaicMode(SelectMosaicMode);
      if (SelectMosaicMode)
      {
        // In mosaic mode the tiles are forced to "1" before they are written below.
        TilesX = "1";
        TilesY = "1";
        _resProScanService.MosaicFilesX = MosaicFilesX;
        _resProScanService.MosaicFilesY = MosaicFilesY;
        _resProScanService.MosaicDatasetFullPath = MosaicDatasetFullPath;
      }
      else
      {
        // Only the local file counts reset here; the service's mosaic values are left unwritten.
        MosaicFilesX = "1";
        MosaicFilesY = "1";
      }

      _resProScanService.MosaicTilesX = TilesX;
      _resProScanService.MosaicTilesY = TilesY;

      int numberOfPixelsAggregated = 1;
      int pixelAgg;
      if (Int32.TryParse(PixelAggregationSize, out pixelAgg))
      {
        // Reverses the read: "9" gives 3, "10" truncates to 3, and "0" is raised to 1; negative or
        // unparsable input saves 1.
        if (pixelAgg >= 0)
        {
          double square = System.Math.Sqrt(pixelAgg);
          pixelAgg = (int)square;
          if (pixelAgg < 1)
          {
            pixelAgg = 1;
          }
          numberOfPixelsAggregated = pixelAgg;
        }
      }
      _resProScanService.PixelAggregationSize = numberOfPixelsAggregated.ToString("");
      _resProScanService.SaveStingRayParameters();
    }

    private void SetMosaicMode(bool mosaicMode)
    {
      if (mosaicMode)
      {
        _resProScanService.CreateMosaicObject();
      }
      else
      {
        _resProScanService.DestroyMosaicObject();
      }
    }
  }
}
