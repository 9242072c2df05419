using System;
using System.Collections;
using System.Collections.Generic;

namespace DalriVio.Utilities
{
    public class GeneticAlgorithm
    {
        //------------------------------------------------------------------------------------------
        //    Setting up the genotype structures and comparators.  Note that these are really
        //  just a mixin to the rest of the algorithm. There really isn't much independent behavior.

        private class HighestToLowestGenotypeComparator : IComparer
        {
            #region IComparer Members

            /// <summary>
            /// Sorts in descending order of Rating by swapping the arguments, so population[0] is
            /// always the best after EvaluatePopulation.
            /// </summary>
            public int Compare(Object x, Object y)
            {
                return ((Genotype)y).CompareTo((Genotype)x);
            }
            #endregion
        }

        /// <summary>
        /// One member of the population: a bit string plus the fitness the problem last gave it.
        /// Every genotype shares the algorithm's single Random.
        /// </summary>
        private class Genotype : IComparable<Genotype>
        {
            private readonly Random random;

            public BitArray Bits { get; private set; }
            public Double Rating { get; set; }
            private int Length
            {
                get { return Bits.Length; }
            }

            // Convenience constructor which just gives a random sequencing of bits
            public Genotype(Int32 length, Random r)
            {
                random = r;
                Bits = new BitArray(length);
                for (Int32 i = 0; i < length; i++)
                    Bits[i] = (random.Next(2) > 0);
            }

            // Convenience constructor which just gives a clone
            public Genotype(Genotype g, Random r)
            {
                random = r;
                Bits = new BitArray(g.Length);
                Rating = g.Rating;
                for (Int32 i = 0; i < Bits.Length; i++)
                    Bits[i] = g.Bits[i];
            }

            // Combining two parent genotypes to make a third: the bits before a randomly chosen
            // crossover point come from the first parent, the rest from the second.
            public Genotype(Genotype g1, Genotype g2, Random r)
            {
                random = r;
                Bits = new BitArray(g1.Length);
                Rating = 0;
                // Crossover point in [0, length). A point of 0 copies every bit from the second
                // parent, and length must be at least 1 or the modulo throws.
                int average = random.Next() % Bits.Length;

                int i = 0;
                for (; i < average; i++)
                    Bits[i] = g1.Bits[i];
                for (i = average; i < Bits.Length; i++)
                    Bits[i] = g2.Bits[i];
            }

            // The mutation operation, where each bit in the array has a random chance of flipping
            // given by the mutation rate.
            public void Mutate(double rate)
            {
                for (int i = 0; i < Bits.Length; i++)
                {
                    if (random.NextDouble() < rate)
                        Bits[i] = !Bits[i];
                }
            }

            public int CompareTo(Genotype other)
            {
                // Ascending by Rating. The comparator above reverses it so the sort runs from
                // highest to lowest.
                return Rating.CompareTo(other.Rating);
            }
        }
        //------------------------------------------------------------------------------------------

        private const Double breedingAdvantage = 10.0; // successful member this much better than average -- > this much better than dregs

        // Configurable characteristics about the algorithm
        private readonly Int32 genotypeLength;
        /// <summary>
        /// Elites are copied by reference into the next generation and are not mutated, so the best
        /// rating never gets worse from one generation to the next.
        /// </summary>
        private Int32 eliteCount = 1; // Since we preserve member in nextgen means we don't get fitness inheritance
        private readonly Int32 popSize;
        public Int32 EliteCount
        {
            get
            {
                return eliteCount;
            }
            set
            {
                // Capped at popSize so the elite copy loop cannot run past the array. Negative
                // values are not rejected.
                eliteCount = Math.Min(value, popSize);
            }
        }
        public Double MutationRate { get; set; }
        public Boolean EnableCrossovers { get; set; }

        // Polymorphic problem that knows how to decode and evaluate our bit arrays
        private readonly IGeneticProblem problem;

        // Within the class, an array of encoded bits sequences. They might record numbers, codebooks
        // or whatever. We don't care - that is up to the problem being given to us.
        private Genotype[] population;

        // Pseudorandom generator we'll use for all randomized decisions
        private Random random;

        // Some auxillary information we find handy
        private Double sumFitness;
        private Double fitnessBaseline;
        public Int32 GenerationCount { get; private set; }

        public GeneticAlgorithm(Int32 populationSize, IGeneticProblem geneticProblem)
        {
            popSize = populationSize;
            EnableCrossovers = true;
            MutationRate = 0.01;
            problem = geneticProblem;

            genotypeLength = geneticProblem.GetGenotypeLength();
            GenerationCount = 1;
            InitializePopulation();
        }

