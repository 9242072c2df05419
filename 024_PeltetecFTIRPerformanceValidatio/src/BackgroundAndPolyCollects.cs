/*
 * Provides the collection step for tests that take one background scan and then a series of sample
 * scans with the flipper moved in. Collect prompts the user to empty the compartment, scans the
 * background, prompts the user to fill it, and then scans mNumberofScans times. PostCollect runs
 * Calculate and always ends by prompting the user to empty the compartment again, while derived
 * classes supply the spectrum names.
 */
using System;
using System.Windows.Forms;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public abstract class BackgroundAndPolyCollects : NominalPeaks
    {
        /// <summary>
        /// Count of sample scans; it stays zero unless a derived constructor sets it, and with zero
        /// no sample scan runs.
        /// </summary>
        protected int mNumberofScans;

        protected abstract string NameBackground();
        protected abstract string NameCell( int groupnumber );

        protected override void Collect()
        {
            try
            {
                DoPrompt( EmptySampleCompartmentMessage() );
                DoBackgroundScan();
                DoPrompt( FillSampleCompartmentMessage() );
                DoSampleScan();
            }
            catch ( Exception ex )
            {
                logger.ErrorException( "DoCollect", ex );
                throw;
            }
        }

        protected virtual void DoBackgroundScan()
        {
            if ( !mStopTest )
            {
                mStdDoc.Background( mScan, "CURRENT" );
                // The stop flag is checked again after the scan, so a stop requested during the
                // background scan leaves the spectrum unnamed.
                if ( !mStopTest )
                {
                    WinIRPro.ISpectrum Spect = (WinIRPro.ISpectrum)mStdDoc.Spectrum;
                    Spect.Name = NameBackground();
                }
            }
        }

        protected virtual void DoSampleScan()
        {
            try
            {
                // Scan n is named NameCell(n), with n counting from 0; each pass checks the stop
                // flag, so a stop skips the remaining scans.
                for ( int n = 0; n < mNumberofScans; n++ )
                {
                    if ( !mStopTest )
                    {
                        PolyFlipperIn( true );
                        mStdDoc.Scan( mScan );
                        if ( !mStopTest )
                        {
                            mStdDoc.Spectrum.Name = NameCell( n );
                        }
                    }
                }
            }
            finally
            {
                // Runs even when a scan throws or the test is stopped, so the flipper is always
                // moved back out.
                PolyFlipperIn( false );
            }
        }

        protected virtual MeasurementEventArgs FillSampleCompartmentMessage()
        {
            return new MeasurementEventArgs( Resources._Polystyrene_Message,
                Resources._AccuracyAndPrecision );
        }

        protected virtual MeasurementEventArgs EmptySampleCompartmentMessage()
        {
            return new MeasurementEventArgs( Resources._EmptySampleCompartmentText,
                Resources._AccuracyAndPrecision );
        }

        protected override void PostCollect()
        {
            try
            {
                // The closing prompt sits in finally, so it appears even when Calculate throws.
                Calculate();
            }
            finally
            {
                MeasurementEventArgs e = new MeasurementEventArgs( Resources._EmptySampleCompartmentText, Resources._AccuracyAndPrecision );
                DoPrompt( e );
            }
        }
    }
}
