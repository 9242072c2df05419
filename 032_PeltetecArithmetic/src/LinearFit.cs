using System;
using DalriVio.Dodo.Shared;

namespace Peltetec.Arithmetic
{
	/// <summary>
	/// Least-squares fit y = sum(c_i x_i) (+ offset) built from accumulated normal equations; at
	/// most 11 terms including the offset.
	/// </summary>
	public class LinearFit : ILinearFit
	{
		private const int MAX_DIM = 11;

		protected ulong mulNumPoints;					// counted in AddPoint
		protected ulong mulNumVars;					// Number of variables in fit - fixed
		protected bool hasCalculatedOffset;				// there is an offset parameter
		protected bool mfFitted;						// Set if Fit() has been called since Initialise
		/// <summary>
		/// With an offset its coefficient sits at index mulNumVars.
		/// </summary>
		protected double[] mvCoeffs = new double[MAX_DIM];	// Coeffs; Last one is offset
		protected double[,] mmPtp = new double[MAX_DIM, MAX_DIM];		// Results matrix
		protected double[] mvPty = new double[MAX_DIM];		// Results Vector


		/// <summary>
		/// Construction
		/// </summary>
		/// <param name="ulNumVariables">number of parameters that define the fit function</param>
		/// <param name="calculateAnOffset">Add extra unknown for offset (c constant of "ax+c")</param>
		public LinearFit(ulong ulNumVariables, bool calculateAnOffset)
		{
			mulNumVars = ulNumVariables;
			hasCalculatedOffset = calculateAnOffset;
			Initialise();
		}

		/// <summary>
		/// Evaluate the fit function at the x(variable) values of dpData
		/// (using the fitted coefficients)
		/// </summary>
		/// <param name="dpData">double array giving the x value of data point</param>
		/// <returns>estimated y value for those dpData given the fit parameters</returns>
		public double Evaluate(params double[] dpData)
		{
			double y = 0.0;
			double[] vc = mvCoeffs;

			// Returns 0 until CalculateFit has succeeded.
			if(mfFitted)
			{
				if(!hasCalculatedOffset)
				{
					y = 0.0;
				}
				else
				{
					y = vc[0+mulNumVars];
				}
				for(ulong t=0 ; t<mulNumVars ; t++) y +=  dpData[t] * vc[0+t];
			}
			return y;
		}

		/// <summary>
		/// Perform the calculation to solve for the coefficients
		/// </summary>
		/// <returns>true if successful</returns>
		public bool CalculateFit()
		{
			bool calculatedSuccessfully = false;
			ulong numterms = mulNumVars;
			if(hasCalculatedOffset) 
				numterms++;
			// Do the calculation
			if(mulNumPoints >= numterms && !mfFitted)
			{
				// AddPoint fills only the upper triangle; this mirrors it before inversion.
				for(ulong i=0 ; i<numterms ; i++)
					for(ulong j=0 ; j<i ; j++)
						mmPtp[i,j] = mmPtp[j,i];
				// Inverts the matrix in place; mmPtp then holds the inverse and cannot take more
				// points meaningfully.
				if(GeneralisedInverse(numterms, numterms, mmPtp)) 
				{
					ClearVector(mvCoeffs);
					for(ulong i=0 ; i<numterms ; i++)
						for(ulong j=0 ; j<numterms ; j++)
							mvCoeffs[i] += mmPtp[i,j]*mvPty[j];
					mfFitted = true;
					calculatedSuccessfully = true;
				}
			}
			return calculatedSuccessfully;
		}

		/// <summary>
		/// Can be called repeatedly to add more points to the fit
		/// </summary>
		/// <param name="dYValue">dependent variable (presumably measured with error)</param>
		/// <param name="pdXData">independent variables (presumably measured with no error)</param>
		public void AddPoint(double dYValue, params double[] pdXData)
		{
			AddPoint(dYValue, pdXData, 1.0);
		}

		/// <summary>
		/// Adds a point whose squared residual counts dWeight times in the sum that is minimised
		/// </summary>
		/// <param name="dYValue">dependent variable (presumably measured with error)</param>
		/// <param name="pdXData">independent variables (presumably measured with no error)</param>
		/// <param name="dWeight">weight of the point, typically 1/variance</param>
		public void AddPoint(double dYValue, double[] pdXData, double dWeight)
		{
			// pdXData must hold at least mulNumVars values.
			for(ulong i=0 ; i<mulNumVars ; i++)
			{
				// Only j >= i is accumulated, since the matrix is symmetric.
				for(ulong j=i ; j<mulNumVars ; j++) mmPtp[i,j] += dWeight*pdXData[i]*pdXData[j];
				if(hasCalculatedOffset) mmPtp[i,mulNumVars] += dWeight*pdXData[i];
				mvPty[i] += dWeight*dYValue* pdXData[i];
			}
			if(hasCalculatedOffset)
			{
				// The offset term acts as a variable always equal to 1, so its diagonal sums the
				// weights.
				mmPtp[mulNumVars,mulNumVars] += dWeight;
				mvPty[mulNumVars] += dWeight*dYValue;
			}
			mulNumPoints++;
		}

		/// <summary>
		/// Wipe all the data, prepare to do a new fit
		/// </summary>
		public void Initialise()
		{
			mulNumPoints = 0;
			mfFitted = false;
			ClearMatrix(mmPtp);
			ClearVector(mvPty);
			ClearVector(mvCoeffs);
		}

		/// <summary>
		/// Access way to get a coefficient
		/// </summary>
		/// <param name="ulIndex">the index in the coefficient array</param>
		/// <returns></returns>
		public double GetCoefficient(ulong ulIndex)
		{
			// No range check beyond the array bound of 11.
			return mvCoeffs[ulIndex];
		}

