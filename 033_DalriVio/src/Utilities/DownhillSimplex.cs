using System;
using System.Collections.Generic;
using DalriVio.Interfaces;

namespace DalriVio.Utilities
{
	/// <summary>
	/// Perform downhill simplex search over a multi-dimensional space.
	/// </summary>
	/// <remarks>
	/// 	Simplex search is a try-it-and-see minimization search over 
	/// a fitness landscape in a simplex space.
	/// </remarks>
	public class DownhillSimplex: MinimizationSearchBase, IMinimizationSearch 
	{
		readonly bool debug;
		readonly List<SimplexParameter> parameters = new List<SimplexParameter>();
		readonly List<SimplexVertex> vertices = new List<SimplexVertex>();
		readonly List<double> valueHistory = new List<double>();

		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="DalriVio.Utilities.DownhillSimplex"/> class.
		/// </summary>
		/// <param name="searchInfo">
		/// An implementation of <see cref="IMinimizationSearchInfo" />.
		/// </param>
		/// <param name="debug">
		/// Set to <c>true</c> to store parameter and search objective value histories.
		/// </param>
		public DownhillSimplex(IMinimizationSearchInfo searchInfo, bool debug = false)
			: base (searchInfo)
		{
			this.debug = debug;
		}

		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="DalriVio.Utilities.DownhillSimplex"/> class.
		/// </summary>
		/// <param name="evaluator">
		/// Delegate of method that returns search objective value
		/// for given parameter array.
		/// </param>
		/// <param name="debug">
		/// Set to <c>true</c> to store parameter and search objective value histories.
		/// </param>
		public DownhillSimplex(SearchObjectiveFunction evaluator, bool debug = false)
			: this(new MinSearchInfo(evaluator), debug)
		{
		}


		#region IMinimizationSearch Members

		/// <summary>
		/// Gets number of registered search parameters.
		/// </summary>
		public int ParameterCount
		{
			get {
				return parameters.Count;
			}
		}

		/// <summary>
		/// Adds the parameter and range to search.
		/// </summary>
		/// <param name='minValue'>
		/// Minimum value of variable to search.
		/// </param>
		/// <param name='maxValue'>
		/// Max value of variable to search.
		/// </param>
		/// <param name='tolerance'>
		/// The greatest distance between the max and min search range
		/// at which the search stops.
		/// </param>
		public void AddParameter(double minValue, double maxValue, double tolerance)
		{
			parameters.Add(
				new SimplexParameter(minValue, maxValue, tolerance));
		}
		
		
		/// <summary>
		/// Adds the parameter and range to search with direct control over initial vertical simplex points.
		/// </summary>
		/// <param name='minValue'>
		/// Minimum value of variable to search.
		/// </param>
		/// <param name='maxValue'>
		/// Max value of variable to search.
		/// </param>
		/// <param name='tolerance'>
		/// The greatest distance between the max and min search range
		/// at which the search stops.
		/// </param>
		/// <param name='initialValue'>
		/// Initial value for the least fit vertex.
		/// </param>
		/// <param name='step'>
		/// Step value to add to <see cref="initialValue" /> to create a most fit vertex.
		/// </param>
		public void AddParameter(double minValue, double maxValue, double tolerance, double initialValue, double step)
		{
			parameters.Add(
				new SimplexParameter(minValue, maxValue, tolerance, initialValue, step));
		}
		
		
		/// <summary>
		/// Evaluation count is reset on every call, so each call gets the full evaluation budget.
		/// </summary>
		public double[] Optimize()
		{
			// no dimensions?
			if (parameters.Count == 0)
				throw new ResearchInvalidOperationException ("Zero parameters to optimize.");

			EvaluationCount = 0;

			// Creates a fresh simplex each call, so earlier calls do not carry over.
			CreateInitialSimplex();
			bool minFound = false;
			while (EvaluationCount < EvaluationLimit && !minFound)
			{
				// find centre of all points but the worst
				var centre = CalculateCentre();
				
				// calculate test vertex to find most fit
				var testVertex = Transform(centre, vertices[parameters.Count], 1);
				// The reflection lands between best and second worst, so it simply replaces the
				// worst.
				if (testVertex.Value >= vertices[0].Value &&
				    testVertex.Value < vertices[parameters.Count - 1].Value)
				{
					// replace worst with test
					vertices[parameters.Count] = testVertex;
				}
				// test vertex is more fit than previous best...
				else if (testVertex.Value < vertices[0].Value)
				{
					// search a bit longer down this line
					var expanded = Transform(centre, vertices[parameters.Count], 2.0);
					// update to show better of test and expanded
					if (expanded.Value < testVertex.Value)
						vertices[parameters.Count] = expanded;
					else
						vertices[parameters.Count] = testVertex;
				}
				// test vertex was no better than second-last best...
				else
				{
					// try moving to mid-point between centre and top
					var outcontracted = Transform(vertices[parameters.Count], centre, -0.5);
					if (outcontracted.Value < vertices[parameters.Count].Value)
					{
						// got a better one, save it as new top
						vertices[parameters.Count] = outcontracted;
					}
					// otherwise still no good, move all vertices round to middle of space
					else
					{
						// Shrinks every vertex halfway towards the best one; the best vertex keeps
						// its place.
						for (int v=1; v<=parameters.Count; v++)
							vertices[v] = Transform(vertices[0], vertices[v], -0.5);
					}
				}
				// sort vertices by increasing objective value
				vertices.Sort();
				
				// check termination conditions
				minFound = true;
				// Stops only when every parameter's spread across the vertices is within its
				// tolerance.
				for (int p=0; p < parameters.Count; p++)
				{
					double range = CurrentParameterRange(p);
					if (range <= parameters[p].Tolerance)
						continue;
					minFound = false;
					break;
				}
			}
			BestObjectiveValueFound = vertices[0].Value;
			return vertices[0].Parameters;
		}


