/*
 * Moves the settings of a multi-scan method page between a scan service, which keeps times in
 * seconds, and a view that shows them in seconds or minutes. Refresh loads the service values into
 * the view, and FormLeave writes the view back into the service. A change to the initial delay
 * goes out through a mediator in seconds, and the mediator's event sets the view again through
 * SetInitialDelayInView. GeneratePageSummary builds the summary text from the view's label and
 * value texts.
 */
using System;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.Common.MethodEditorInterfaces;
using Peltetec.FTIR.ResproInterfaces;
using FTIRConsts = Peltetec.FTIR.TalkToResPro.FTIRConsts;
using Peltetec.FTIRPresentation.CommonLib;

namespace Peltetec.FTIR.FTIRPresentation
{
    public class MultiScanPresenter : MethodEditorPresenterBase, IMakePageSummary, IUpdateSummaryPageHtml
    {
        private readonly IMultiScanView mMultiScanView;
        private readonly IScanResproService mScanService;

        /// <summary>
        /// Mediator got from PresenterMediator.Create(); the constructor subscribes
        /// SetInitialDelayInView to its OnInitialDelayChanged event.
        /// </summary>
        private readonly PresenterMediator presenterMediator = PresenterMediator.Create();

        /// <summary>
        /// The page sub-view form1 goes to the base class, and the multi-scan view and scan service
        /// are kept for the page's own logic.
        /// </summary>
        public MultiScanPresenter(IMultiScanView form, IScanResproService scanService, IMethodSubPageView form1)
            : base(form1)
        {
            mMultiScanView = form;
            mScanService = scanService;

            presenterMediator.OnInitialDelayChanged += SetInitialDelayInView;
        }

        public override void Refresh()
        {
            double timeInSec = mScanService.TimeResolution;
            TIME_UNIT Unit = TIME_UNIT.Seconds;
            // Service times over 300 seconds are shown in minutes, for example 450 s becomes 7.5
            // Minutes.
            ConvertToMinutesIfTimeTooLong(ref timeInSec, ref Unit);

            mMultiScanView.TimeResolution = timeInSec;
            mMultiScanView.TimeResolutionTimeUnit = Unit;

            SetInitialDelayInView(mScanService.InitialDelay);

            int noOfSpectra = mScanService.NoOfSpectraToCollect;
            // A count of zero or below is shown as 1, so the view never shows fewer than one
            // spectrum.
            if (noOfSpectra < 1)
                noOfSpectra = 1;
            mMultiScanView.NoOfSpectraToCollect = noOfSpectra;

            // if it is set to 1, we still need to set it back because it is a singlescan
            if (mMultiScanView.NoOfSpectraToCollect > 1)
                mMultiScanView.MultiScanChecked = true;
            else
                mMultiScanView.MultiScanChecked = false;

        }

        public override void FormLeave()
        {
            // An unchecked box means a single scan, so the service count is forced to 1 whatever
            // number the view holds.
            if (mMultiScanView.MultiScanChecked)
            {
                mScanService.NoOfSpectraToCollect = mMultiScanView.NoOfSpectraToCollect;
            }
            else
            {
                mScanService.NoOfSpectraToCollect = 1;
            }
            // For a single scan the early return leaves the service's InitialDelay and
            // TimeResolution as they were.
            if (mScanService.NoOfSpectraToCollect == 1)
            {
                return;
            }
            // Minute values are turned back into seconds, for example 2.5 Minutes is stored as
            // 150.
            mScanService.InitialDelay = GetTimeInSeconds(mMultiScanView.InitialDelay, mMultiScanView.InitialDelayTimeUnit);
            mScanService.TimeResolution = GetTimeInSeconds(mMultiScanView.TimeResolution, mMultiScanView.TimeResolutionTimeUnit);
        }

        public override uint HelpId
        {
            // The help id is the slow-kinetics page constant cast to uint.
            get { return (uint)FTIRConsts.HelpId.SlowKineticsPage; }
        }

        /// <summary>
        /// Only Minutes is scaled by 60; any other unit returns the value unchanged.
        /// </summary>
        private static double GetTimeInSeconds(double time, TIME_UNIT unit)
        {
            if (unit == TIME_UNIT.Minutes)
            {
                time *= 60;
            }
            return time;
        }

        /// <summary>
        /// The test is strict, so exactly 300 s stays in Seconds, while 301 s becomes about 5.02
        /// Minutes; unit is always overwritten, whatever value the caller passed in.
        /// </summary>
        private static void ConvertToMinutesIfTimeTooLong(ref double timeInSeconds, ref TIME_UNIT unit)
        {
            //PRB0042606-spectrometer time-out for long initial delays
            if (timeInSeconds > 300)  //more than 5 minutes
            {
                timeInSeconds = timeInSeconds / 60;
                unit = TIME_UNIT.Minutes;
            }
            else  //in seconds
            {
                unit = TIME_UNIT.Seconds;
            }
        }

        #region IMakePageSummary

        public string GeneratePageSummary()
        {
            ////Error (correct print) case: 
            ////Multiscan: Yes
            ////No. of Spectra to Collect: 4
            ////Initial Delay: 15  Seconds
            ////Time Resolution: 15  Seconds

            ////Error case correction:
            ////Multiscan: Single Scan
            ////No. of Spectra to Collect: 1

            if (mMultiScanView.MultiScanChecked)
            {
                // Each summary line is a '|'-joined label, value and, for times, unit text, with
                // '&' removed from each label.
                return MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary.FormatSummaryPageText(MEGlobalConstants.PAGEID_MULTISCAN, MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling[MEGlobalConstants.PAGEID_MULTISCAN].title, mMultiScanView.MultiScanCbxText.Replace("&", "") + "|" + Properties.Resources.Yes,
                    mMultiScanView.numberOfSpectraLabelText.Replace("&", "") + '|' + mMultiScanView.noOfSpectraToCollectText,
                    mMultiScanView.initialDelayLabelText.Replace("&", "") + '|' + mMultiScanView.InitialDelaySpinText + '|' + mMultiScanView.InitialDelayUnitsCboText,
                    mMultiScanView.timeResolutionLabelText.Replace("&", "") + '|' + mMultiScanView.timeResolutionText + '|' + mMultiScanView.TimeResolutionUnitText);
            }
            // A single scan gives only the checkbox line with No, and leaves out the count and
            // both times.
            return MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary.FormatSummaryPageText(MEGlobalConstants.PAGEID_MULTISCAN, MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling[MEGlobalConstants.PAGEID_MULTISCAN].title, mMultiScanView.MultiScanCbxText + "|" + Properties.Resources.No);
        }

        #endregion

        public void OnInitialDelayChanged()
        {
            // The delay is turned into seconds before it goes to the mediator, so listeners always
            // get seconds.
            double time = GetTimeInSeconds(mMultiScanView.InitialDelay, mMultiScanView.InitialDelayTimeUnit);
            presenterMediator.InitialDelayChanged(time);
        }

        private void SetInitialDelayInView(double time)
        {
            TIME_UNIT Unit = TIME_UNIT.Seconds;
            // Uses the same 300-second rule as Refresh, so a delay set through the mediator is
            // shown in the same unit as one loaded from the service.
            ConvertToMinutesIfTimeTooLong(ref time, ref Unit);

            mMultiScanView.InitialDelayTimeUnit = Unit;
            mMultiScanView.InitialDelay = time;
        }

        /// <summary>The page shows no summary of its own; its text goes into the summary pages.</summary>
        public void UpdateSummaryText(string htmlCode)
        {
        }
    }
}
