using System;

namespace DalriVio.Utilities
{
    /// <summary>
    ///     Finds zeroes of a function using the Newton-Raphson method.
    /// </summary>
    public class NewtonRaphsonZero
    {
        private readonly NewtonRaphsonFunction evaluator;

        /// <summary>
        ///     Initializes a new instance of the <see cref="NewtonRaphsonZero" /> class.
        /// </summary>
        /// <param name="evaluator">Evaluator.</param>
        public NewtonRaphsonZero(NewtonRaphsonFunction evaluator)
        {
            this.evaluator = evaluator;
            BestObjectiveValueFound = Double.PositiveInfinity;
            EvaluationLimit = 1000;
        }

        /// <summary>
        ///     Gets the best or last objective value provided by the function.
        /// </summary>
        /// <value>The best objective value found.</value>
        public double BestObjectiveValueFound { get; private set; }

        /// <summary>
        ///     Gets the number of function evaluations taken to find the zero.
        /// </summary>
        /// <value>The evaluation count.</value>
        public int EvaluationCount { get; private set; }

        /// <summary>
        ///     The maximum number of function evaluations to permit.
        /// </summary>
        /// <value>The evaluation limit.</value>
        public int EvaluationLimit { get; set; }

        /// <summary>
        ///     Performs the Newton-Raphson algorithm to find an optimized value of the input parameter
        ///     that produces an evaluation function near zero.
        /// </summary>
        /// <returns>The optimized input value.</returns>
        /// <param name="min">The smallest acceptable value of the parameter to be optimized.</param>
        /// <param name="max">The largest acceptable value of the parameter to be optimized.</param>
        /// <param name="tolerance">
        ///     Success is indicated when the algorithm has refined the test value of the parameter
        ///     to produce a value of the function below this value.
        /// </param>
        public double Optimize(double min, double max, double tolerance)
        {
            // Both ends are evaluated up front so the bracket check can reject a range whose ends
            // share a sign before any iteration.
            var points = new[] { new TestPoint { X = min, Y = evaluator.Invoke(min) }, new TestPoint { X = max, Y = evaluator.Invoke(max) } };
            // A zero at just one end skips the sign comparison, so an exact root at min or max still
            // passes this check.
            if ((points[0].Y > 0) == (points[1].Y > 0) && (points[0].Y == 0) == (points[1].Y == 0))
            {
                throw new DalriVio.Interfaces.ResearchInvalidOperationException(String.Format("x range ({0}->{1}, {2}->{3}) doesn't bracket a zero", points[0].X, points[0].Y, points[1].X, points[1].Y));
            }
            var optimizedPoint = 0;
            EvaluationCount = 2;
            var slope = -1.0;
            // The loop stops on the width of the x bracket, not on the function value, despite the
            // tolerance description.
            while (EvaluationCount < EvaluationLimit && Math.Abs(points[1].X - points[0].X) > tolerance)
            {
                // Only the end with the larger absolute y is moved, so the end closest to zero is
                // kept.
                if (Math.Abs(points[0].Y) > Math.Abs(points[1].Y))
                {
                    optimizedPoint = 0;
                }
                else
                {
                    optimizedPoint = 1;
                }
                // This is the secant through the two current points. Equal y values give an
                // infinite step, and equal x values give a NaN step.
                slope = (points[1].Y - points[0].Y) / (points[1].X - points[0].X);
                points[optimizedPoint].X -= points[optimizedPoint].Y / slope;
                points[optimizedPoint].Y = evaluator.Invoke(points[optimizedPoint].X);
                EvaluationCount += 1;
                // This holds the y of the most recent evaluation, which is not necessarily the
                // smallest seen so far.
                BestObjectiveValueFound = points[optimizedPoint].Y;
            }
            // The return is the last moved point, or min if the loop never ran.
            return points[optimizedPoint].X;
        }

        private class TestPoint
        {
            /// <summary>
            ///     Gets or sets the test x value.
            /// </summary>
            /// <value>The x value</value>
            public double X { get; set; }

            /// <summary>
            ///     Gets or sets the measured y value.
            /// </summary>
            /// <value>The measured y value.</value>
            public double Y { get; set; }
        }
    }
}