		/// <summary>
		/// Throws until Optimize has built a simplex.
		/// </summary>
		public double CurrentParameterRange(int parameterIndex)
		{
			if (vertices.Count == 0)
				throw new ResearchInvalidOperationException("No optimization performed.");
			double minVal = vertices[0].Parameters[parameterIndex];
			double maxVal = minVal;
			for (int i=1; i <= parameters.Count; i++)
			{
				minVal = Math.Min(minVal, vertices[i].Parameters[parameterIndex]);
				maxVal = Math.Max(maxVal, vertices[i].Parameters[parameterIndex]);
			}
			return maxVal - minVal;
		}

		#endregion


		#region Downhill Simplex Search Internals

		/// <summary>
		/// Returns through + scale*(through - from); scale 1 reflects, 2 expands, -0.5 contracts
		/// halfway.
		/// </summary>
		SimplexVertex Transform (SimplexVertex throughVertex, SimplexVertex fromVertex, double scale)
		{
			var newVertex = new SimplexVertex (throughVertex.Parameters);
			newVertex.SubtractParameters (fromVertex);
			newVertex.ScaleParameters (scale);
			newVertex.AddParameters (throughVertex);
			Evaluate (newVertex);
			return newVertex;
		}
		
		
		/// <summary>
		/// Averages every vertex except the last, which is the worst.
		/// </summary>
		SimplexVertex CalculateCentre ()
		{
			var c = new SimplexVertex (parameters.Count);
			for (int i = 0; i < parameters.Count; i++)
			{
				c.AddParameters (vertices[i]);
			}
			c.ScaleParameters (1.0 / parameters.Count);
			return c;
		}
		
		
		/// <summary>
		/// Default start is 37.5% of each range, and each later vertex moves one axis to 62.5%,
		/// e.g. range 0..8 gives 3 and 5.
		/// </summary>
		void CreateInitialSimplex ()
		{
			vertices.Clear ();
			
			// try starting in middle of range
			var firstVertex = new SimplexVertex (parameters.Count);
			for (int p = 0; p < parameters.Count; p++)
			{
				if (parameters[p].isUserDefinedStart)
					firstVertex.Parameters[p] = parameters[p].initialValue;
				else
					firstVertex.Parameters [p] = parameters [p].GetRangedValue (0.375);
			}
			Evaluate (firstVertex);
			vertices.Add (firstVertex);
			
			// set further vertices stepped along each axis in turn
			SimplexVertex newVertex;
			for (int p = 0; p < parameters.Count; p++)
			{
				// copy previous vertex
				newVertex = new SimplexVertex (firstVertex.Parameters);
				// set a new component of vertex along one axis
				if (parameters[p].isUserDefinedStart)
					newVertex.Parameters[p] += parameters[p].step;
				else
					newVertex.Parameters [p] = parameters [p].GetRangedValue (0.625);
				
				Evaluate (newVertex);
				vertices.Add (newVertex);
			}
			
			// sorted vertices helps change of evaluation direction
			vertices.Sort ();
		}
		
		
		/// <summary>
		/// Out-of-range vertices score +infinity, are never passed to the objective, and do not
		/// count towards the limit.
		/// </summary>
		void Evaluate (SimplexVertex vertex)
		{
			// test parameters ranges
			for (int i = 0; i < parameters.Count; i++)
			{
				if (vertex.Parameters [i] < parameters [i].Min || 
				    vertex.Parameters [i] > parameters [i].Max)
				{
					vertex.Evaluate (delegate (double[] parameterArray)
					                 {
						return double.PositiveInfinity;
					});
					return;
				}
			}
			
			if (debug)
			{
				for (int i = 0; i < parameters.Count; i++)
					parameters[i].History.Add(vertex.Parameters[i]);
			}

			// evaluate the chosen vertex
			vertex.Evaluate (new SearchObjectiveFunction(searchInfo.ObjectiveFunction));
			if (debug)
				valueHistory.Add(vertex.Value);

			EvaluationCount ++;
		}
		
