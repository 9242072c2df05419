/*
 * Shows and edits imaging settings of an IStingrayObj: the Get button reads camera details, tile
 * counts, pixel aggregation and any mosaic object into the controls and the log box, and the Set
 * button writes the edited values back and then calls Save on the rapid-scan object. Config must
 * run before either button is clicked, since both handlers use the stored objects.
 */
using System;
using WinIRPro;

namespace PreCollectApp.View {
  public partial class PreCollectImagingParametersView : System.Windows.Forms.UserControl {
    private IStingrayObj _stingray;
    private IStingrayRapidScan _stingrayRapidScan;

    public PreCollectImagingParametersView() {
      InitializeComponent();
    }

    public void Config(IStingrayObj stingRay, IStingrayRapidScan stingrayRapidScan) {
      _stingray = stingRay;
      _stingrayRapidScan = stingrayRapidScan;
    }

    private void __DebugLog(string label, string value) {
      richTextBox1.AppendText(String.Format("{0} = {1}\n", label, value));
    }

    private void __DebugLog(String msg) {
      richTextBox1.AppendText(String.Format("{0}\n", msg));
    }

    private void CollectButtonClick(object sender, EventArgs e) {
      richTextBox1.Clear();
      __DebugLog("Name", _stingray.Name);
      __DebugLog("FPACameraType", _stingray.FPACameraType);
      __DebugLog("FPACameraSerialNumber", _stingray.FPACameraSerialNumber);
      __DebugLog("FPACameraSizeX", _stingray.FPACameraSizeX);
      __DebugLog("FPACameraSizeY", _stingray.FPACameraSizeY);
      __DebugLog("FPATemperature", _stingray.FPATemperature);
      __DebugLog("FPAIntegrationTime", _stingray.FPAIntegrationTime);
      __DebugLog("Tiles - X,Y", _stingray.MosaicTilesX + ", " + _stingray.MosaicTilesY);
      HorizontalTilesTextBox.Text = _stingray.MosaicTilesX;
      VerticalTilesTextBox.Text = _stingray.MosaicTilesY;
      int tmp;
      int aggregatePixels = 1;
      // PixelAggregationSize holds a side length, while the combo box lists pixel counts, so the
      // side is squared: "4" becomes 16; unparsable text leaves 1.
      if (Int32.TryParse(_stingray.PixelAggregationSize, out tmp)) {
        aggregatePixels = tmp*tmp;
      }
      // A squared value not in the list, such as 9 from side 3, gives IndexOf -1, which clears the
      // selection.
      AggregatePixelsComboBox.SelectedIndex = AggregatePixelsComboBox.Items.IndexOf(aggregatePixels.ToString());
      __DebugLog(String.Format("Pixel Agg Size = {0}; Size^2 = {1}\n", _stingray.PixelAggregationSize, aggregatePixels));
      __DebugLog("IsMosaic", _stingray.IsMosaic);
      // Only the exact string "Yes" loads the mosaic object and its file extents.
      if (_stingray.IsMosaic == "Yes") {
        IMosaicObject mosaic = (IMosaicObject) _stingray.MosaicObject;
        __DebugLog("Name", mosaic.Name);
        __DebugLog("MosaicExtentX", mosaic.MosaicExtentX);
        HorizontalFilesTextBox.Text = mosaic.MosaicExtentX;
        __DebugLog("MosaicExtentY", mosaic.MosaicExtentY);
        VerticalFilesTextBox.Text = mosaic.MosaicExtentY;
        __DebugLog("Group ID", mosaic.GroupID);
        __DebugLog("DatasetFullName", mosaic.DatasetFullName);
        MultiFileRadioButton.Checked = true;
      }
      else {
        MultiFileRadioButton.Checked = false;
      }
    }

    private void SetButtonClick(object sender, EventArgs e) {
      string xTiles = HorizontalTilesTextBox.Text;
      string yTiles = VerticalTilesTextBox.Text;
      string xFiles = HorizontalFilesTextBox.Text;
      string yFiles = VerticalFilesTextBox.Text;
      // Tiles and files are exclusive: multi-file mode writes one tile per direction, and
      // single-file mode keeps one file per direction for the mosaic.
      if (MultiFileRadioButton.Checked) {
        xTiles = "1";
        yTiles = "1";
      }
      else {
        xFiles = "1";
        yFiles = "1";
      }
      _stingray.MosaicTilesX = xTiles;
      _stingray.MosaicTilesY = yTiles;
      __DebugLog("Set Tiles - X,Y", _stingray.MosaicTilesX + ", " + _stingray.MosaicTilesY);
      int aggregatePixels;
      int aggregatePixelsSize;
      // Turns the chosen pixel count back into a side length by a truncating square root: 16 gives
      // 4, 2 gives 1. With nothing selected, the parse fails, the size becomes 1 and the log shows
      // 0 pixels.
      if (Int32.TryParse(Convert.ToString(AggregatePixelsComboBox.SelectedItem), out aggregatePixels)) {
        aggregatePixelsSize = (int) Math.Sqrt(aggregatePixels);
        if (aggregatePixelsSize < 1) {
          aggregatePixelsSize = 1;
        }
      }
      else {
        aggregatePixelsSize = 1;
      }
      _stingray.PixelAggregationSize = aggregatePixelsSize.ToString();
      __DebugLog(String.Format("Pixel Agg Size {0} = Sqrt of {1} Tiles\n", aggregatePixelsSize, aggregatePixels));
      if (MultiFileRadioButton.Checked) {
        // Reuses the existing mosaic object and creates one only when none is attached.
        IMosaicObject mosaicObject = (_stingray.MosaicObject == null) ? (IMosaicObject)_stingray.CreateNewMosaicObject() : (IMosaicObject)_stingray.MosaicObject;
        __DebugLog("Created Mosaic Objuct\n");
        mosaicObject.MosaicExtentX = xFiles;
        mosaicObject.MosaicExtentY = yFiles;
        __DebugLog(String.Format("Set mosaic X({0}),Y({1}) Files\n", mosaicObject.MosaicExtentX, mosaicObject.MosaicExtentY));
        mosaicObject.DatasetFullName = MosaicDatabaseDirectoryTextBox.Text;
        __DebugLog("Set mosaic Directory Name ", mosaicObject.DatasetFullName);
      }
      else {
        // Single-file mode removes any attached mosaic object.
        if (_stingray.MosaicObject != null) {
          _stingray.DestroyMosaicObject();
        }
      }
      // Saves only after tiles, aggregation and the mosaic changes are all set.
      _stingrayRapidScan.Save();
      __DebugLog("Saved Stingray Rapid Scan\n");
      __DebugLog("Done.\n");
    }
  }
}
