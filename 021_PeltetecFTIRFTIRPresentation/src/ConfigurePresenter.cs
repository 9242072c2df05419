/*
 * Keeps the spectrometer configuration page of a method editor in step with a scan settings
 * service. Refresh fills the view's combo lists from SpectConfigSettings and selects the entries
 * that match the service's stored values. FormLeave copies the view's selections back to the
 * service. Most lists come in pairs, display text and setting values at matching indexes, so a
 * view index picks the value to store. Selection changes, and mediator events for resolution and
 * sample accessory, push the chosen source, beam splitter, detector and accessory names into the
 * service's usable scan range calculator, while imaging mode swaps the microscope and detector
 * choices for fixed values.
 */
using System;
using System.Collections.Generic;
using NLog;
using Peltetec.FTIR.Common.MethodEditorInterfaces;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.FTIRPresentation.Properties;
using Peltetec.FTIR.ResproInterfaces;
using Peltetec.FTIR.SpectrometerConfiguration;
using Peltetec.FTIR.TalkToResPro;
using Peltetec.FTIRPresentation.CommonLib;
using VerifyUserWrapper;
using FTIRConsts = Peltetec.FTIR.TalkToResPro.FTIRConsts;

namespace Peltetec.FTIR.FTIRPresentation
{
   public class ConfigurePresenter : MethodEditorPresenterBase, IMakePageSummary
   {
      #region Member Variables

      private readonly IScanResproService mresproservice;

      private readonly IConfigureView mConfigureView;
      /// <summary>
      /// Setting codes at the same indexes as the source aperture display list; ResolutionChanged
      /// and SetApertureInView look codes up here, so they only select something after
      /// LoadApertureList has filled it.
      /// </summary>
      private List<string> mSourceApertureSettings = new List<string>();
      private List<string> mRamanEmissionApertureSettings = new List<string>();
      private List<string> mAttenuatorDisplayIndexs = new List<string>();
      /// <summary>
      /// Beam path setting codes at the same indexes as the view's beam path list.
      /// </summary>
      private List<string> mSrcBeamPathSettings = new List<string>();
      private List<string> mBeamSplitterNames = new List<string>();
      /// <summary>
      /// Setting codes at the same indexes as mBeamSplitterNames; the names list is handed to the
      /// view and is also what the scan range calculator receives.
      /// </summary>
      private List<string> mBeamSplitterSettings = new List<string>();
      /// <summary>
      /// Null until LoadDetectorList runs, and Refresh does not call that in imaging mode.
      /// </summary>
      private List<Detector> mDetectors;
      /// <summary>
      /// Filled by LoadIRSource with the configured sources plus a trailing "OFF" entry, so it has
      /// one entry per line of the view's source list.
      /// </summary>
      private List<IrSource> mSources;
      private readonly PresenterMediator presenterMediator = PresenterMediator.Create();
      private readonly Logger _logger = LogManager.GetLogger("MethodEditor");
       private readonly ITalkToRespro mTalkToResPro;
       #endregion

      #region constructors
      public ConfigurePresenter( IConfigureView form, IScanResproService resproservice, IMethodSubPageView form1, ITalkToRespro resPro )
         : base( form1 )
      {
          
         mTalkToResPro = resPro;
         mConfigureView = form;
         mresproservice = resproservice;

         // Resolution and sample accessory changes announced through the mediator reach this
         // presenter through these handlers.
         presenterMediator.OnResolutionChanged += ResolutionChanged;
         presenterMediator.OnSampleAccessory += AccessoryChanged;
      }
      #endregion

      #region LoadList functions