		#endregion
		

		public IList<double> GetSearchObjectiveHistory()
		{
			return valueHistory;
		}
		

		public IList<double> GetParameterHistory(int parameterIndex)
		{
			return parameters[parameterIndex].History;
		}
		

		#region internal structures

		/// <summary>
		/// Struct holding a shared History list, so copies still record into the same list.
		/// </summary>
		struct SimplexParameter
		{
			public readonly double Max;
			public readonly double Min;
			public readonly double Tolerance;
			public readonly double initialValue;
			public readonly double step;
			public readonly bool isUserDefinedStart;
			public readonly List<double> History;
			
			public SimplexParameter(double min, double max, double tolerance)
			{
				Min = min;
				Max = max;
				Tolerance = tolerance;
				initialValue = 0.0;
				step = 0.0;
				isUserDefinedStart = false;
				History = new List<double>();
			}
			
			public SimplexParameter(double min, double max, double tolerance, double initialValue, double step)
				: this(min, max, tolerance)
			{
				this.initialValue = initialValue;
				this.step = step;
				isUserDefinedStart = true;
			}
			
			/// <summary>
			/// 0 gives Min and 1 gives Max.
			/// </summary>
			public double GetRangedValue (double proportion)
			{
				return proportion * Max + (1 - proportion) * Min;
			}
		}
		
		class SimplexVertex : IComparable<SimplexVertex>
		{
			public SimplexVertex (int paramCount)
			{
				Parameters = new double [paramCount];
				Value = double.PositiveInfinity;
			}
			
			/// <summary>
			/// Copies the array so vertices never share parameter storage.
			/// </summary>
			public SimplexVertex (double[] parameters)
			{
				Parameters = new double [parameters.Length];
				Array.Copy (parameters, Parameters, parameters.Length);
				Value = double.PositiveInfinity;
			}
			
			public double Value { get; private set; }
			
			public double[] Parameters { get; private set; }
			
			#region IComparable[SimplexVertex] Members
			
			/// <summary>
			/// Ascending order by objective value, so sorting puts the best vertex first.
			/// </summary>
			public int CompareTo (SimplexVertex other)
			{
				return Value.CompareTo (other.Value);
			}
			
			#endregion

			public void Evaluate (SearchObjectiveFunction userFunction)
			{
				Value = userFunction (Parameters);
			}
			
			
			public void AddParameters (SimplexVertex addVertex)
			{
				for (int i = 0; i < Parameters.Length; i++)
					Parameters [i] += addVertex.Parameters [i];
			}
			
			public void SubtractParameters (SimplexVertex subtractVertex)
			{
				for (int i = 0; i < Parameters.Length; i++)
					Parameters [i] -= subtractVertex.Parameters [i];
			}
			
			public void ScaleParameters (double factor)
			{
				for (int i = 0; i < Parameters.Length; i++)
					Parameters [i] *= factor;
			}
		}
		#endregion
	}
}
