/*
 * Runs the imaging energy and signal-to-noise test. PreCollect loads a method and prompts for
 * manual image collection. Collect copies the illumination and parameter files into the results
 * folder and loads the result BSP into mStdDoc. PostCollect then calls Calculate, which reads the
 * .seq, .dat and background files beside that BSP through ImageDataForPT. It averages per-pixel
 * interferogram, noise, drift and energy-shape figures over the image and stores them, with
 * illumination-uniformity values, on the ImagingEnergyTestReport. Each subclass picks reflection
 * or transmission, "Long" or "Short", and its report type, and every file name is built from
 * TestName plus that Long/Short string.
 */
using System;
using System.Text;
using System.IO;
using WinIRPro;
using Peltetec.FTIR.TalkToResPro;
using Peltetec.FTIR.Arithmetic;
using System.Xml;

using Peltetec.FTIR.PerformanceValidationTest.Properties;
using Peltetec.Arithmetic;

using System.Threading;


namespace Peltetec.FTIR.PerformanceValidationTest
{
    public abstract class ImagingEnergyMeasurement : PerformanceValidationMeasurement
    {
        /// <summary>
        /// Suffixes joined to the core name. For TestName "ImagingRefl" with "Long", the results
        /// are ImagingReflLong.dat and ImagingReflLong.seq, and the background data is
        /// ImagingReflLongbackground.dat.
        /// </summary>
        protected const string DAT_FILE_EXT = ".dat";
        protected const string SEQ_FILE_EXT = ".seq";
        protected const string BSP_BACKGROUND_NAME = "background";
        #region local members
        /// <summary>
        /// Appended to TestName in every method and results file name this class builds.
        /// </summary>
        protected string mShortOrLong;

        protected bool IsDelayBeforeRun = false;
        /// <summary>
        /// Set by ReprocessTestExists to the folder of the given BSP, with a trailing backslash.
        /// </summary>
        protected string TestDataFolder;
        #endregion

        public ImagingEnergyMeasurement(string shortOrLong, ImagingEnergyTestReport mainReport)
        {
            mShortOrLong = shortOrLong;
            mBaseReport = mainReport;
        }

        private void DelayBeforeRun()
        {
            if (IsDelayBeforeRun)
            {
                Thread.Sleep(TimeSpan.FromSeconds(Settings.Default.Microscope_Delay_Before_Scan));
            }
        }

        /// <summary>
        /// Casts mBaseReport through object. The constructors and every ClearReport override store
        /// an ImagingEnergyTestReport subtype there.
        /// </summary>
        public ImagingEnergyTestReport Report { get { return (ImagingEnergyTestReport)(object)mBaseReport; } }

        /// <summary>
        /// For example "ImagingTrans" + "Short" + METHOD_EXT. PreCollect uses this name to find the
        /// CLM file.
        /// </summary>
        protected override string GetMethodName()
        {
            StringBuilder methodName = new StringBuilder(TestName);
            methodName.Append(mShortOrLong);
            methodName.Append(METHOD_EXT);
            return methodName.ToString();
        }

        /// <summary>
        /// The BSP that Collect loads into mStdDoc and ReprocessTest reloads.
        /// </summary>
        public override string ResultsFileName()
        {
            return TestName + mShortOrLong + BSP_FILE_EXT;
        }

        #region ImagingCollectables
        /// <summary>
        /// GetBSPFolder is passed as both format arguments of the reflection message. The Trans
        /// subclasses override this to use the transmission message.
        /// </summary>
        virtual protected MeasurementEventArgs ManuallyCollectImagingData()
        {
            String message = String.Format(Resources._ImagingStart_Message_Refl, GetBSPFolder, GetBSPFolder);
            return new MeasurementEventArgs(message, Resources.ImagingTests);
        }
        #endregion

