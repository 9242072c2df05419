using DalriVio.EIE;

namespace DalriVio.Interfaces
{
	/// <summary>
	/// Interface for implementing model to predict and use enhancement
	/// effects of analytes on each other in an Enhancement of Ionisation
	/// Efficiency (EIE) spctrometry experiment.
	/// </summary>
    public interface IEieModel
    {
		/// <summary>
		/// The interferent is an untyped key to the model's measurements.
		/// </summary>
		double PredictEnhancement(object interferent, double interferentConc);

		double PredictEnhancement(params EieModel.InterferentConc[] args);

		double ConcFromEnhancement(object interferent, double enhancement);

		/// <summary>
		/// A false return means the measurement was not accepted.
		/// </summary>
		bool AddEnhancementMeasurement(double enhancement, object interferent, double interferentConc);
	}
}