      /// <summary>
      /// Builds "displayPosition: name" entries and blanks names reported as "Not Installed", so an
      /// uninstalled source shows only its position, such as "2: ".
      /// </summary>
      private void LoadIRSource()
      {
         mSources = SpectConfigSettings.GetIRSourceChoices(verifyUser.IsVortex);

         var sourceList = new List<string>();
         for (var i = 0; i < mSources.Count; ++i)
         {
            if (mSources[i].name == "Not Installed") 
               mSources[i].name = "";
            sourceList.Add(mSources[i].displayPosition + ": " + mSources[i].name);
         }
         // The appended OFF entry keeps mSources aligned with the view list; its type is not set,
         // so SaveSourcePower stores MEDIUM when Off is chosen.
         var item = new IrSource {position = "OFF"};
         mSources.Add(item);
         sourceList.Add("Off");

         mConfigureView.IRSourceList = sourceList;
         var selectedIndex = mSources.FindIndex(IsItemInSourceList);
         // Example: with two configured sources the list holds indexes 0 and 1 plus "Off" at 2; if
         // the service's IRSourceSelected matches neither position nor "OFF", index 2 is selected.
         mConfigureView.IRSourceSelectedIndex = mSources.FindIndex(IsItemInSourceList) == -1 ? sourceList.IndexOf("Off") : selectedIndex;
         // Refreshes source power visibility and the scan range calculator for the selection just
         // made.
         IrSourceChanged();
      }

      private bool IsItemInSourceList(IrSource s)
      {
         // Matches on the position code, not the display text.
         return string.Equals(mresproservice.IRSourceSelected, s.position);
      }

      private void LoadDetectorList()
      {
         mDetectors = SpectConfigSettings.GetDetectorChoices();

         var detectorList = new List<string>();
         for (var i = 0; i < mDetectors.Count; ++i)
         {
            if (mDetectors[i].name == "Not Installed")
               mDetectors[i].name = "";
            detectorList.Add(mDetectors[i].displayPosition + ": " + mDetectors[i].name);
         }
         mConfigureView.DetectorList = detectorList;
         var index = mDetectors.FindIndex(IsItemInDetectorList);
         // Falls back to the first detector when the stored position is not in the list.
         mConfigureView.DetectorSelectedIndex = index == -1? 0: index;

      }

      private bool IsItemInDetectorList(Detector s)
      {
         return string.Equals(mresproservice.DetectorSelected, s.position);
      }

      private void LoadBeamPathList()
      {
         var beamPathList = new List<string>();
          // Fills beamPathList with display text and mSrcBeamPathSettings with the matching
          // setting codes.
          SpectConfigSettings.GetBeamPathChoices(beamPathList, mSrcBeamPathSettings);
         mConfigureView.BeamPathList = beamPathList;
         // "EXT" is only logged; it is still looked up below, and if it is absent from the
         // settings the last entry is selected instead.
         if (mresproservice.BeamPathSelected == "EXT")
            _logger.Info("LoadBeamPathList - Illegal 'EXT' beam selection.");
         var displayIndex = mSrcBeamPathSettings.IndexOf( mresproservice.BeamPathSelected );
         
         if (displayIndex != -1)
             mConfigureView.BeamPathSelectedIndex = displayIndex;
         else
             mConfigureView.BeamPathSelectedIndex = mSrcBeamPathSettings.Count - 1;


      }

      private void LoadApertureList()
      {
         var sourceApertureList = new List<string>();
         var user = new VerifyUser();

         // Display text goes into sourceApertureList and setting codes into
         // mSourceApertureSettings; the stored selection is then applied by code and left as it is
         // if not found.
         SpectConfigSettings.GetApertureChoices(sourceApertureList, mSourceApertureSettings, user.IsVortex);
         mConfigureView.SourceApertureList = sourceApertureList;
         SetApertureInView(mresproservice.SourceApertureSelected);
      }

      private void LoadRamanEmissionApertureList()
      {
         var ramanEmissionApertureList = new List<string>();
         var user = new VerifyUser();
         // Same pairing for the Raman emission aperture, with the stored code applied the same
         // way.
         SpectConfigSettings.GetRamanEmissionApertureChoices(ramanEmissionApertureList, mRamanEmissionApertureSettings, user.IsVortex);
         mConfigureView.RamanEmissionApertureList = ramanEmissionApertureList;
         SetRamanEmissionApertureInView(mresproservice.RamanEmissionApertureSelected);

      }

