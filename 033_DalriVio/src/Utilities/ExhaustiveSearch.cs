using System;
using System.Collections.Generic;
using System.Linq;
using DalriVio.Interfaces;

namespace DalriVio.Utilities
{
    /// <summary>
    ///     Finds minima of a function by exhaustively stepping through all combinations of user-defined bounded parameters
    ///     within user-defined tolerances.
    ///     Works for functions of an arbitrary number of parameters and does not require derivatives.
    /// </summary>
    public class ExhaustiveSearch : IMinimizationSearch
    {
        private double[] bestParameters;
        /// <summary>
        /// The objective is called once for every grid combination, so cost is the product of the
        /// step counts of all parameters.
        /// </summary>
        private readonly SearchObjectiveFunction userFunction;

        public ExhaustiveSearch(SearchObjectiveFunction evaluator)
        {
            userFunction = evaluator;
            BestObjectiveValueFound = Double.PositiveInfinity;
        }

        /// <summary>
        ///     Gets the best value found by the function provided.
        /// </summary>
        /// <value>The best objective value found.</value>
        public double BestObjectiveValueFound { get; private set; }

        /// <summary>
        ///     Adds a bounded parameter to be optimized.
        /// </summary>
        /// <param name="minValue">The smallest value of the parameter to test.</param>
        /// <param name="maxValue">The largest value of the parameter to test.</param>
        /// <param name="tolerance">The step size to use to cover the range between minValue and maxValue.</param>
        public void AddParameter(double minValue, double maxValue, double tolerance)
        {
            parameters.Add(new SearchParameter {Min = minValue, Max = maxValue, Tolerance = tolerance});
        }

        /// <summary>
        ///     Performs the exhaustive search and returns the parameter values found to minimize the objective value.
        /// </summary>
        /// <returns>The optimized parameter values.</returns>
        public double[] Optimize()
        {
            // The best value is reset per run, but bestParameters is not. It stays null until some
            // result beats +∞, for example when every result is NaN.
            BestObjectiveValueFound = Double.PositiveInfinity;
            // Calling Optimize with no parameters added throws on the index lookup.
            OptimizeParameter(0, new double[0]);
            return bestParameters;
        }

        private void OptimizeParameter(int paramNumber, IEnumerable<double> testParams)
        {
            SearchParameter param = parameters[paramNumber];
            // The step is added repeatedly, so rounding can skip Max. A zero or negative step
            // never ends the loop.
            for (double value = param.Min; value <= param.Max; value += param.Tolerance)
            {
                // The prefix is built lazily through Concat and only materialised when the
                // objective is called.
                IEnumerable<double> newParams = testParams.Concat(new[] {value});
                if (paramNumber < parameters.Count - 1)
                {
                    OptimizeParameter(paramNumber + 1, newParams);
                }
                else
                {
                    double result = userFunction(newParams.ToArray());
                    if (result < BestObjectiveValueFound)
                    {
                        bestParameters = newParams.ToArray();
                        BestObjectiveValueFound = result;
                    }
                }
            }
        }

        private struct SearchParameter
        {
            public double Min;
            public double Max;
            public double Tolerance;
        }

        private readonly List<SearchParameter> parameters = new List<SearchParameter>();
    }
}