        // Initialize the array of bit arrays with randomized sequences and compute initial statistics
        private void InitializePopulation()
        {
            random = new Random();
            population = new Genotype[popSize];
            for (Int32 i = 0; i < popSize; i++)
                population[i] = new Genotype(genotypeLength, random);
            // The population must be rated and sorted before RegeneratePopulation runs, because
            // that method reads population[0] and the last element as best and worst.
            EvaluatePopulation();
        }

        // This is where the magic happens. A new generation in our population is a random selection of
        // crossovers from the old ones, combined with a certain mutation rate to prevent us having all
        // of the bits lock into one configuration too early in the selection process.
        public void RegeneratePopulation()
        {
            Genotype[] nextGen = new Genotype[popSize];
            // We need to break down our fitness function
            sumFitness = 0;
            Double underdog = population[population.Length - 1].Rating;
            // Shifts ratings so that the best member has breedingAdvantage times the roulette
            // weight of the worst. Example: best 10, worst 1 gives baseline 0; the weights are
            // then 10 and 1.
            fitnessBaseline = underdog - (population[0].Rating - underdog) / (breedingAdvantage - 1);
            for (int i = 0; i < popSize; i++)
                sumFitness += population[i].Rating - fitnessBaseline;

            // Preserve the elitists
            for (int i = 0; i < eliteCount; i++)
                nextGen[i] = population[i];

            // Parents are drawn from the old population, which is still sorted, while the children
            // go into nextGen.
            for (int i = eliteCount; i < popSize; i++)
            {
                // Clone or Crossover selection and generation
                if (EnableCrossovers)
                    nextGen[i] = new Genotype(RouletteSelection(), RouletteSelection(), random);
                else
                    nextGen[i] = new Genotype(RouletteSelection(), random);

                // Current breeding - mutations
                if (MutationRate > 0)
                    nextGen[i].Mutate(MutationRate);
            }
            // The new children have stale or zero Ratings until EvaluatePopulation rescores and
            // re-sorts them.
            population = nextGen;
            GenerationCount++;
            EvaluatePopulation();
        }

        // Rolling the wheel
        private Genotype RouletteSelection()
        {
            // When all ratings are equal, every weight is zero, so the pick falls back to a
            // uniform random choice.
            if (sumFitness == 0.0)
                return population[random.Next() % popSize];
            Double pos = random.NextDouble() * sumFitness;
            Double posCount = 0;
            for (int i = 0; i < popSize; i++)
            {
                posCount += population[i].Rating - fitnessBaseline;
                if (posCount >= pos)
                    return population[i];
            }
            // Guards against floating-point round-off leaving posCount just below pos after the
            // last member.
            return population[popSize - 1];
        }

        // Base bootstrapping for all population stats
        private void EvaluatePopulation()
        {
            for (Int32 i = 0; i < popSize; i++)
                population[i].Rating = problem.EvalFitness(population[i].Bits);
            Array.Sort(population, new HighestToLowestGenotypeComparator());
        }

        // So that we can examine the current population as it gets better over time,
        // we can retrieve them as they are evaluated.
        public BitArray Worst
        {
            get
            {
                return population[population.Length - 1].Bits;
            }
        }

        public BitArray Best
        {
            get
            {
                return population[0].Bits;
            }
        }

        public Double AverageFitness()
        {
            Double average = 0;
            for (int i = 0; i < population.Length; i++)
            {
                average += population[i].Rating;
            }
            return average / population.Length;
        }

		/// <summary>
		/// PopulationStats displays how diverse and active our population of problems is. The numBits is total number of bits in the gene pool
		/// of our individuals. The numActiveBits is how many of these bits are currently "diverse" in our population: all individuals
		/// do not have the same value for that bit position.
		/// </summary>
		/// <param name="numBits"></param>
		/// <param name="numActiveBits"></param>
		public void PopulationStats(out int numBits, out int numActiveBits)
		{
			// After the loop, allSame holds bits set in every member and atLeastOne holds bits set
			// in any member. Cloning keeps And/Or, which modify in place, from altering the stored
			// genotypes.
			BitArray allSame = (BitArray)population[0].Bits.Clone();
			BitArray atLeastOne = (BitArray)population[0].Bits.Clone();
			for (int i = 1; i < popSize; i++)
			{
				allSame = allSame.And(population[i].Bits);
				atLeastOne = atLeastOne.Or(population[i].Bits);
			}
			
			// A position is active when some members have 1 there but not all of them do.
			BitArray activeBits = atLeastOne.Xor(allSame);
			numBits = activeBits.Length;

			// XOR only says they are different somewhere; this counts total # of differeing positions.
			numActiveBits = 0;
			foreach (bool bit in activeBits)
				if (bit)
					numActiveBits++;
		}
    }
}