      private void LoadAttenuatorList()
      {
         var attenuatorList = new List<string>();
         SpectConfigSettings.GetAttenuatorChoices(attenuatorList, mAttenuatorDisplayIndexs);

         if (verifyUser.IsVortex)
         {
            //Vortex v1.0 does not have an attenuator... hide it for Vortex.
            var index = attenuatorList.IndexOf(Resources.NotInstalled);
            // Removing the same index from both lists keeps display entries and setting codes
            // aligned.
            if (index >= 0 && index < attenuatorList.Count)
            {
               attenuatorList.RemoveAt(index);
               mAttenuatorDisplayIndexs.RemoveAt(index);
            }

            // The combo's enabled state is set only here, from whether an attenuator is installed.
            mConfigureView.EnableBeamAttenuatorComboBox = SpectConfigSettings.IsBeamAttenuatorInstalled();
         }

         mConfigureView.AttenuatorList = attenuatorList;
         // With an empty list no selection is set; otherwise an unknown stored attenuator falls
         // back to index 0.
         if (attenuatorList.Count > 0)
         {
            var index = mAttenuatorDisplayIndexs.IndexOf(mresproservice.AttenuatorSelected);
            mConfigureView.AttenuatorSelectedIndex = index == -1 ? 0 : index;
         }
      }
      #endregion

      #region Override IMethodPresenter methods

      /// <summary>
      /// Indexes mSrcBeamPathSettings and mSources directly, so Refresh must have loaded those
      /// lists first; the other lists are read only when the view index is 0 or more, so an empty
      /// selection keeps the service's earlier value.
      /// </summary>
      public override void FormLeave()
        {
            if (!CmdLineParser.ImagingMode)
            {
                // Index 0 stores transmission; any other index stores reflection.
                mresproservice.OpticsMode = 0 == mConfigureView.OpticsModeSelectedIndex ? Resources.MicroscopeTrans : Resources.MicroscopeReflect;
            }
            mresproservice.BeamPathSelected = mSrcBeamPathSettings[mConfigureView.BeamPathSelectedIndex];

            mresproservice.UsingSourceAperture = mConfigureView.UsingSourceAperture;

            if (mConfigureView.SourceApertureSelectedIndex >= 0)
                mresproservice.SourceApertureSelected = mSourceApertureSettings[mConfigureView.SourceApertureSelectedIndex];

            if (mConfigureView.RamanEmissionApertureSelectedIndex >= 0)
                mresproservice.RamanEmissionApertureSelected = mRamanEmissionApertureSettings[mConfigureView.RamanEmissionApertureSelectedIndex];

            mresproservice.IRSourceSelected = mSources[mConfigureView.IRSourceSelectedIndex].position;
            if (mConfigureView.AttenuatorSelectedIndex >= 0)
                mresproservice.AttenuatorSelected = mAttenuatorDisplayIndexs[mConfigureView.AttenuatorSelectedIndex];

            if (mConfigureView.BeamSplitterSelectedIndex >= 0)
                mresproservice.BeamSplitter = mBeamSplitterSettings[mConfigureView.BeamSplitterSelectedIndex];

            mresproservice.MatchAppertureResolutionEnabled = mConfigureView.MatchAppertureResolutionEnabled;

            mresproservice.InsertPolystyeneSample = mConfigureView.InsertPolystyeneSample;
            
            SaveSourcePower();

            // In imaging mode the microscope settings and detector are forced to fixed values
            // whatever the view shows; the "GND" detector is what GeneratePageSummary reports as
            // "Ground".
            if (CmdLineParser.ImagingMode)
            {
                mresproservice.PassThrough = false;
                mresproservice.MicroscopeDetector = "Detector 1";
                mresproservice.AutoCaptureImage = false;
                mresproservice.DetectorSelected = "GND";
            }
            else
            {
                mresproservice.PassThrough = mConfigureView.PassThrough;
                // Index 0 stores MicroscopeDetector1; any other index stores MicroscopeDetector2.
                mresproservice.MicroscopeDetector = 0 == mConfigureView.MicroscopeDetectorSelectedIndex ? Resources.MicroscopeDetector1 : Resources.MicroscopeDetector2;
                mresproservice.AutoCaptureImage = mConfigureView.AutoCaptureImage;
                if (mConfigureView.DetectorSelectedIndex >= 0)
                    mresproservice.DetectorSelected = mDetectors[mConfigureView.DetectorSelectedIndex].position;
            }
        }

