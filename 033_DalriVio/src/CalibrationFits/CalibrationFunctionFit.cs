using System;
using System.Collections.Generic;
using System.Linq;
using Peltetec.Arithmetic;
using DalriVio.Dodo.Shared;
using DalriVio.Interfaces;

namespace DalriVio.CalibrationFits
{
    /// <summary>
    /// Points accumulate through Add*Point, and Fit then sets Status. Conversions and ranges throw
    /// until Status is Successful.
    /// </summary>
    public abstract class CalibrationFunctionFit : ICalibrationFunctionFit
    {
        private int blankIndex = -1;
        protected double[] coefficients;
        protected readonly List<double> concentrations = new List<double>();
        protected readonly List<double> intensities = new List<double>();
        protected readonly List<double> intensitySDs = new List<double>();
        protected double maxConcentration;
        protected double maxFittedIntensity;
        protected double minConcentration;
        protected double minFittedIntensity;

        protected CalibrationFunctionFit()
        {
            Status = CalibrationFunctionStatus.NotAttempted;
        }

        /// <summary>
        ///     The minimum count of points to be added.
        /// </summary>
        public abstract int MinimumPointCount { get; }

        /// <summary>
        ///     Adds a blank point to the fit.
        /// </summary>
        /// <param name="intensity">The intensity represented by the point.</param>
        /// <param name="intensitySD">The standard deviation of the intensity of the point.</param>
        public virtual void AddBlankPoint(double intensity, double intensitySD)
        {
            // The blank's index is recorded before the add, so it points at the point about to be
            // appended.
            blankIndex = concentrations.Count;
            AddCalibrationPoint(0.0, intensity, intensitySD);
        }

        /// <summary>
        ///     Gets whether the fit has finished fitting a correct curve.
        /// </summary>
        /// <value><c>true</c> if is fitted; otherwise, <c>false</c>.</value>
        public bool IsFitted
        {
            get { return Status == CalibrationFunctionStatus.Successful; }
        }

        /// <summary>
        ///     Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public CalibrationFunctionStatus Status { get; protected set; }

        /// <summary>
        ///     Adds a calibration sample point.
        /// </summary>
        /// <param name="concentration">The concentration of the sample.</param>
        /// <param name="intensity">Intensity of the sample.</param>
        /// <param name="intensitySD">The standard deviation associated with the sample.</param>
        public virtual void AddCalibrationPoint(double concentration, double intensity, double intensitySD)
        {
            // Any new point invalidates an earlier fit until Fit runs again.
            Status = CalibrationFunctionStatus.NotAttempted;
            concentrations.Add(concentration);
            intensities.Add(intensity);
            intensitySDs.Add(intensitySD);
        }

        /// <summary>
        ///     Begins fitting the calibration curve.
        /// </summary>
        public void Fit()
        {
            if (concentrations.Count < MinimumPointCount)
            {
                Status = CalibrationFunctionStatus.NotEnoughPoints;
                return;
            }
            // FitCurve must set Status to Successful for the range fields below to be filled.
            FitCurve();
            if (IsFitted)
            {
                minConcentration = concentrations.MinInArray();
                maxConcentration = concentrations.MaxInArray();
                // ConvertToIntensity is called while min and max are already set. Subclasses use
                // them to clamp, and at these exact bounds no extrapolation applies.
                minFittedIntensity = ConvertToIntensity(minConcentration);
                maxFittedIntensity = ConvertToIntensity(maxConcentration);
            }
        }

        /// <summary>
        ///     Gets a string containing the fitted equation for fitting display.
        /// </summary>
        /// <returns>The equation string.</returns>
        public abstract string GetEquationString(IFormatProvider fmtProvider);

        protected abstract void FitCurve();
        private void CheckFitted()
        {
            if (!IsFitted)
            {
                throw new ResearchInvalidOperationException("Calibration coefficients have not yet been fitted.");
            }
        }

        public double[] GetCoefficients()
        {
            CheckFitted();
            return coefficients;
        }

        public double ConvertToConcentration(double intensity)
        {
            CheckFitted();
            return ToConcentration(intensity);
        }

        protected abstract double ToConcentration(double intensity);

        public virtual double ConvertToIntensity(double concentration)
        {
            CheckFitted();
            return ToIntensity(concentration);
        }

        protected abstract double ToIntensity(double concentration);

        /// <summary>
        ///     Gets the smallest concentration of points used to calibrate.
        /// </summary>
        public virtual double MinConcentration
        {
            get
            {
                CheckFitted();
                return minConcentration;
            }
        }

        /// <summary>
        ///     Gets the largest concentration of points used to calibrate.
        /// </summary>
        public virtual double MaxConcentration
        {
            get
            {
                CheckFitted();
                return maxConcentration;
            }
        }

        /// <summary>
        ///     Gets the intensity resulting from the point representing the smallest concentration of points used to calibrate.
        /// </summary>
        public double MinFittedIntensity
        {
            get
            {
                CheckFitted();
                return minFittedIntensity;
            }
        }

        /// <summary>
        ///     Gets the intensity resulting from the point representing the largest concentration of points used to calibrate.
        /// </summary>
        public double MaxFittedIntensity
        {
            get
            {
                CheckFitted();
                return maxFittedIntensity;
            }
        }

        /// <summary>
        /// This only recognises linear (2) and quadratic (3) coefficient arrays. Rational fits also
        /// have 3 coefficients and would be treated as quadratic here.
        /// </summary>
        public double GetGradientAtConcentration(double concentration)
        {
            switch (coefficients.Length)
            {
                case 2:
                    return coefficients[1];
                case 3:
                    return 2 * coefficients[2] * concentration + coefficients[1];
            }
            throw new ArgumentException("Can't tell what kind of curve it is.");
        }

        protected double GetBlankIntensity()
        {
            // Without an explicit blank, the first point at concentration exactly 0 is used. If
            // there is none, the blank intensity is 0.
            if(blankIndex < 0)
                blankIndex = concentrations.IndexOf(0);
            return blankIndex < 0 ? 0 : intensities[blankIndex];
        }

        protected bool FitAndCheck(ILinearFit fit)
        {
            if (!fit.CalculateFit())
            {
                Status = CalibrationFunctionStatus.NotEnoughDifferentConcentrations;
                return false;
            }

            return true;
        }

        protected double[] WithNoWeights()
        {
            return Enumerable.Repeat(1.0, intensitySDs.Count).ToArray();
        }

        protected double[] WithWeights()
        {
            // Weights are 1/SD. When every SD is 0, the SD is taken as 1% of intensity above
            // min(0, smallest intensity).
            double min;
            var result = new double[intensitySDs.Count];
            var dev = intensitySDs.ToArray();
            var max = intensitySDs.MaxInArray();
            if (max == 0)
            {
                min = Math.Min(0, intensities.MinInArray());
                for (var i = 0; i < intensitySDs.Count; i++)
                    dev[i] = (intensities[i] - min)*.01;
            }
            // Points with non-positive deviation get the weight of the smallest positive
            // deviation, which avoids division by zero.
            min = dev.MaxInArray();
            for (var i = 0; i < dev.Length; i++)
                if (dev[i] > 0)
                    min = Math.Min(min, dev[i]);
            for (var i = 0; i < dev.Length; i++)
                result[i] = dev[i] <= 0 ? 1/min : 1/dev[i];
            return result;
        }
    }
}