		/// <summary>
		/// Gets the intercept value coeffs[mulNumVars+1]
		/// intercept is 0 if ther is no offset
		/// </summary>
		/// <returns></returns>
		public double GetIntercept()
		{
			double y = 0.0;
			if(hasCalculatedOffset)
			{
				y = mvCoeffs[0 + mulNumVars];
			}
			return y;
		}

		/// <summary>
		/// NR - but calculate only top half, because of symmetry, so faster.
		/// uses the [PtPinv]= Q[Lamda^-1]Q^T decomposition.
		/// This is only for square matrix size numterms, not generally 
		/// the same size as data
		/// </summary>
		/// <param name="ulRows">number of rows</param>
		/// <param name="ulColumns">number of columns</param>
		/// <param name="MatrixA">2D matrix data</param>
		/// <returns></returns>
		protected bool GeneralisedInverse(ulong ulRows, ulong ulColumns, double[,] MatrixA)
		{
			
			double[,] MatrixV = new double[MAX_DIM,MAX_DIM];
			ulong i, j;
			double inverse_diag_value, root, diag_value = 0.0; 
			double[] lamda = new double[MAX_DIM];
			double[] S = new double[MAX_DIM];

			for(i=0 ; i<ulColumns ; i++)
			{
				for(j=0 ; j<ulColumns ; j++)
					MatrixV[i,j] = 0.0;
					MatrixV[i,i] =1.0;
			}

			root = Dot(MatrixA, ulRows, 0, 0);
			// A zero first column means the matrix is singular.
			if(root <= 0.0) return (false);
			MatrixV[0,0] = 1.0/ Math.Sqrt(root);
			inverse_diag_value = MatrixV[0,0];
			lamda[0] = 1.0;
			for(i=0 ; i<ulRows ; i++)
				MatrixA[i,0] *= inverse_diag_value;

			for(j=1 ; j< ulColumns ; j++)
			{
				diag_value = Dot(MatrixA, ulRows, j, j);
				if(diag_value == 0.0) return false;
				for(int irefine=0 ; irefine<2 ; irefine++)
				{
					for(i=0 ; i<j ; i++) S[i] = Dot(MatrixA, ulRows, j, i);
					for(i=0 ; i<j ; i++)
					{
						for(ulong l=0 ; l<ulRows ; l++) MatrixA[l,j] -= (S[i]*MatrixA[l,i]) * lamda[i];
						for(ulong k=0 ; k<ulColumns ; k++) MatrixV[k,j] -= S[i]*MatrixV[k,i];
					}
				}
				root = Dot(MatrixA, ulRows, j, j);
				inverse_diag_value = root / diag_value;
				// A column that lost its norm in the orthogonalisation is treated as dependent:
				// its lambda is set to 0 and it is rebuilt from V instead.
				if(1.0 + Math.Sqrt(inverse_diag_value) == 1.0)
				{
					for(i=0 ; i<j ; i++) S[i] = Dot(MatrixV, i+1, i, j);
					
					for(i=0 ; i<ulRows ; i++)
					{
						MatrixA[i,j] = 0.0;
						for(ulong l=0 ; l<j ; l++)  MatrixA[i,j] -= MatrixA[i,l]*S[l]*lamda[l];
					}
						
					lamda[j] = 0.0;
					root = Dot(MatrixV, ulColumns, j, j);
					if(root <= 0.0) return false;
					inverse_diag_value = 1.0/Math.Sqrt(root);
				}
				else
				{
					lamda[j] = 1.0;
					if(root <= 0.0) return false;
					inverse_diag_value = 1.0/Math.Sqrt(root);
				}
				for(i=0 ; i<ulRows ; i++)
					MatrixA[i,j] *= inverse_diag_value;

				for(i=0 ; i<ulColumns ; i++) 
					MatrixV[i,j] *= inverse_diag_value;
			}
			// Multiplies the orthonormal factor by the upper-triangular V to give the inverse in
			// MatrixA.
			for(j=0 ; j<ulColumns ; j++)
			{
				for(i=0 ; i<ulRows ; i++)
				{
					root = 0.0;
					for(ulong k=j ; k<ulColumns ; k++) root += MatrixA[i,k]*MatrixV[j,k];
					MatrixA[i,j] = root;
				}
			}
			return true;
		}

		/// <summary>
		/// Sum of squares of product of MatrixX for two different columns
		/// </summary>
		/// <param name="MatrixX">matrix data</param>
		/// <param name="ulNumRows">number of rows</param>
		/// <param name="Ix1">x1 index</param>
		/// <param name="Ix2">x2 index</param>
		/// <returns>sum of squares of product of two data, default 0</returns>
		protected double Dot(double[,] MatrixX, ulong ulNumRows, ulong Ix1, ulong Ix2)
		{
			double dot_prod = 0.0;

			for(ulong i=0 ; i<ulNumRows ; i++)
			{
				dot_prod += MatrixX[i,Ix1]*MatrixX[i,Ix2];
			}
			return dot_prod;
		}

		/// <summary>
		///Wipe all entries in the 2D matrix
		///</summary>
		///<param name="XMatrix">matrix deta</param>
		protected void ClearMatrix(double[,] XMatrix)
		{
			for(ulong i=0 ; i<MAX_DIM ; i++)
			{
				for(ulong j=0 ; j<MAX_DIM ; j++)
					XMatrix[i,j] = 0.0;
			}
		}

		/// <summary>
		/// Wipe all entries in a 1D vector
		/// </summary>
		/// <param name="XVector">vector data</param>
		protected void ClearVector(double[] XVector)
		{
			for(ulong i=0 ; i<MAX_DIM ; i++) XVector[i] = 0.0;
		}
	}
}