      /// <summary>
      /// LoadIRSource runs before LoadBeamSplitterList and LoadDetectorList, so the calculator
      /// update it triggers uses whatever beam splitter and detector indexes the view held before
      /// those lists are reloaded.
      /// </summary>
      public override void Refresh()
        {
            // Any optics mode other than MicroscopeReflect shows index 0.
            mConfigureView.OpticsModeSelectedIndex = mresproservice.OpticsMode == Resources.MicroscopeReflect ? 1 : 0;
            LoadRamanEmissionApertureList();
            LoadApertureList();

            mConfigureView.UsingSourceAperture = mresproservice.UsingSourceAperture;

            mConfigureView.MatchAppertureResolutionEnabled = mresproservice.MatchAppertureResolutionEnabled;
            mConfigureView.InsertPolystyeneSample = mresproservice.InsertPolystyeneSample;
            LoadBeamPathList();
            LoadIRSource();
            LoadSourcePower();
            LoadAttenuatorList();
            LoadBeamSplitterList();
            // Imaging mode clears the detector list instead of loading it, matching the fixed
            // values FormLeave writes.
            if (CmdLineParser.ImagingMode)
            {
                mConfigureView.PassThrough = false;
                mConfigureView.MicroscopeDetectorSelected = "Detector 1";
                mConfigureView.AutoCaptureImage = false;
                mConfigureView.DetectorList = new List<string>();
            }
            else
            {
                mConfigureView.PassThrough = mresproservice.PassThrough;
                // Anything other than MicroscopeDetector1 selects index 1.
                mConfigureView.MicroscopeDetectorSelectedIndex = mresproservice.MicroscopeDetector == Resources.MicroscopeDetector1 ? 0 : 1;
                mConfigureView.AutoCaptureImage = mresproservice.AutoCaptureImage;
                LoadDetectorList();
            }
        }

      private void LoadBeamSplitterList()
      {
         // Names and setting codes are filled in parallel; the names list is then given to the
         // view.
         SpectConfigSettings.GetBeamSplitterChoices(mBeamSplitterNames, mBeamSplitterSettings);

         mConfigureView.BeamSplitterList = mBeamSplitterNames;
         var index = mBeamSplitterSettings.IndexOf(mresproservice.BeamSplitter);
         // An unknown stored beam splitter falls back to the first entry.
         mConfigureView.BeamSplitterSelectedIndex = index == -1 ? 0 : index;
      }
      #endregion

      #region Source Power
      private void LoadSourcePower()
      {
         var sourcePower = mresproservice.SourcePower;
         // Any stored value other than exactly "HIGH" leaves the high power box unchecked.
         mConfigureView.HighSourcePower = sourcePower == "HIGH";
      }

      private static bool SourceTypeIsMidIR(string sourceType)
      {
         return sourceType == "Mid-IR";
      }

      /// <summary>
      /// HIGH is stored only when the box is checked and the selected source's type is "Mid-IR";
      /// every other combination stores MEDIUM.
      /// </summary>
      private void SaveSourcePower()
      {
         var sourceType = mSources[mConfigureView.IRSourceSelectedIndex].type;

         if (mConfigureView.HighSourcePower && SourceTypeIsMidIR(sourceType))
            mresproservice.SourcePower = "HIGH";
         else
            mresproservice.SourcePower = "MEDIUM";
      }

      public void IrSourceChanged()
      {
         //Display power settings only for MidIR if Vortex
         var sourceType = mSources[mConfigureView.IRSourceSelectedIndex].type;
         // Visibility also decides whether GeneratePageSummary adds a source power line.
         mConfigureView.SourcePowerVisible = SourceTypeIsMidIR(sourceType) && verifyUser.IsVortex;
         WriteConfigToUsableScanRangeCalculator();
      }

		public void DetectorChanged()
		{
            // Passes the detector's display name, blank for an uninstalled one, to the mediator
            // before updating the calculator.
            presenterMediator.DetectorChanged(mDetectors[mConfigureView.DetectorSelectedIndex].name);   
            WriteConfigToUsableScanRangeCalculator();
		}

		public void AccessoryChanged(string sampleAccessory)
		{
			// Recomputes from the change notifier's current accessory name rather than from the
			// argument.
			WriteConfigToUsableScanRangeCalculator();
		}

