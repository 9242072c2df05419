/*
 * Shared state for minimization searches. Derived searches read the objective through searchInfo,
 * count evaluations against EvaluationLimit (default 10000) and record BestObjectiveValueFound,
 * which starts at positive infinity.
 */
using System;

namespace DalriVio.Utilities
{
	public class MinimizationSearchBase
	{
		protected IMinimizationSearchInfo searchInfo;

		public double BestObjectiveValueFound { get; protected set; }
		public int EvaluationCount { get; protected set; }
		public int EvaluationLimit { get; set; }

		public MinimizationSearchBase(IMinimizationSearchInfo searchInfo)
		{
			this.searchInfo = searchInfo;
			BestObjectiveValueFound = Double.PositiveInfinity;
			EvaluationLimit = 10000;
		}

		/// <summary>
		/// Adapts a bare objective delegate to the search-info interface, so that constructors can
		/// accept either form.
		/// </summary>
		protected class MinSearchInfo : IMinimizationSearchInfo
		{
			private readonly SearchObjectiveFunction userFunction;

			public MinSearchInfo(SearchObjectiveFunction userFunction)
			{
				this.userFunction = userFunction;
			}

			public double ObjectiveFunction(double[] parameterArray)
			{
				return userFunction(parameterArray);
			}
		}
	}
}
