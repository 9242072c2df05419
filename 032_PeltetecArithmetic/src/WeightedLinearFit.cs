using System;

namespace Peltetec.Arithmetic
{
	/// <summary>
	/// Weighted least-squares fit: each point is added with AddPoint(y, x, weight), and the fit
	/// minimises the sum of weight * residual^2.
	/// </summary>
	public class WeightedLinearFit : LinearFit
	{
		public WeightedLinearFit(ulong ulNumVariables, bool calculateAnOffset)
			: base(ulNumVariables, calculateAnOffset)
		{
		}
	}
}