		public override uint HelpId
		{
			get { return FTIRConsts.HelpId.SpectrometerConfigurationPage; }
		}
      #endregion

    /// <summary>
    /// Maps a resolution string to a source aperture code when matching is on, and returns at once
    /// otherwise. Smaller values give larger codes: "1" is not below 0.75 but is below 1.5, so code
    /// "3" is chosen, and "8" gives "0". float.Parse throws FormatException for text that is not a
    /// number.
    /// </summary>
    public void ResolutionChanged(string resolution)
    {
      if (!mConfigureView.MatchAppertureResolutionEnabled)
		{
			return;
		}
        string aperture = "";
        float valueOfResolution = float.Parse(resolution);
        if (valueOfResolution < 0.2 )
        {
			aperture = "7";
        }
        else if (valueOfResolution < 0.4)
        {
			aperture = "6";
        }
        else if (valueOfResolution < 0.75 )
        {
			aperture = "4";
        }
        else if (valueOfResolution < 1.5)
        {
			aperture = "3";
        }
        else if (valueOfResolution < 3.0)
        {
			aperture = "2";
        }
        else if (valueOfResolution < 6.0)
        {
			aperture = "1";
        }
        else if (valueOfResolution >= 6.0)
        {
			aperture = "0";
        }
      // The code takes effect only if it is among the aperture settings loaded by
      // LoadApertureList.
      SetApertureInView(aperture);
    }

    /// <summary>
    /// Selects the aperture whose setting code matches; an unknown code leaves the current
    /// selection in place.
    /// </summary>
    public void SetApertureInView(string aperture)
    {
      var index = mSourceApertureSettings.IndexOf(aperture);
      if (index != -1)
         mConfigureView.SourceApertureSelectedIndex = index;
    }

    public void SetRamanEmissionApertureInView(string aperture)
    {
        var index = mRamanEmissionApertureSettings.IndexOf(aperture);
        if (index != -1)
            mConfigureView.RamanEmissionApertureSelectedIndex = index;
    }

    /// <summary>
    /// Builds the summary from what the view shows, not from the service. Each entry is
    /// "label|value" with the '&amp;' mnemonic markers removed from the label, and section headers
    /// carry a leading "=". The power entry is an empty string when that control is hidden, and the
    /// aperture entry shows the source or Raman aperture according to UsingSourceAperture.
    /// </summary>
    public string GeneratePageSummary()
    {
       // Imaging mode leaves out the microscope control section and reports the detector as
       // "Ground" when the service holds "GND".
       if (CmdLineParser.ImagingMode)
       {
           var powerProvision = "";
           string currentDetector = mConfigureView.Detector;
           if (mresproservice.DetectorSelected == "GND")
           {
              currentDetector = "Ground";
           }
           if (mConfigureView.SourcePowerVisible)
           {
               powerProvision = mConfigureView.SourcePowerLabelText + "|" + mConfigureView.SourcePower;
           }
           return MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary.FormatSummaryPageText(
               MEGlobalConstants.PAGEID_CONFIGURE,
               MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling[
                   MEGlobalConstants.PAGEID_CONFIGURE].title,
               "=" + mConfigureView.InstrumentConfigurationHeaderText,
               mConfigureView.IrSourceLabelText.Replace("&", "") + "|" + mConfigureView.IrSource,
               powerProvision,
               mConfigureView.BeamSplitterLabelText.Replace("&", "") + "|" + mConfigureView.BeamSplitter,
               mConfigureView.BeamPathLabelText.Replace("&", "") + "|" + mConfigureView.BeamPath,
               mConfigureView.DetectorLabelText.Replace("&", "") + "|" + currentDetector,
               mConfigureView.InsertPolystyeneSampleLabelText.Replace("&", "") + "|" + mConfigureView.InsertPolystyeneSample,
               "=" + mConfigureView.ApertureHeaderText,
               (mConfigureView.UsingSourceAperture ? Resources.SourceApertureLabelText : Resources.SourceApertureLabelFIR) + "|" +
               (mConfigureView.UsingSourceAperture ? mConfigureView.SourceAperture : mConfigureView.RamanAperture), 
               mConfigureView.BeamAttenuatorLabelText.Replace("&", "") + "|" + mConfigureView.BeamAttenuator
               );
       }
       else
       {
           var sourcePower = "";
           if (mConfigureView.SourcePowerVisible)
           {
               sourcePower = mConfigureView.SourcePowerLabelText + "|" + mConfigureView.SourcePower;
           }
           return MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary.FormatSummaryPageText(
               MEGlobalConstants.PAGEID_CONFIGURE,
               MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling[
                   MEGlobalConstants.PAGEID_CONFIGURE].title,
               "=" + mConfigureView.InstrumentConfigurationHeaderText,
               mConfigureView.IrSourceLabelText.Replace("&", "") + "|" + mConfigureView.IrSource,
               sourcePower,
               mConfigureView.BeamSplitterLabelText.Replace("&", "") + "|" + mConfigureView.BeamSplitter,
               mConfigureView.BeamPathLabelText.Replace("&", "") + "|" + mConfigureView.BeamPath,
               mConfigureView.DetectorLabelText.Replace("&", "") + "|" + mConfigureView.Detector,
               mConfigureView.InsertPolystyeneSampleLabelText.Replace("&", "") + "|" + mConfigureView.InsertPolystyeneSample,
               "=" + mConfigureView.ApertureHeaderText,
               (mConfigureView.UsingSourceAperture ? Resources.SourceApertureLabelText : Resources.SourceApertureLabelFIR) + "|" +
               (mConfigureView.UsingSourceAperture ? mConfigureView.SourceAperture : mConfigureView.RamanAperture),
               mConfigureView.BeamAttenuatorLabelText.Replace("&", "") + "|" + mConfigureView.BeamAttenuator,
               "=" + mConfigureView.MicroscopeControlHeaderText,
               mConfigureView.PassThroughCheckBoxText.Replace("&", "") + "|" + mConfigureView.PassThrough,
               mConfigureView.MicroscopeDetectorPositionLabelText.Replace("&", "") + "|" +
               mConfigureView.MicroscopeDetectorSelected,
               mConfigureView.opticsModeLabelText.Replace("&", "") + "|" + mConfigureView.MicroscopeOpticsModeSelected,
               mConfigureView.AutoCaptureImageCheckBoxText.Replace("&", "") + "|" + mConfigureView.AutoCaptureImage
               );
       }
    }

