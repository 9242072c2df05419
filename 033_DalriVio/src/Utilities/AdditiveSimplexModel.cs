/*
 * Fits weights for a set of fixed model arrays to a sample using a simplex-style tableau. AddModel
 * collects the models, and FitModels builds the tableau from the sample and repeatedly pivots.
 * Afterwards, Coefficients, ObjectiveValue and Fitted expose the outcome. These results are only
 * meaningful after a FitModels call with at least one model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
namespace DalriVio.Utilities
{
	/// <summary>
	/// A linear simplex model that allows weighted combinations of specific fixed models to be fitted 
	/// numerically to a given sample.
	/// </summary>
	/// <remarks>
	/// Note: this code is untested
	/// </remarks>
	public class AdditiveSimplexModel
	{
		readonly List<double []> models = new List<double[]>();
		/// <summary>
		/// tableau[0] holds the objective value followed by the sample. tableau[m] holds model m's
		/// sum followed by its negated values.
		/// </summary>
		double [][] tableau;
		double objectiveValue = 0;
		double [] coefficients;
		/// <summary>
		/// This is the shortest of the sample and every model, so all arrays can be indexed alike.
		/// </summary>
		int fitLength;
		
		public int ModelCount
		{
			get {
				return models.Count;
			}
		}
		
		public double ObjectiveValue
		{
			get {
				return objectiveValue;
			}
		}
		
		public double [] Coefficients
		{
			get {
				return coefficients;
			}
		}
		
		public double [] Fitted
		{
			get {
				var retval = new double[fitLength];
				retval.Initialize ();
				for (int sampleIndex=0; sampleIndex < fitLength; sampleIndex++)
				{
					for (int modelIndex=0; modelIndex < models.Count; modelIndex++)
					{
						retval[sampleIndex] += coefficients[modelIndex] * models[modelIndex][sampleIndex];
					}
				}
				return retval;
			}
		}
		
		
		public void AddModel (double [] newModel)
		{
			models.Add(newModel);
		}
		
		
		public bool FitModels(double [] sample)
		{
			// With no models, nothing is built and earlier results stay in place.
			if (models.Count > 0)
			{
				BuildTableau (sample);
				Optimize ();
				objectiveValue = tableau [0][0];
				return true;
			}
			else
				return false;
		}
		
		
		void BuildTableau (double [] sample)
		{
			fitLength = sample.Length;
			foreach (double [] model in models)
			{
				var array = model;
				fitLength = Math.Min (fitLength, array.Length);
			}
			
			tableau = new double [models.Count + 1] [];
			tableau [0] = new double [fitLength + 1];
			tableau [0] [0] = 0.0;
			Array.Copy (sample, 0, tableau [0], 1, fitLength);
			
			int c = 1;
			foreach (double[] model in models)
			{
				var weightedModel = model;
				tableau[c] = new double[fitLength + 1];
				tableau[c][0] = 0.0;
				for (int r = 0; r < fitLength; r++)
				{
					// Example: model values 1, 2, 3 give an entry of 6 followed by -1, -2, -3.
					tableau[c][0] += weightedModel[r];
					tableau[c][1 + r] = -weightedModel[r];
				}
				c++;
			}
		}


		void Optimize ()
		{
			var varIndices = new List<int> ();
			for (int i = 0; i < models.Count; i++)
				varIndices.Add (-(i + 1));
			coefficients = new double [models.Count];
			coefficients.Initialize ();
			
			bool loop = true;
			while (loop)
			{
				// find pivotRow
				int pivotRow = 0;
				// Selects the model entry with the largest leading value above float.Epsilon. If
				// none exceeds it, pivoting stops.
				double minResidual = float.Epsilon; // smallest +ve float
				for (int r = 1; r <= models.Count; r++)
				{
					if (tableau [r] [0] > minResidual)
					{
						minResidual = tableau [r] [0];
						pivotRow = r;
					}
				}
				if (pivotRow != 0) // yes: update all but pivotRow
				{
					// find minR
					int pivotColumn = 0;
					double minC = float.MaxValue;
					for (int c = 1; c < tableau [pivotRow].Length; c ++)
					{
						if (tableau [pivotRow] [c] != 0)
						{
							// The ratio test looks only at nonzero entries and keeps the smallest
							// positive ratio, so the chosen pivot element is never zero.
							double ratio = -tableau [0] [c] / tableau [pivotRow] [c];
							if (ratio > 0 && ratio < minC)
							{
								minC = ratio;
								pivotColumn = c;
							}
						}
					}
					
					// check feasibility
					Debug.Assert(pivotColumn != 0, "Nothing to pivot on.");
					// When no ratio is positive there is nothing to pivot on, so the loop ends
					// with the current tags.
					if (pivotColumn == 0)
						break;
					
					// pivot and update row/column tags
					int cInd = varIndices.IndexOf (pivotColumn);
					int rInd = varIndices.IndexOf (-pivotRow);
					if (cInd >= 0)
						varIndices [cInd] = -pivotRow;
					if (rInd >= 0)
						varIndices [rInd] = pivotColumn;
					// Pivot names its parameters the other way round: its first argument is the
					// sample index and its second is the tableau array index.
					Pivot (pivotColumn, pivotRow);
					continue;
				} 
				else
					loop = false;
			}
			
			for (int m = 0; m < models.Count; m++)
				if (varIndices [m] > 0)
					coefficients [m] = tableau [0] [varIndices [m]];
		}
		
		void Pivot (int pivotRow, int pivotColumn)
		{
			// This copies the pivot array, because its entries are overwritten below but their
			// original values are still needed for every update.
			double [] tempColumn = new double [tableau [pivotColumn].Length];
			Array.Copy (tableau [pivotColumn], tempColumn, tableau [pivotColumn].Length);
			for (int r = 0; r < tableau [pivotColumn].Length; r++)
			{
				if (r != pivotRow)
				{
					for (int c = 0; c <= models.Count; c ++)
					{
						if (c != pivotColumn)
							tableau [c] [r] -= tableau [c] [pivotRow] * tempColumn [r] / tempColumn [pivotRow];
					}
				}
			}
			for (int c = 0; c <= models.Count; c ++)
			{
				tableau [c] [pivotRow] /= -tempColumn [pivotRow];
			}
			tableau [pivotColumn] [pivotRow] = 1 / tempColumn [pivotRow];
			for (int r = 0; r < tableau [pivotColumn].Length; r++)
			{
				if (r != pivotRow)
				{
					tableau [pivotColumn] [r] = tempColumn [r] / tempColumn [pivotRow];
				}
			}
		}
	}
}