        #region implement abstract base class methods
        protected override void PreCollect()
        {
            try
            {
                // The CLM file is loaded together with a dummy BSP path in the results folder.
                String bspTempPath = GetBSPFolder + "\\dummy.bsp";
                String clmFilename = GetCLMFolder() + "\\" + GetMethodName();
                LoadCLMFile(clmFilename, bspTempPath);
                DoPrompt(ManuallyCollectImagingData());

                // After the prompt, the document at index 0 of the external document list becomes
                // mStdDoc. Any failure here is logged and rethrown.
                mStdDoc.LoadDoc((BCStdDoc)(object)TalkToResProFactory.talkToResPro.DocList.Item(0));
                mScan = null;
            }
            catch (Exception ex)
            {
                logger.ErrorException("EnergyTestPreCollect", ex);
                throw;
            }
        }
        /// <summary>
        /// The files are copied first so that GetIlluminationInfo can later find Illumination
        /// Uniformity.xml in the BSP folder. The current document is closed before mStdDoc is
        /// replaced. Calculate then reads spectrum 1 from the loaded BSP.
        /// </summary>
        protected override void Collect()
        {
            CopyImagingFilesIntoBspFolder(GetBSPFolder);                                      //this function is used to collect parameter and xml file for later use

            mStdDoc.CloseDoc(false, null);

            String bspPath = GetBSPFolder + "\\" + ResultsFileName();
            mStdDoc = new WrappedBCStdDoc();
            LoadBSPFile(bspPath);
        }

        static private void CopyImagingFilesIntoBspFolder(string theBspFolder)
        {
            string bsp = theBspFolder;
            // Both source files come from a fixed folder under the common application-data
            // directory. Existing copies at the destination are overwritten.
            string applicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Peltetec\\FTIR Imaging";
            
            string fullFile;
            string dest;

            fullFile = Path.Combine(applicationData, "Lancer Params.txt");
            dest = Path.Combine(bsp, "Lancer Params.txt");
            // A missing source or a failed copy is only logged, so collection goes on. In that
            // case GetIlluminationInfo may later find no file and clear mHasIlluminationReport.
            try
            {
                if (File.Exists(fullFile))
                    File.Copy(fullFile, dest, true);
                else
                    logger.Error("CopyImagingFilesIntoBspFolder(): " + fullFile + " does not exit");
            }
            catch (Exception)
            {
                logger.Error("CopyImagingFilesIntoBspFolder(): " + fullFile + " copy failed");
            }

            fullFile = Path.Combine(applicationData, "Illumination Uniformity.xml");
            dest = Path.Combine(bsp, "Illumination Uniformity.xml");
            try
            {
                if (File.Exists(fullFile))
                    File.Copy(fullFile, dest, true);
                else
                    logger.Error("CopyImagingFilesIntoBspFolder(): " + fullFile + " does not exit");
            }
            catch (Exception)
            {
                logger.Error("CopyImagingFilesIntoBspFolder(): " + fullFile + " copy failed");
            }

        }
        protected override void PostCollect()
        {
            Calculate();
        }
        /// <summary>
        /// Left empty, so nothing is saved at this stage.
        /// </summary>
        protected override void PostCollectSaveBSP() { }
        /// <summary>
        /// Each step runs in its own try block, so a failure is logged and the later steps still
        /// run. Only the interferogram and shape values are reset here. DriftOneMin and the
        /// illumination fields are reset inside their own methods, and the noise and RSD fields are
        /// set only when ImageNoiseCalculation finishes.
        /// </summary>
        protected override void Calculate()
        {
            //Reset result value as this can be called multiple times.
            Report.IGramVoltage = 0;
            Report.EnergyShape150_Max = 0;
            Report.EnergyShape4000_1000 = 0;
            Report.EnergyShape6000_4000 = 0;
            String filename;

            //Interferogram peak to peak voltage
            filename = GetBSPFolder + "\\" + ResultsCoreFileName() + SEQ_FILE_EXT;

            try
            {
                logger.Trace("calculating image interferogram peak values");
                // The .seq file is read with the same binary layout as the .dat files.
                InterferogramPeaks(filename);
            }
            catch
            {
                logger.Error("failed calculating interferogram peak - report will fail to show interferogram voltage");
            }

            //ImageNoise
            try
            {
                logger.Trace("calculating image noise");
                filename = GetBSPFolder + "\\" + ResultsCoreFileName() + DAT_FILE_EXT;
                ImageNoiseCalculation(filename);
            }
            catch
            {
                logger.Error("failed measuring noise - report will fail to show noise values");
            }
            

            //Energy Shape
            try
            {
                logger.Trace("calculating image energy shape");
                // Reads the background BSP and .dat rather than the sample file named above.
                ImageEnergyShape();
            }
            catch
            {
                logger.Error("failed measuring energy shape - report will fail to show energy shape");
            }
            

            //Drift
            try
            {
                logger.Trace("calculating image drift");
                filename = GetBSPFolder + "\\" + ResultsCoreFileName() + DAT_FILE_EXT;
                ImageDriftCalculation(filename);
            }
            catch
            {
                logger.Error("failed measuring drift - report will fail to show drift values");
            }

            //External Illumination
            try
            {
                logger.Trace("calculating illumination information");
                GetIlluminationInfo();
            }
            catch
            {
                logger.Error("failed getting illumination information - report will not contain illumination");
            }

        }

