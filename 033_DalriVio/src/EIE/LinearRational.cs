namespace DalriVio.EIE
{
	/// <summary>
	/// This is the model we came up with to describe the effect of writing a trace element or byproduct
	/// with an atom at a fixed conccentration to the plasma. The idea is that as the dopant 
	/// concentration gets low, it has little effect on the local removal-deposition-removal rate of
	/// the CVI atom (roughly we'll assume an almost linear increase), and that as the dopant 
	/// concentration gets high, we have a saturation effect of fewer and fewer CVIs to react with
	/// and so the fraction of the total enhancement due to increasing dopant concentration falls 
	/// off to very little useful gain.
	/// </summary>
	public class LinearRational
	{
		private readonly double a;
		private readonly double b;
		public LinearRational(double a, double b) { this.a = a; this.b = b; }

		/// <summary>
		/// Enhancement that would be seen if this curve and variables were at the state represented
		/// by this function.
		/// </summary>
		/// <param name="x">Atoms of unit effect interferent per atom of unit CVI concentrate</param>
		/// <returns>Predicted emission from target elemental atom for that interferent/target concentrate ratio</returns>
		public double Function(double x) { return (1 + a*x) / (1 + b*x); }

		/// <summary>
		/// Interferent/CVI concentration required to reach a given prediction of science interest
		/// </summary>
		/// <param name="y">Interest in predicting doped CVI/dopeless CVI, 1.0 means now effect from interferent</param>
		/// <returns>Atoms of unit effect interferent per atom of unit CVI concentrate to meet this effect</returns>
		public double InverseFunction(double y) { return (y-1)/(a-(b*y)); }
	}
}