    public void BeamSplitterChanged()
    {
       WriteConfigToUsableScanRangeCalculator();
    }

    /// <summary>
    /// Writes each component only when it has a selection, index 0 or more, and the accessory only
    /// when its name is non-empty, so a missing choice leaves the calculator's earlier value. It
    /// reads display names from mSources, mBeamSplitterNames and mDetectors, so each list must
    /// already be loaded.
    /// </summary>
    private void WriteConfigToUsableScanRangeCalculator()
    {
       if (mConfigureView.IRSourceSelectedIndex >= 0)
       {
          mresproservice.usableScanRangeCalculator[ScanRangeCalculatorComponent.Source] =
             mSources[mConfigureView.IRSourceSelectedIndex].name;
       }


       if (mConfigureView.BeamSplitterSelectedIndex >= 0)
       {
          mresproservice.usableScanRangeCalculator[ScanRangeCalculatorComponent.BeamSplitter] =
             mBeamSplitterNames[mConfigureView.BeamSplitterSelectedIndex];
       }

       if (mConfigureView.DetectorSelectedIndex >= 0)
       {
          mresproservice.usableScanRangeCalculator[ScanRangeCalculatorComponent.Detector] =
             mDetectors[mConfigureView.DetectorSelectedIndex].name;
       }


       if (mTalkToResPro.TheChangeNotifier.SampleCompartmentAccessoryName.Length > 0)
       {
          mresproservice.usableScanRangeCalculator[ScanRangeCalculatorComponent.SampleCompartmentAccessory] =
             mTalkToResPro.TheChangeNotifier.SampleCompartmentAccessoryName;
       }
    }

    /// <summary>
    /// Re-applies the mapping with the service's current resolution; when the box is now unchecked,
    /// ResolutionChanged returns at once and the aperture chosen earlier stays.
    /// </summary>
    public void MatchApertureToResCheckBoxCheckedChanged()
    {
      ResolutionChanged(mresproservice.Resolution);
    }
  }
}