        /// <summary>
        /// Fills the illumination fields from an XML file named after the test, for example
        /// ImagingReflLongIllumination.xml. Returns false when there is no file or it can't be
        /// loaded.
        /// </summary>
        private bool GetIlluminationInfo()
        {
            string src, dest = null;

            src = GetBSPFolder + "\\" + ResultsCoreFileName() + "Illumination.xml";

            //copy the illumination file to bspfolde/testName+"illumination.xml"
            if (!File.Exists(src))
            {
                dest = GetBSPFolder + "\\Illumination Uniformity.xml";
                // The file copied into the BSP folder by Collect seeds the per-test file. This
                // copy runs only when the per-test file is missing, so an existing one is kept as
                // it is.
                if (File.Exists(dest))
                    File.Copy(dest, src);
                else
                {
                    Report.mHasIlluminationReport = false;
                    return false;
                }
            }

            Report.mHasIlluminationReport = true;
            // Zeroed first, so any value whose node is missing or fails to parse stays 0.
            Report.HorizontalCurvature = 0;
            Report.HorizontalTiltTop = 0;
            Report.HorizontalTiltBottom = 0;
            Report.HorizontalHotspotOffset = 0;
            Report.VerticalCurvature = 0;
            Report.VerticalTiltLeft = 0;
            Report.VerticalTiltRight = 0;
            Report.VerticalHotspotOffset = 0;

            try
            {
                // GetNodes reads this field, so GetString and GetDouble work only after this load.
                ExternalIlluminationData = new XmlDocument();
                ExternalIlluminationData.Load(src);
                Report.HorizontalCurvature = GetDouble("Horizontal", "Curvature");
                Report.HorizontalTiltTop = GetDouble("Horizontal", "Tilt0");
                Report.HorizontalTiltBottom = GetDouble("Horizontal", "Tilt1");
                Report.HorizontalHotspotOffset = GetDouble("Horizontal", "HotspotOffset");
                Report.VerticalCurvature = GetDouble("Vertical", "Curvature");
                Report.VerticalTiltLeft = GetDouble("Vertical", "Tilt0");
                Report.VerticalTiltRight = GetDouble("Vertical", "Tilt1");
                Report.VerticalHotspotOffset = GetDouble("Vertical", "HotspotOffset");
            }
            catch
            {
                // When loading fails, the flag was already set to true above, so the report keeps
                // the zeros.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Throws ArgumentException unless exactly one node matches, and that includes the case of
        /// no match.
        /// </summary>
        public string GetString(string section, string parameter)
        {
            XmlNodeList nodes;

            nodes = GetNodes(section, parameter);
            if (nodes.Count == 1)
            {
                return (nodes[0].InnerText);
            }

            throw new ArgumentException("More than one match found for " + section + " " + parameter);
        }

        /// <summary>
        /// For example, "Horizontal" and "Tilt0" give /FpaIllumination/Horizontal/Tilt0.
        /// </summary>
        private string getXPath(string section, string parameter)
        {
            return ("/FpaIllumination/" + section + "/" + parameter);
        }

        /// <summary>
        /// XmlConvert parses culture-invariantly. Any exception, including no match or several,
        /// gives 0, so a missing value can't be told apart from a stored zero.
        /// </summary>
        public Double GetDouble(string section, string parameter)
        {
            string s;

            try
            {
                s = GetString(section, parameter);
                return (XmlConvert.ToDouble(s));
            }
            catch
            {
                return 0;
            }
        }

        protected XmlDocument ExternalIlluminationData;
        /// <summary>
        /// Evaluates the absolute path against the loaded document. With no document loaded this
        /// throws, and GetDouble turns that into 0.
        /// </summary>
        private XmlNodeList GetNodes(string section, string name)
        {
            string s;

            s = getXPath(section, name);
            return ExternalIlluminationData.DocumentElement.SelectNodes(s);
        }

        /// <summary>
        /// For each pixel, finds the minimum over all frames and subtracts the mean over all
        /// frames. IGramVoltage is the average of that difference over all pixels.
        /// </summary>
        private bool InterferogramPeaks(string filename)
        {
            ImageDataForPT imagedata = new ImageDataForPT(filename);

            double[] avg;
            int i, j, numpixels;
            float[] d;
            float[] rms = null;

            numpixels = imagedata.Xsize * imagedata.Ysize;
            rms = new float[numpixels];
            avg = new double[numpixels];

            if (avg == null)
            {
                return false;
            }

            // Frame 0 seeds both the minimum and the running sum. With no frames, d comes back
            // null and the loop throws, which Calculate catches.
            imagedata.GetFrameData(out d, 0);
            for (j = 0; j < numpixels; j++)
            {
                rms[j] = d[j];
                avg[j] = d[j];
            }
            for (i = 1; i < imagedata.Nframes; i++)
            {
                if (imagedata.GetFrameData(out d, i))
                {
                    for (j = 0; j < numpixels; j++)
                    {
                        avg[j] += d[j];
                        if (d[j] < rms[j]) rms[j] = d[j];// high to low values, abs of max is the peak to peak
                    }
                }
            }

            // Example with pixel frames 1.0, -0.5 and 0.5: the minimum is -0.5 and the mean is
            // 0.333, so the pixel contributes -0.833 before averaging.
            double max = 0;
            for (j = 0; j < numpixels; j++)
            {
                rms[j] -= (float)(avg[j] / imagedata.Nframes);
                max += rms[j];
            }
            max /= numpixels;
            Report.IGramVoltage = max;

            return true;
        }

        /// <summary>
        /// Treats each pixel's frames as spectral points on the axis of spectrum 1 of mStdDoc. It
        /// takes the points between SnrWindowMin and SnrWindowMax and averages peak-to-peak and RMS
        /// noise over the image, along with their relative spread.
        /// </summary>
        private bool ImageNoiseCalculation(string filename)
        {         
            double b0, b1; //these are the mim and max frequency of interest for noise calculation
            int startidx;
            int n;

            ISpectrum spectrum = mStdDoc.GetSpectra(1); //background single beam or sample single beam
            IYData spectrumData = (IYData)(object)spectrum.Spectrum;

            b0 = Report.Specification.SnrWindowMin;
            b1 = Report.Specification.SnrWindowMax;
            // Converts the window edges to frame indices. With PtSep 2, StartPt 100, min 2000 and
            // max 2200, startidx is 1000-100 = 900 and n is 1100-100-900+1 = 101.
            startidx = (int)Math.Round(b0 / spectrumData.PtSep) - spectrumData.StartPt;
            n = (int)Math.Round(b1 / spectrumData.PtSep) - spectrumData.StartPt - startidx + 1;
            if ((startidx < 0) || (n <= 0))
            {
                return false;
            }

            logger.Trace("loading image data for noise calculation");
            ImageDataForPT imagedata = new ImageDataForPT(filename);

            int i, j, k;
            int numelements;
            double[] data;
            double[] AverageP2PNoiseArray;
            double[] AverageRMSNoiseArray;

            numelements = imagedata.Xsize * imagedata.Ysize;
            AverageP2PNoiseArray = new double[numelements];
            AverageRMSNoiseArray = new double[numelements];
            k = 0;
            double AverageP2PSumForImage = 0;
            double AverageRMSSumForImage = 0;

            for (i = 0; i < imagedata.Ysize; i++)
            {
                for (j = 0; j < imagedata.Xsize; j++)
                {
                    // A single rejected pixel aborts the method before the report is touched. That
                    // happens when the window runs past Nframes or n is below 2.
                    if (imagedata.GetDoublePixelData(out data, i, j, startidx, n))
                    {
                        AverageP2PNoiseArray[k] = FTIRMath.PeakToPeakPercent(data);
                        AverageP2PSumForImage += AverageP2PNoiseArray[k];

                        AverageRMSNoiseArray[k] = FTIRMath.RMSPercent(data);
                        AverageRMSSumForImage += AverageRMSNoiseArray[k];
                        k++;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            Report.ImageAveragePeakToPeakSNR = AverageP2PSumForImage / numelements;
            Report.ImageAverageRMSSNR = AverageRMSSumForImage / numelements;

            double average, standardDeviation, rsd;

            // RSD is in percent. An average of 0.5 with a standard deviation of 0.05 gives 10.
            Statistical stats = new Statistical(AverageP2PNoiseArray);

            average = stats.Average;
            standardDeviation = stats.StandardDeviation;

            rsd = 100 * standardDeviation / average;
            Report.ImageAveragePeakToPeakRSD = rsd;

            stats = new Statistical(AverageRMSNoiseArray);

            average = stats.Average;
            standardDeviation = stats.StandardDeviation;

            rsd = 100 * standardDeviation / average;
            Report.ImageAverageRMSRSD = rsd;

            return true;
        }

        /// <summary>
        /// Averages, over all pixels, the drift that FTIRMath.Drift computes from each pixel's
        /// frames on the spectrum 1 axis.
        /// </summary>
        private bool ImageDriftCalculation(string filename)
        {
            Report.DriftOneMin = 0;

            ISpectrum spectrum = mStdDoc.GetSpectra(1); //background single beam or sample single beam
            IYData y = (IYData)(object)spectrum.Spectrum;
            // The x value of the first point. StartPt 100 with PtSep 2 gives 200.
            double startX = y.StartPt * y.PtSep;

            ImageDataForPT imagedata = new ImageDataForPT(filename);

            int i, j, k;
            int numelements;
            double[] d;
            double[] drift;

            numelements = imagedata.Xsize * imagedata.Ysize;
            drift = new double[numelements];
            k = 0;
            double sumDriftForImage = 0;

            for (i = 0; i < imagedata.Ysize; i++)
            {
                for (j = 0; j < imagedata.Xsize; j++)
                {
                    if (imagedata.GetDoublePixelData(out d, i, j))
                    {
                        // Uses the same constant arguments that CalcDrift passes for a single
                        // spectrum.
                        drift[k] = FTIRMath.Drift(d, startX, y.PtSep ,4000, 50);
                        sumDriftForImage += drift[k];
                        k++;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            Report.DriftOneMin = sumDriftForImage / numelements;
            return true;
        }

        /// <summary>
        /// Averages three spectral shape ratios over every pixel of the background image.
        /// </summary>
        private bool ImageEnergyShape()
        {
            Report.EnergyShape6000_4000 = 0;
            Report.EnergyShape4000_1000 = 0;
            Report.EnergyShape150_Max = 0;
            String filename;

            // load background interferogram
            WrappedBCStdDoc wbscstddoc;
            // The background BSP supplies only the x axis: start, count and spacing. It is closed
            // as soon as those are read.
            filename = GetBSPFolder + "\\" + ResultsCoreBackgroundName() + BSP_FILE_EXT;
            wbscstddoc = new WrappedBCStdDoc();
            wbscstddoc.LoadBspFile(filename);

            ISpectrum spectrumbk = wbscstddoc.GetSpectra(1); //background single beam or sample single beam
            IYData spdatab = (IYData)(object)spectrumbk.Spectrum;

            int StartPt;
            Int32 NumPoints;
            double PtInterval;
            StartPt = spdatab.StartPt;
            NumPoints = spdatab.Npts;
            PtInterval = spdatab.PtSep;

            wbscstddoc.CloseDoc(false, null);
            wbscstddoc = null;

            //load image files
            filename = GetBSPFolder + "\\" + ResultsCoreBackgroundName() + DAT_FILE_EXT;
            ImageDataForPT imagedata = new ImageDataForPT(filename);                        

            int i, j;
            int numelements;
            double[] d = null;
            numelements = imagedata.Xsize * imagedata.Ysize;
            double[] energy6 = new double[numelements];
            double[] energy4 = new double[numelements];
            double[] energy15 = new double[numelements];

            double ener6pos1;
            double ener6pos2;
            double ener4pos1;
            double ener4pos2;
            double ener15pos;

            // The ratio positions come from the virtual GetShapeParameters. None of the subclasses
            // here override it, so the defaults apply.
            GetShapeParameters(out ener6pos1, out ener6pos2, out ener4pos1, out ener4pos2, out ener15pos);

            for (i = 0; i < imagedata.Ysize; i++)
            {
                for (j = 0; j < imagedata.Xsize; j++)
                {
                    // The return value is ignored. The loops keep i and j inside the image, so
                    // this call always succeeds.
                    imagedata.GetDoublePixelData(out d, i, j);

                    energy6[i * imagedata.Xsize + j] = FTIRMath.RatioTwoPointsInSpectrum(d, StartPt * PtInterval, PtInterval, ener6pos1, ener6pos2);
                    energy4[i * imagedata.Xsize + j] = FTIRMath.RatioTwoPointsInSpectrum(d, StartPt * PtInterval, PtInterval, ener4pos1, ener4pos2);
                    // As in the two lines above, the start point goes in multiplied by the
                    // spacing.
                    energy15[i * imagedata.Xsize + j] = FTIRMath.RatioPointToMaxInSpectrum(d, StartPt * PtInterval, PtInterval, ener15pos);
                }
            }

            // Plain means over all pixels. Each ratio is averaged on its own.
            double sum6, sum4, sum15;
            sum6 = sum4 = sum15 = 0;

            for (j = 0; j < numelements; j++)
            {
                sum6 += energy6[j];
                sum4 += energy4[j];
                sum15 += energy15[j];
            }

            sum6 /= numelements;
            sum4 /= numelements;
            sum15 /= numelements;

            Report.EnergyShape6000_4000 = sum6;
            Report.EnergyShape4000_1000 = sum4;
            Report.EnergyShape150_Max = sum15;

            return true;
        }

        /// <summary>
        /// Only the folder of bspPath is used. The sample file name is rebuilt from TestName and
        /// mShortOrLong, and the base CalculateAndReport reruns the calculation.
        /// </summary>
        public override void ReprocessTest(string bspPath)
        {
            String bspSample = Path.GetDirectoryName(bspPath) + "\\" + ResultsCoreFileName() + BSP_FILE_EXT;
            LoadBSPFile(bspSample);
            CalculateAndReport();
        }

        /// <summary>
        /// Needs five files: the sample BSP, .dat and .seq, plus the background BSP and .dat. The
        /// &amp;= keeps every check running and returns true only if all five exist.
        /// </summary>
        public override bool ReprocessTestExists(String bspPath)
        {
            string coreName;
            string filename;
            bool AllFileExistFlag = true;
            //get the path of bsp ".../"
            TestDataFolder = Path.GetDirectoryName(bspPath) + "\\";

            coreName = ResultsCoreFileName();

            //check test's bsp files
            filename = TestDataFolder + coreName + BSP_FILE_EXT;
            AllFileExistFlag &= File.Exists(filename);            

            //check test's dat files
            filename = TestDataFolder + coreName + DAT_FILE_EXT;
            AllFileExistFlag &= File.Exists(filename);

            //check test's seq file
            filename = TestDataFolder + coreName + SEQ_FILE_EXT;
            AllFileExistFlag &= File.Exists(filename);

            //check noise test' background bsp
            coreName += BSP_BACKGROUND_NAME;
            filename = TestDataFolder + coreName + BSP_FILE_EXT;
            AllFileExistFlag &= File.Exists(filename);

            //check noise test' background dat
            filename = TestDataFolder + coreName + DAT_FILE_EXT;
            AllFileExistFlag &= File.Exists(filename);
            
            return AllFileExistFlag;
        }
        #endregion

        private string ResultsCoreFileName() 
        {
            return TestName + mShortOrLong;
        }

        private string ResultsCoreBackgroundName() 
        {
            return TestName + mShortOrLong + BSP_BACKGROUND_NAME;
        }

        /// <summary>
        /// CalcPassFail runs only when a report exists. Its errors are logged and rethrown.
        /// </summary>
        public override void CalculateReportResults()
        {
            try
            {
                if (this.Report != null) { this.Report.CalcPassFail(); }
            }
            catch (Exception ex)
            {
                logger.ErrorException("Report", ex);
                throw;
            }
        }

        private static void CalcDrift(ISpectrum spectrum, EnergyTestReport shortOrLong)
        {
            try
            {
                IYData y = (IYData)(object)spectrum.Spectrum;
                shortOrLong.DriftOneMin = FTIRMath.Drift(WrappedBCStdDoc.GetArrayFromYData(y), (y.StartPt) * y.PtSep, y.PtSep, 4000, 50);
            }
            catch (Exception ex)
            {
                logger.ErrorException("CalcDrift", ex);
                throw;
            }
        }

        /// <summary>
        /// Gives the two point pairs for RatioTwoPointsInSpectrum and the single point for
        /// RatioPointToMaxInSpectrum, in the same x units as StartPt*PtSep.
        /// </summary>
        protected virtual void GetShapeParameters(out double up, out double down, out double up2, out double down2, out double max)
        {
            up = 4000;
            down = 2000;
            up2 = 2000;
            down2 = 1000;
            max = 150;
        }

        private void CalcShape(ISpectrum spectrum, EnergyTestReport shortOrLong)
        {
            try
            {
                //Added as general parameters for different test.
                double up, down, up2, down2, max;
                GetShapeParameters(out up, out down, out up2, out down2, out max);

                IYData y = (IYData)(object)spectrum.Spectrum;
                // As in the per-pixel calculation, the start point goes in multiplied by the spacing.
                shortOrLong.EnergyShape6000_4000 = FTIRMath.RatioTwoPointsInSpectrum(GetArrayFromSpectrum(spectrum), y.StartPt * y.PtSep, y.PtSep, up, down);
                shortOrLong.EnergyShape4000_1000 = FTIRMath.RatioTwoPointsInSpectrum(GetArrayFromSpectrum(spectrum), y.StartPt * y.PtSep, y.PtSep, up2, down2);
                shortOrLong.EnergyShape150_Max = FTIRMath.RatioPointToMaxInSpectrum(GetArrayFromSpectrum(spectrum), y.StartPt * y.PtSep, y.PtSep, max);
            }
            catch (Exception ex)
            {
                logger.ErrorException("CalcShape", ex);
                throw;
            }
        }

        /// <summary>
        /// All four subclasses share the fixed "ImagingEnergyTest" report key.
        /// </summary>
        public override string  GetReportText(string reportType)
        {
            return mBaseReport.GetReportText("ImagingEnergyTest", reportType);
        }
    }

    /// <summary>
    /// Reflection "Long" variant, with files named ImagingReflLong.
    /// </summary>
    public class ImagingEnergyMeasurementReflLong : ImagingEnergyMeasurement
    {
        public ImagingEnergyMeasurementReflLong() 
            : base("Long", new ImagingReflLongReport())
        {
            mTreeNodeText = Resources.ImagingEnergySignalToNoiseTestReflectanceLong;
            mTestName = "ImagingRefl";
        }

        public override Int32 DefaultTestTime
        {
            get { return 20; }
        }

        /// <summary>
        /// A new report of the same type as the one in the constructor, so the Report cast still
        /// holds.
        /// </summary>
        public override void ClearReport()
        {
            mBaseReport = new ImagingReflLongReport(); 
        }

        /// <summary>
        /// Builds the same prompt as the base method.
        /// </summary>
        protected override MeasurementEventArgs ManuallyCollectImagingData() 
        {
            String message = String.Format(Resources._ImagingStart_Message_Refl, GetBSPFolder, GetBSPFolder);
            return new MeasurementEventArgs( message, Resources.ImagingTests);
        }
    }

    public class ImagingEnergyMeasurementReflShort : ImagingEnergyMeasurement
    {
        public ImagingEnergyMeasurementReflShort()
            : base("Short", new ImagingReflShortReport())
        {
            mTreeNodeText = Resources.ImagingEnergySignalToNoiseTestReflectanceShort;
            mTestName = "ImagingRefl";
        }

        public override Int32 DefaultTestTime
        {
            get { return 20; }
        }

        public override void ClearReport()
        {
            mBaseReport = new ImagingReflShortReport(); 
        }

        protected override MeasurementEventArgs ManuallyCollectImagingData()
        {
            String message = String.Format(Resources._ImagingStart_Message_Refl, GetBSPFolder, GetBSPFolder);
            return new MeasurementEventArgs(message, Resources.ImagingTests);
        }
    }

    /// <summary>
    /// Transmission "Long" variant. It is the only one with a DefaultTestTime other than 20.
    /// </summary>
    public class ImagingEnergyMeasurementTransLong : ImagingEnergyMeasurement
    {
        public ImagingEnergyMeasurementTransLong()
            : base("Long", new ImagingTransLongReport())
        {
            mTreeNodeText = Resources.ImagingEnergySignalToNoiseTestTransmissionLong;
            mTestName = "ImagingTrans";
        }

        public override Int32 DefaultTestTime
        {
            get { return 200; }
        }

        public override void ClearReport()
        {
            mBaseReport = new ImagingTransLongReport();
        }

        /// <summary>
        /// The transmission prompt text is the only difference from the base version.
        /// </summary>
        protected override MeasurementEventArgs ManuallyCollectImagingData()
        {
            String message = String.Format(Resources._ImagingStart_Message_Trans, GetBSPFolder, GetBSPFolder);
            return new MeasurementEventArgs(message, Resources.ImagingTests);
        }
    }

    public class ImagingEnergyMeasurementTransShort : ImagingEnergyMeasurement
    {
        public ImagingEnergyMeasurementTransShort()
            : base("Short", new ImagingTransShortReport())
        {
            mTreeNodeText = Resources.ImagingEnergySignalToNoiseTestTransmissionShort;
            mTestName = "ImagingTrans";
        }

        public override Int32 DefaultTestTime
        {
            get { return 20; }
        }

        public override void ClearReport()
        {
            mBaseReport = new ImagingTransShortReport();
        }

        protected override MeasurementEventArgs ManuallyCollectImagingData()
        {
            String message = String.Format(Resources._ImagingStart_Message_Trans, GetBSPFolder, GetBSPFolder);
            return new MeasurementEventArgs(message, Resources.ImagingTests);
        }
    }
}
