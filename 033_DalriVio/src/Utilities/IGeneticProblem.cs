using System.Collections;

namespace DalriVio.Utilities
{
	/// <summary>
	/// An interface for problems to be solved using a @GeneticSeeker.
	/// </summary>
	/// <see cref="GeneticSeeker"/>
	public interface IGeneticProblem
	{
		/// <summary>
		/// Higher means more fit for the genotype.
		/// </summary>
		double EvalFitness (BitArray genotype);
		
		int GetGenotypeLength ();
	}
}
