using System;
using System.Collections.Generic;
using DalriVio.Interfaces;

namespace DalriVio.EIE
{
	/// <summary>
	/// The EieModel produces a prediction of the effect of an interferent on
	/// a target atom at a fixed target atom concentration (and fixed pressure,
	/// temperature and plasma power). It is initialized (calibrated) at zero
	/// which means no measurement of the effect of any interferents. After being
	/// provided one or more enhancements due to known interferents, subsequent
	/// calls to PredictEnhancement will give an estimate of the effect of known 
	/// or unknown interferents for the next state.
	/// 
	///    The model is conservative in its thermal and stochastic effects. At low
	/// concentrations, it assumes other atoms have negligible effect on sputter
	/// yield and thermal energy. It only uses first principles to normalize the
	/// shape and magnitude of the curve (a rational linear response function). It 
	/// uses no first-principles model of the CVI atom sputter yield, excitation
	/// or relaxation.
	///    It assumes that at any given target concentration, the amount any percent
	/// of an interferent decreases the emission of the CVI atom is independent of 
	/// the lab conditions  (pressure, temperature, plasma power). So the response 
	/// for a given interferent and concentration is the sum of all of the partial 
	/// individual responses for the atoms currently in the field of view.
	/// 
	///    See DalriVio.EIE
	/// </summary>
	public class EieModel: IEieModel
	{
		/// <summary>
		/// Keyed by interferent object equality. A curve is created on first use, so querying an
		/// unknown interferent adds an unfitted entry.
		/// </summary>
		private readonly Dictionary<object, EieCurve> interferentCurves = new Dictionary<object, EieCurve>();

		private double biggestEnhancement = 0.0;
		private object biggestInterferent = null;

		/// <summary>
		/// A curve with no measurements fits a = b = 0, which predicts an enhancement of 1.
		/// </summary>
		public double PredictEnhancement(Object interferent, double interferentConc)
		{
			var thisInterCurve = GetCurve(interferent);
			return thisInterCurve.PredictEnhancement(interferentConc);
		}

		// This struct pairs an interferent with its concentration in a mixture.
		public struct InterferentConc
		{
			public Object Interferent;
			public double Conc;
			public InterferentConc(Object interferent, double interferentConc) 
			{ 
				Interferent = interferent;
				Conc = interferentConc;
			}
		}

		// This version of the predict enhancements lets you build up a mixture of interferents and give the estimate of the effect to the target
		// element for that given effect.
		public double PredictEnhancement(params InterferentConc[] args)
		{
			// Each interferent's enhancement is converted to an equivalent concentration of the
			// reference interferent. These are summed, and the total goes through the reference
			// curve.
			double cviConc = 0.0;

			// The reference is the interferent with the largest single enhancement seen. Before
			// any measurement, biggestInterferent is null, and an unfitted curve predicts an enhancement of 1.
			if (biggestInterferent == null)
				return 1.0;
			var bigCurve = GetCurve(biggestInterferent);

			foreach (var pair in args)
			{
				var thisInterCurve = GetCurve(pair.Interferent);

				// How much would this interferent at this concentration cost in terms of enhancement if only it and the target were present
				var contribution = thisInterCurve.PredictEnhancement(pair.Conc);

				// Convert this given target CVI effect to a vacuum-free, interferent-free target concentration, and add it to the total we will use
				cviConc += bigCurve.ConcFromEnhancement(contribution);
			}

			// Now that we know how much target concentrate is in the system, we can use our model and first-principles to apply it to
			// the composite making up the real mixture
			return bigCurve.PredictEnhancement(cviConc);
		}

		public double ConcFromEnhancement(Object interferent, double enhancement)
		{
			var thisInterCurve = GetCurve(interferent);
			return thisInterCurve.ConcFromEnhancement(enhancement);
		}

		/// <summary>
		/// Update the model based on the current, measured signal value. This both allows us to improve our model over time, and to
		/// predict the next reading with a better and better understanding of the effect of each sample's recipe.
		/// </summary>
		public bool AddEnhancementMeasurement(double enhancement, object interferent, double interferentConc)
		{
			var thisInterCurve = GetCurve(interferent);

			// Fit and handle negative doped detections; a rejected one leaves the model unchanged
			if (!thisInterCurve.AddEnhancementMeasurement(enhancement, interferentConc))
				return false;

			// Always take the max over the history of the EIE model, to avoid sudden larger jumps in calibration.
			if (enhancement > biggestEnhancement)
			{
				biggestEnhancement = enhancement;
				biggestInterferent = interferent;
			}
			return true;
		}

		// Convenience method to access the curve for the type of sample observerd and to auto-create one if this model didn't know about it before.
		private EieCurve GetCurve(object interferent)
		{
			EieCurve thisInterCurve;
			if (!interferentCurves.TryGetValue(interferent, out thisInterCurve))
			{
				interferentCurves.Add(interferent, new EieCurve());
				thisInterCurve = interferentCurves[interferent];
			}
			return thisInterCurve;
		}
	}
}
