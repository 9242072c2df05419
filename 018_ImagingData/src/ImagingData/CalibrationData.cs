/*
 * Keeps Vis-IR calibration records in two XML files in the imaging-enhancement data folder: one
 * holds the current optics settings, the other a list of Calibration entries, each pairing an
 * Optics block with a CalibrationData block. Both documents are loaded once in the constructor and
 * kept in memory; every write edits the in-memory document and then saves the whole file. Reads
 * fetch the current optics, find the first Calibration entry whose Optics children match those
 * strings position by position, and convert its values to doubles by element name. Writes replace
 * a matching entry by removing it and appending a fresh one at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using Peltetec.FTIR.ApplicationDirectories;
using NLog;
using Agilent.Ftir.Imaging.CommonInfrastructure;
namespace ImagingData
{
    /// <summary>
    /// This class is hidden from COM; CalibrationDataWrapper is the COM-facing class that forwards
    /// to it.
    /// </summary>
    [ComVisible(false)]
    public class CalibrationData : ICalibrationData
    {
        #region Constants
        /// <summary>
        /// The same XPath is also applied to the optics file, so that file must use the same
        /// VisIrCalibration/Calibration/Optics layout as the calibration file.
        /// </summary>
        private const string OpticsNodes = "/VisIrCalibration/Calibration/Optics";
        private const string CalibrationNodes = "/VisIrCalibration/Calibration";
        private const string CalibrationRootNode = "/VisIrCalibration";

        #endregion

        #region Member Variables
        /// <summary>
        /// Both paths are fixed when the instance is created, using the folder value at that
        /// moment.
        /// </summary>
        private readonly string _calibrationFileName = DataDirectories.ImagingEnhancementFolder + @"\VisIrCalibration.xml";
        private readonly string _calibrationOpticsFileName = DataDirectories.ImagingEnhancementFolder + @"\VisIrCalibrationOptics.xml";
        private XmlDocument _opticsXml;
        private XmlDocument _calibrationXml;
        #endregion
        #region Logging
        private static readonly Logger Logger = LogManager.GetLogger("ImagingEnhancement");
        #endregion

        public CalibrationData()
        {
            // Both files are loaded only here, so later reads see the files as they were at
            // construction plus this instance's own edits; changes made to the files afterwards by
            // anything else are not picked up.
            Init();
        }

        private void Init()
        {
            // ensure that logger is on
            if (!Logger.IsEnabled(LogLevel.Info))
            {
                LogManager.EnableLogging();
            }

            Logger.Trace("Initializing Vis-IR CalibrationData object");
            try
            {
                // With no XmlResolver, external resources that the file refers to, such as a DTD,
                // are not fetched during loading.
                _opticsXml = new XmlDocument { XmlResolver = null };
                if (File.Exists(_calibrationOpticsFileName))
                {
                    _opticsXml.Load(_calibrationOpticsFileName);
                }
                else
                {
                    // The optics file is checked first; if it is missing, the calibration file is
                    // never looked at and construction fails.
                    throw new FileNotFoundException("Unable to find Calibration xml file: " + _calibrationOpticsFileName);
                }

                _calibrationXml = new XmlDocument { XmlResolver = null };
                if (File.Exists(_calibrationFileName))
                {
                    _calibrationXml.Load(_calibrationFileName);
                }
                else
                {
                    throw new FileNotFoundException("Unable to find Calibration xml file: " + _calibrationFileName);
                }
            }
            catch (Exception ex)
            {
                Logger.FatalException("Unable to initialize calibration xml files", ex);
                // The exception is rethrown after logging, so construction fails and no instance
                // ever exists without both documents loaded.
                throw;
            }
        }

        public bool WriteCalibrationOptics(VisIrCalibrationOptics optics)
        {
            // This only updates Optics elements that already exist in the optics file and never
            // adds one. A file without such an element is saved unchanged, and the result can
            // still be true.
            return WriteOptics(optics);
        }

        /// <summary>
        /// Read image display calibration parameters: Origin, RotationAngle
        /// </summary>
        /// <param name="visIrHorzOffset">x origin</param>
        /// <param name="visIrVertOffset">y origin</param>
        /// <param name="visIrRotOffset">rotation angle</param>
        public bool ReadCalImageOffsets(out double visIrHorzOffset,
                                    out double visIrVertOffset,
                                    out double visIrRotOffset)
        {
            // The outputs start at 0.0, so they hold zeros whenever false is returned.
            bool success = true;
            visIrHorzOffset = 0.0;
            visIrVertOffset = 0.0;
            visIrRotOffset = 0.0;
            try
            {
                // The nested try blocks only choose the log message: a failure reading either the
                // optics or the calibration gives false, and no exception leaves this method.
                VisIrCalibrationOptics optics = ReadCalibrationOptics();
                
                try
                {
                    // When no stored entry matches the optics, ReadCalibration returns all zeros
                    // without throwing, so this method still returns true, with zero offsets.
                    VisIrCalibrationData calData = ReadCalibration(optics);

                    visIrHorzOffset = calData.OriginX;
                    visIrVertOffset = calData.OriginY;
                    visIrRotOffset = calData.RotationAngle;
                }
                catch (Exception ex)
                {
                    success = false;
                    Logger.FatalException("CalibrationData.ReadCalImageOffsets() Cannot read calibration parameters: ", ex);
                }
            }
            catch (Exception ex)
            {
                success = false;
                Logger.FatalException("CalibrationData.ReadCalImageOffsets() Cannot read optics parameters: ", ex);
            }
            return success;
        }
        /// <summary>
        /// Read image display calibration parameters: x, y scales
        /// </summary>
        /// <param name="visHorzScale">X scale</param>
        /// <param name="visVertScale">Y scale</param>
        public bool ReadCalImageScales(out double visHorzScale,
                                    out double visVertScale)
        {
            // This follows the same pattern as ReadCalImageOffsets, with LengthX and LengthY
            // serving as the horizontal and vertical scales, and it likewise returns true with
            // zeros when no entry matches.
            bool success = true;
            visHorzScale = 0.0;
            visVertScale = 0.0;
            try
            {
                VisIrCalibrationOptics optics = ReadCalibrationOptics();

                try
                {
                    VisIrCalibrationData calData = ReadCalibration(optics);

                    visHorzScale = calData.LengthX;
                    visVertScale = calData.LengthY;
                }
                catch (Exception ex)
                {
                    success = false;
                    Logger.FatalException("CalibrationData.ReadCalImageScales() Cannot read calibration parameters: ", ex);
                }
            }
            catch (Exception ex)
            {
                success = false;
                Logger.FatalException("CalibrationData.ReadCalImageScales() Cannot read optics parameters: ", ex);
            }
            return success;
        }

        public bool ReadVisStageAlign(out double horzAlignSize, out double horzAligOffset, out double vertAligSize, out double vertAligOffset)
        {
            // This uses the same read-with-zero-defaults pattern and returns the four
            // visible-stage alignment values of the matching entry.
            bool success = true;
            horzAlignSize = 0.0;
            horzAligOffset = 0.0;
            vertAligSize = 0.0;
            vertAligOffset = 0.0;
            try
            {
                VisIrCalibrationOptics optics = ReadCalibrationOptics();

                try
                {
                    VisIrCalibrationData calData = ReadCalibration(optics);

                    horzAlignSize = calData.VisStageHorizontalAlignmentSize;
                    horzAligOffset = calData.VisStageHorizontalAlignmentOffset;
                    vertAligSize = calData.VisStageVerticalAlignmentSize;
                    vertAligOffset = calData.VisStageVerticalAlignmentOffset;
                }
                catch (Exception ex)
                {
                    success = false;
                    Logger.FatalException("CalibrationData.ReadVisStageAlig() Cannot read calibration parameters: ", ex);
                }
            }
            catch (Exception ex)
            {
                success = false;
                Logger.FatalException("CalibrationData.ReadVisStageAlig() Cannot read optics parameters: ", ex);
            }
            return success;
        }

        public bool ReadIrStageAlign(out double horzAlignSize, out double horzAligOffset, out double vertAligSize, out double vertAligOffset)
        {
            // This is the same pattern as ReadVisStageAlign, applied to the four IR-stage
            // alignment fields.
            bool success = true;
            horzAlignSize = 0.0;
            horzAligOffset = 0.0;
            vertAligSize = 0.0;
            vertAligOffset = 0.0;
            try
            {
                VisIrCalibrationOptics optics = ReadCalibrationOptics();

                try
                {
                    VisIrCalibrationData calData = ReadCalibration(optics);

                    horzAlignSize = calData.IrStageHorizontalAlignmentSize;
                    horzAligOffset = calData.IrStageHorizontalAlignmentOffset;
                    vertAligSize = calData.IrStageVerticalAlignmentSize;
                    vertAligOffset = calData.IrStageVerticalAlignmentOffset;
                }
                catch (Exception ex)
                {
                    success = false;
                    Logger.FatalException("CalibrationData.ReadIRStageAlig() Cannot read calibration parameters: ", ex);
                }
            }
            catch (Exception ex)
            {
                success = false;
                Logger.FatalException("CalibrationData.ReadIRStageAlig() Cannot read optics parameters: ", ex);
            }
            return success;
        }
        
        public VisIrCalibrationOptics ReadCalibrationOptics()
        {
            VisIrCalibrationOptics optics = new VisIrCalibrationOptics();
            try
            {
                // Every Optics element on the path is read in turn and overwrites the previous
                // values, so the last one in document order wins; when there is none, all eight
                // strings stay null.
                XmlNodeList opcalibs = _opticsXml.SelectNodes(OpticsNodes);
                if (opcalibs != null)
                    foreach (XmlElement opcal in opcalibs)
                    {
                        if (opcal != null)
                        {
                            // A missing child element makes the indexer return null and the
                            // InnerText access throw; the exception is logged and rethrown to the
                            // caller.
                            optics.VisibleObjective = opcal["VisibleObjective"].InnerText;
                            optics.IRObjective = opcal["IRObjective"].InnerText;
                            optics.Mode = opcal["Mode"].InnerText;
                            optics.HighMagnification = opcal["HighMagnification"].InnerText;
                            optics.FPA = opcal["FPA"].InnerText;
                            optics.IRFov = opcal["IRFov"].InnerText;
                            optics.IRPixelSize = opcal["IRPixelSize"].InnerText;
                            optics.VisPixelSize = opcal["VisPixelSize"].InnerText;
                     }
                }
            }
            catch (Exception ex)
            {
                Logger.FatalException("CalibrationData.ReadCalibrationOptics() Cannot read optics parameters: " + ex.Message, ex);
                throw;
            }
            return optics;
        }

        public bool WriteCalibration(VisIrCalibrationData caldata, VisIrCalibrationOptics optics)
        {
            // IsOpticsExists also returns true when no Calibration entry has an Optics first
            // child. That case therefore takes the replace path, which finds nothing to remove and
            // inserts the entry anyway.
            if (!IsOpticsExists(optics))
                return InsertNewCalibration(caldata, optics);

            return DoWriteCalibration(caldata, optics);
        }
        
        public VisIrCalibrationData ReadCalibration(VisIrCalibrationOptics optics)
        {
            VisIrCalibrationData result = new VisIrCalibrationData();
            try
            {
                // A false check keeps the all-zero default. A true check can still yield zeros
                // when no entry really matches, for example when the file holds no Calibration
                // entry.
                if (IsOpticsExists(optics))
                {
                    DoReadCalibration(out result, optics);
                }
            }
            catch (Exception ex)
            {
                Logger.FatalException("Unable to get Calibration:  CalibrationData.ReadCalibration()", ex);
                throw;
            }
            return result;
        }

        public bool IsOpticsExists(VisIrCalibrationOptics optics)
        {
            // The result starts at true and takes the value of the last comparison made. It is
            // true on the first match and false if entries were compared and none matched. It
            // stays true if no Calibration entry has an Optics first child, or if the document is
            // null.
            bool result = true;
            if (_calibrationXml != null)
            {
                try
                {
                    var calibdatas = _calibrationXml.SelectNodes(CalibrationNodes);
                    if (calibdatas != null)
                        foreach (XmlNode item in calibdatas)
                        {
                            // Only the first child of each entry is examined, so an Optics block
                            // placed after CalibrationData, or after a comment node, is never
                            // matched. An empty Calibration element makes the Name access throw.
                            XmlNode caloptics = item.FirstChild;
                            if (caloptics.Name.Equals("Optics"))
                            {
                                result = CheckOptics(caloptics, optics);
                                if (result)
                                    break; // no need to continue  
                            }
                        }
                }
                catch (Exception ex)
                {
                    Logger.FatalException("AtrCalibrationLogger.LogCalibration() Cannot log calibration: " + ex.Message, ex);
                    throw;
                }
            }
            return result;
        }
        
        private bool WriteOptics(VisIrCalibrationOptics optics)
        {
            bool result = false;
            if (_opticsXml != null)
            {
                // The file is saved only after every Optics element has been updated. An exception
                // during the update skips Save, leaving the file on disk untouched even though the
                // in-memory document may already be partly changed.
                result = DoWriteOpicsParams(optics);
                _opticsXml.Save(_calibrationOpticsFileName);
            }
            return result;
        }

        private bool DoWriteOpicsParams(VisIrCalibrationOptics optics)
        {
            var opcalibs = _opticsXml.SelectNodes(OpticsNodes);
            if (opcalibs != null)
            {
                try
                {
                    // Every matching Optics element receives the same values, so several such
                    // blocks in the optics file all end up identical.
                    foreach (XmlElement opcal in opcalibs)
                    {
                        if (opcal != null)
                        {
                            opcal["VisibleObjective"].InnerText = optics.VisibleObjective;
                            opcal["IRObjective"].InnerText = optics.IRObjective;
                            opcal["Mode"].InnerText = optics.Mode;
                            opcal["HighMagnification"].InnerText = optics.HighMagnification;
                            opcal["FPA"].InnerText = optics.FPA;
                            opcal["IRFov"].InnerText = optics.IRFov;
                            opcal["IRPixelSize"].InnerText = optics.IRPixelSize;
                            opcal["VisPixelSize"].InnerText = optics.VisPixelSize;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.FatalException("CalibrationData.DoWriteOpicsParams() Cannot write optics parameters: " + ex.Message, ex);
                    throw;
                }
                // True here means the node list was obtained, not that any element was written.
                return true;
            }
            return false;
        }
        
        private void DoReadCalibration(out VisIrCalibrationData calibdata, VisIrCalibrationOptics optics)
        {
            VisIrCalibrationData result = new VisIrCalibrationData();
            if (_calibrationXml != null)
            {
                XmlNode calibwanted = null;
                // This uses the same first-match rule as IsOpticsExists, so reads and writes
                // resolve to the same entry.
                var calibdatas = _calibrationXml.SelectNodes(CalibrationNodes);
                if (calibdatas != null)
                    foreach (XmlNode item in calibdatas)
                    {
                        XmlNode caloptics = item.FirstChild;
                        if (caloptics.Name.Equals("Optics"))
                        {
                            bool optok = CheckOptics(caloptics, optics);
                            if (optok)
                            {
                                calibwanted = item;
                                break; // no need to continue
                            }
                        }
                    }
                if (calibwanted != null)
                {
                    // An entry whose optics match but which has no CalibrationData child leaves
                    // every field at its zero default.
                    result = GetVisIrCalibration(calibwanted, result);
                }
            }
            calibdata = result;
        }
      
        private static VisIrCalibrationData GetVisIrCalibration(XmlNode calibwanted, VisIrCalibrationData result)
        {
            // The struct is passed and returned by value, so each step hands back an updated copy,
            // and the caller must reassign it to keep the change.
            if (calibwanted.HasChildNodes)
            {
                XmlNodeList bcalib = null;
                foreach (XmlNode item in calibwanted.ChildNodes)
                {
                    // Only the first CalibrationData child is used. Its children are read by name,
                    // so their order does not matter: unknown names are skipped, missing ones stay
                    // at 0.0, and a repeated name keeps its last value.
                    if (item.Name.Equals("CalibrationData"))
                    {
                        bcalib = item.ChildNodes;
                        break;
                    }
                }
                if (bcalib != null)
                {
                    foreach (XmlNode elem in bcalib)
                    {
                        result = DoGetCalibration(elem, result);
                    }
                }
            }
            return result;
        }

        private static VisIrCalibrationData DoGetCalibration(XmlNode elem, VisIrCalibrationData result)
        {
            // Names are matched case-sensitively and must be exactly the element names that
            // CreateVisIrCalibData writes.
            switch (elem.Name)
            {
                case "OriginX":
                    result.OriginX = ParseCalibrationValue(elem.InnerText);
                    break;
                case "RotationAngle":
                    result.RotationAngle = ParseCalibrationValue(elem.InnerText);
                    break;
                case "OriginY":
                    result.OriginY = ParseCalibrationValue(elem.InnerText);
                    break;
                case "LengthX":
                    result.LengthX = ParseCalibrationValue(elem.InnerText);
                    break;
                case "LengthY":
                    result.LengthY = ParseCalibrationValue(elem.InnerText);
                    break;
                case "VisStageHorizontalAlignmentSize":
                    result.VisStageHorizontalAlignmentSize = ParseCalibrationValue(elem.InnerText);
                    break;
                case "VisStageHorizontalAlignmentOffset":
                    result.VisStageHorizontalAlignmentOffset = ParseCalibrationValue(elem.InnerText);
                    break;
                case "VisStageVerticalAlignmentSize":
                    result.VisStageVerticalAlignmentSize = ParseCalibrationValue(elem.InnerText);
                    break;
                case "VisStageVerticalAlignmentOffset":
                    result.VisStageVerticalAlignmentOffset = ParseCalibrationValue(elem.InnerText);
                    break;
                case "IrStageHorizontalAlignmentSize":
                    result.IrStageHorizontalAlignmentSize = ParseCalibrationValue(elem.InnerText);
                    break;
                case "IrStageHorizontalAlignmentOffset":
                    result.IrStageHorizontalAlignmentOffset = ParseCalibrationValue(elem.InnerText);
                    break;
                case "IrStageVerticalAlignmentSize":
                    result.IrStageVerticalAlignmentSize = ParseCalibrationValue(elem.InnerText);
                    break;
                case "IrStageVerticalAlignmentOffset":
                    result.IrStageVerticalAlignmentOffset = ParseCalibrationValue(elem.InnerText);
                    break;
            }
            return result;
        }

        private static double ParseCalibrationValue(string text)
        {
            double value;
            // Invariant text such as "1.5" is tried first, and anything else falls back to the
            // current culture. So "1,5", written under a comma-decimal culture, still reads as 1.5
            // on such a machine. Text that neither accepts, such as an empty element, throws
            // FormatException, which ReadCalibration logs and rethrows.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return value;
            return Convert.ToDouble(text);
        }
        #region Xml Operations
        private bool InsertNewCalibration(VisIrCalibrationData caldata, VisIrCalibrationOptics optics)
        {
            if (_calibrationXml != null)
            {
                try
                {
                    /*---------------------------------
                     *  <VisIrCalibration>
                     *      <Calibration>
                     *          <Optics>
                     *              ...
                     *          </Optics>
                     *          <CalibrationData>
                     *              ...
                     *          </CalibrationData>
                     *      </Calibration>
                     *  </VisIrCalibration>
                     *----------------------------------*/
                    var root = _calibrationXml.SelectNodes(CalibrationRootNode);
                    if (root != null)
                    {
                        // This is the first VisIrCalibration element; if the file has none, it is
                        // null and the later AppendChild throws, which is logged and rethrown.
                        XmlNode rootcalib = root[0];

                        XmlNode calibration = _calibrationXml.CreateElement("Calibration");

                        XmlNode aoptics = _calibrationXml.CreateElement("Optics");
                        XmlNode acalib = _calibrationXml.CreateElement("CalibrationData");

                        // The helpers create their elements from _calibrationXml because a node
                        // can only be appended into the document that created it.
                        List<XmlNode> lboptics = CreateOPticsNodes(optics);
                        List<XmlNode> lbcaldata = CreateVisIrCalibData(caldata);
                        foreach (XmlNode item in lboptics)
                        {
                            aoptics.AppendChild(item);
                        }
                        foreach (XmlNode item in lbcaldata)
                        {
                            acalib.AppendChild(item);
                        }
                        // Optics must be appended before CalibrationData, because every matching
                        // loop reads each entry's FirstChild and expects the Optics block there.
                        calibration.AppendChild(aoptics);
                        calibration.AppendChild(acalib);
                        // The new entry goes to the end of the root element, so a replaced
                        // calibration moves to the last position in the file.
                        rootcalib.AppendChild(calibration);

                        _calibrationXml.Save(_calibrationFileName);
                    }
                }
                catch (Exception ex)
                {
                    Logger.FatalException("Unable to insert new calibration CalibrationData.InsertNewCalibration()", ex);
                    throw;
                }
                return true;
            }
            return false;
        }

        private bool DoWriteCalibration(VisIrCalibrationData caldata, VisIrCalibrationOptics optics)
        {
            if (_calibrationXml != null)
            {
                var calibdatas = _calibrationXml.SelectNodes(CalibrationNodes);

                try
                {
                    if (calibdatas != null)
                    {
                        // When nothing matches, calibwanted stays null and the removal step does
                        // nothing, so the call becomes a plain insert.
                        XmlNode calibwanted = null;
                        foreach (XmlNode item in calibdatas)
                        {
                            XmlNode caloptics = item.FirstChild;
                            if (caloptics.Name.Equals("Optics"))
                            {
                                bool optok = CheckOptics(caloptics, optics);
                                if (optok)
                                {
                                    calibwanted = item;
                                    break; // no need to continue
                                }
                            }
                        }
                        // remove old calibration first
                        RemoveExistingCalibration(calibwanted);
                        // The removal has already been saved to disk at this point. If the insert
                        // throws, the file on disk keeps neither the old entry nor the new one.
                        bool result = InsertNewCalibration(caldata, optics);
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    Logger.FatalException("Unable to insert new calibration CalibrationData.DoWriteCalibration()", ex);
                    throw;
                }
            }
            return false;
        }

        private void RemoveExistingCalibration(XmlNode calibwanted)
        {
            if (calibwanted != null)
            {
                // Each removal is saved straight away, so one replacement can rewrite the file on
                // disk several times.
                foreach (XmlNode item in calibwanted.ChildNodes)
                {
                    if (item.ParentNode != null)
                    {
                        item.ParentNode.RemoveChild(item);
                        _calibrationXml.Save(_calibrationFileName);
                    }
                }

                // This block removes whatever first child is still present and then detaches the
                // Calibration element from its parent. It runs only while the element still has
                // children, so the element itself is removed only in that case.
                if (calibwanted.HasChildNodes)
                {
                    XmlNode item1 = calibwanted.FirstChild;
                    if (item1.ParentNode != null)
                    {
                        item1.ParentNode.RemoveChild(item1);
                        _calibrationXml.Save(_calibrationFileName);
                    }
                    XmlNode parent = calibwanted.ParentNode;
                    if (parent != null)
                    {
                        parent.RemoveChild(calibwanted);
                        _calibrationXml.Save(_calibrationFileName);
                    }
                }
            }
        }

        private List<XmlNode> CreateVisIrCalibData(VisIrCalibrationData caldata)
        {
            List<XmlNode> lbcaldata = new List<XmlNode>();
            try
            {
                // The values are written in a fixed order, but reading matches them by name and
                // does not depend on that order.
                var ox = _calibrationXml.CreateElement("OriginX");
                // ToString uses the current culture and default round-trip precision, and the read
                // side accepts invariant or current-culture text.
                ox.InnerText = caldata.OriginX.ToString();
                lbcaldata.Add(ox);

                var oy = _calibrationXml.CreateElement("OriginY");
                oy.InnerText = caldata.OriginY.ToString();
                lbcaldata.Add(oy);

                var ra = _calibrationXml.CreateElement("RotationAngle");
                ra.InnerText = caldata.RotationAngle.ToString();
                lbcaldata.Add(ra);

                var lx = _calibrationXml.CreateElement("LengthX");
                lx.InnerText = caldata.LengthX.ToString();
                lbcaldata.Add(lx);

                var ly = _calibrationXml.CreateElement("LengthY");
                ly.InnerText = caldata.LengthY.ToString();
                lbcaldata.Add(ly);

                var ha = _calibrationXml.CreateElement("VisStageHorizontalAlignmentSize");
                ha.InnerText = caldata.VisStageHorizontalAlignmentSize.ToString();
                lbcaldata.Add(ha);

                var ho = _calibrationXml.CreateElement("VisStageHorizontalAlignmentOffset");
                ho.InnerText = caldata.VisStageHorizontalAlignmentOffset.ToString();
                lbcaldata.Add(ho);

                var va = _calibrationXml.CreateElement("VisStageVerticalAlignmentSize");
                va.InnerText = caldata.VisStageVerticalAlignmentSize.ToString();
                lbcaldata.Add(va);

                var vo = _calibrationXml.CreateElement("VisStageVerticalAlignmentOffset");
                vo.InnerText = caldata.VisStageVerticalAlignmentOffset.ToString();
                lbcaldata.Add(vo);

                var iha = _calibrationXml.CreateElement("IrStageHorizontalAlignmentSize");
                iha.InnerText = caldata.IrStageHorizontalAlignmentSize.ToString();
                lbcaldata.Add(iha);

                var iho = _calibrationXml.CreateElement("IrStageHorizontalAlignmentOffset");
                iho.InnerText = caldata.IrStageHorizontalAlignmentOffset.ToString();
                lbcaldata.Add(iho);

                var iva = _calibrationXml.CreateElement("IrStageVerticalAlignmentSize");
                iva.InnerText = caldata.IrStageVerticalAlignmentSize.ToString();
                lbcaldata.Add(iva);

                var ivo = _calibrationXml.CreateElement("IrStageVerticalAlignmentOffset");
                ivo.InnerText = caldata.IrStageVerticalAlignmentOffset.ToString();
                lbcaldata.Add(ivo);
            }
            catch (Exception ex)
            {
                Logger.FatalException("Unable to insert new calibration CalibrationData.CreateVisIrCalibData()", ex);
                throw;
            }
            return lbcaldata;
        }

        private List<XmlNode> CreateOPticsNodes(VisIrCalibrationOptics optics)
        {
            List<XmlNode> lboptics = new List<XmlNode>();
            try
            {
                // This order must match the indices in CheckOptics, which compares children 0 to 7
                // by position rather than by name.
                var vis = _calibrationXml.CreateElement("VisibleObjective");
                vis.InnerText = optics.VisibleObjective;
                lboptics.Add(vis);

                var ir = _calibrationXml.CreateElement("IRObjective");
                ir.InnerText = optics.IRObjective;
                lboptics.Add(ir);

                var mode = _calibrationXml.CreateElement("Mode");
                mode.InnerText = optics.Mode;
                lboptics.Add(mode);

                var mag = _calibrationXml.CreateElement("HighMagnification");
                mag.InnerText = optics.HighMagnification;
                lboptics.Add(mag);

                var fpa = _calibrationXml.CreateElement("FPA");
                fpa.InnerText = optics.FPA;
                lboptics.Add(fpa);

                var irf = _calibrationXml.CreateElement("IRFov");
                irf.InnerText = optics.IRFov;
                lboptics.Add(irf);

                var irp = _calibrationXml.CreateElement("IRPixelSize");
                irp.InnerText = optics.IRPixelSize;
                lboptics.Add(irp);

                var visp = _calibrationXml.CreateElement("VisPixelSize");
                visp.InnerText = optics.VisPixelSize;
                lboptics.Add(visp);
            }
            catch (Exception ex)
            {
                Logger.FatalException("Unable to insert new calibration CalibrationData.CreateOPticsNodes()", ex);
                throw;
            }
            return lboptics;
        }

        private static bool CheckOptics(XmlNode firstChild, VisIrCalibrationOptics optics)
        {
            if (firstChild != null)
            {
                // Children are compared by position using ordinal string equality. Reordered
                // Optics children, or a null field compared with a stored empty element, count as
                // a mismatch. An Optics element with fewer than eight children makes this
                // comparison throw.
                if (firstChild.ChildNodes[0].InnerText != optics.VisibleObjective) return false;
                if (firstChild.ChildNodes[1].InnerText != optics.IRObjective) return false;
                if (firstChild.ChildNodes[2].InnerText != optics.Mode) return false;
                if (firstChild.ChildNodes[3].InnerText != optics.HighMagnification) return false;
                if (firstChild.ChildNodes[4].InnerText != optics.FPA) return false;
                if (firstChild.ChildNodes[5].InnerText != optics.IRFov) return false;
                if (firstChild.ChildNodes[6].InnerText != optics.IRPixelSize) return false;
                if (firstChild.ChildNodes[7].InnerText != optics.VisPixelSize) return false;
            }
            // A null node counts as a match.
            return true;
        }
        #endregion
    }
}
