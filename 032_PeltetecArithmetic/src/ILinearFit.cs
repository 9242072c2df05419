using System;

namespace DalriVio.Dodo.Shared
{
	/// <summary>
	/// A least-squares fit y = sum(c_i x_i) (+ offset), built up point by point.
	/// </summary>
	public interface ILinearFit
	{
		void AddPoint(double dYValue, double[] pdXData);
		void AddPoint(double dYValue, double[] pdXData, double dWeight);
		bool CalculateFit();
		double GetCoefficient(ulong ulIndex);
		double GetIntercept();
	}
}
