using System;
using DalriVio.Interfaces;

namespace DalriVio.Utilities{
	/// <summary>
	/// Searching a single-variable (exactly one parameter) problem for a minimum using the Golden Section search.
	/// Does not require a derivative.
	/// </summary>
	public class GoldenSectionSearch : MinimizationSearchBase, IMinimizationSearch
	{
		private double minParamValue;
		private double maxParamValue;
		private double paramTolerance;
		protected int paramCount = 0;

		// Generally works for unimodal function f()
		public GoldenSectionSearch(IMinimizationSearchInfo searchInfo)
			: base(searchInfo)
		{
		}

		public GoldenSectionSearch(SearchObjectiveFunction evaluator)
			: this(new MinSearchInfo(evaluator))
		{
		}

		/// <summary>
		/// there is exactly one parameter for a golden section search.
		/// </summary>
		/// <param name="minValue"> minimum value parameter to search </param>
		/// <param name="maxValue"> maximum value parameter to search </param>
		/// <param name="tolerance"> when the intervals of minValue or maxValue get this small, stop searching</param>
		public void AddParameter(double minValue, double maxValue, double tolerance)
		{
			// A second call throws. Calling Optimize without any call uses a range of 0 to 0.
			if (paramCount > 0)
				throw new ResearchInvalidOperationException("GoldenSectionSearch only supports single parameter searching.");
			paramCount++;

			minParamValue = minValue;
			maxParamValue = maxValue;
			paramTolerance = tolerance;
		}

		/// <summary>
		/// Do the golden section search.
		/// </summary>
		/// <returns> Final parameter values, an array of one value for optimal x.</returns>
		public double[] Optimize()
		{
			EvaluationCount = 0;

			double phi = (1 + Math.Sqrt(5)) / 2.0;
			var searchPoints = new double[3];
			var searchValues = new double[3];

			// Initialization
			searchPoints[0] = minParamValue;
			searchPoints[2] = maxParamValue;
			// Splits the bracket at the golden ratio, about 0.382 of the way from the minimum.
			// Example: range 0..1 gives 0.382.
			searchPoints[1] = ((phi * searchPoints[0]) + searchPoints[2]) / (1 + phi);
			for (int i = 0; i < searchPoints.Length; i++)
			{
				searchValues[i] = GetUserFunction(searchPoints[i]);
				EvaluationCount++;
			}

			// "Run" the actual search
			do
			{
				int pos;
				// Reflects the centre across the bracket midpoint, so the new probe sits
				// symmetrically in the larger section.
				double x = searchPoints[2] + searchPoints[0] - searchPoints[1];
				double fx = GetUserFunction(x);
				EvaluationCount++;

				if (fx < searchValues[1])
				{
					// New center point found--bring in side points
					pos = (x > searchPoints[1]) ? 0 : 2;
					searchPoints[pos] = searchPoints[1];
					searchValues[pos] = searchValues[1];
					searchPoints[1] = x;
					searchValues[1] = fx;
					// Set only when the centre improves. The initial centre value is never
					// recorded here.
					BestObjectiveValueFound = fx;
				}
				else
				{
					// Replace one outside point with the new point
					pos = (x > searchPoints[1]) ? 2 : 0;
					searchPoints[pos] = x;
					searchValues[pos] = fx;
				}

				// Terminate when the range of one of our axes has gotten small enough
				if ((searchPoints[2] - searchPoints[0]) <= paramTolerance)
				{
					break;
				}
			} while (EvaluationCount < EvaluationLimit);

			return new[] { searchPoints[1] };
		}

		private double GetUserFunction(double searchX)
		{
			return searchInfo.ObjectiveFunction(new[] { searchX });
		}
	}
}
