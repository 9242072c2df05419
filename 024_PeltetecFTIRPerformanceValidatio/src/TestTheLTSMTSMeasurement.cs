/*
 * Checks, without an instrument, the naming plan that DoAllMeasurements builds for the stability
 * run. Each test builds the class in list-testing mode and passes the current time and a zero
 * interval, so no waiting occurs. It then compares each entry's spectrum name and ratio source.
 * For N medium-term sets the lists hold 2 + 6N entries: two backgrounds first, then per set four
 * ratios, the next set's background and one LTS spectrum. Shared helpers check the early entries,
 * so larger cases reuse the smaller ones.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    [TestFixture]
    public class TestTheLTSMTSMeasurement
    {

        #region Scan number tests

        /// <summary>
        /// With zero sets the loop runs only its first pass, leaving just the two starting
        /// backgrounds, neither of them ratioed.
        /// </summary>
        [Test]
        public void TestNoMediumTermScans()
        {
            //No Scans
            LongTermStabilityMeasurements lts = new LongTermStabilityMeasurements(true);
            // In list-testing mode this call only builds the two lists: no spectra are read or
            // transformed and no LTS report is written. Index 0 is names, index 1 is ratioedTo.
            List<List<string>> result = lts.DoAllMeasurements(0, DateTime.Now, 0.0);
            List<string> names = result[0];
            Assert.AreEqual(names.Count, 2);

            // The first pass renames its background to the set 1 MTS background and then appends
            // the LTS background after it, so the LTS entry ends up last.
            Assert.AreEqual(names[1], "LTS Background");
            Assert.AreEqual(names[0], "MTS Set 1 Background");

            List<string> ratioedTo = result[1];
            Assert.AreEqual(ratioedTo.Count, 2);

            Assert.AreEqual(ratioedTo[1], "");
            Assert.AreEqual(ratioedTo[0], "");
        }

        /// <summary>
        /// One set means five passes: the first gives two backgrounds, the next four give ratios,
        /// and the fourth ratio pass also appends two entries, for 2 + 4 + 2 = 8.
        /// </summary>
        [Test]
        public void TestOneMediumTermScan()
        {
            //One Scan 4 Scans for the Medium Term Stability
            LongTermStabilityMeasurements lts = new LongTermStabilityMeasurements(true);
            List<List<string>> result = lts.DoAllMeasurements(1, DateTime.Now, 0.0);
            List<string> names = result[0];
            Assert.AreEqual(names.Count, 8);
            Check8Names(names);

            List<string> ratioedTo = result[1];
            Assert.AreEqual(ratioedTo.Count, 8);
            Check8RatioedTo(ratioedTo);
        }

        /// <summary>
        /// Checks indices 0 to 7, the layout after one full set; larger tests call it to cover
        /// their start.
        /// </summary>
        private static void Check8Names(IList<string> names)
        {
            Assert.AreEqual(names[7], "LTS 1");
            // At the fourth ratio pass the newest slot is index 5. Two entries are appended after
            // it as the set 2 background (6) and LTS 1 (7), and only then is index 5 renamed Set 1
            // Ratio 4.
            Assert.AreEqual(names[6], "MTS Set 2 Background");

            // Ratio y comes from the zero-based pass position inside its set, so passes 1 to 4
            // give Ratio 1 to 4.
            Assert.AreEqual(names[5], "Set 1 Ratio 4");
            Assert.AreEqual(names[4], "Set 1 Ratio 3");
            Assert.AreEqual(names[3], "Set 1 Ratio 2");
            Assert.AreEqual(names[2], "Set 1 Ratio 1");
            Assert.AreEqual(names[1], "LTS Background");
            Assert.AreEqual(names[0], "MTS Set 1 Background");
        }

        /// <summary>
        /// Two sets give 2 + 6 * 2 = 14 entries, with the second set repeating the six-entry block
        /// of the first.
        /// </summary>
        [Test]
        public void TestTwoMediumTermScan()
        {
            //Two Scans 8 Scans for the Medium Term Stability
            LongTermStabilityMeasurements lts = new LongTermStabilityMeasurements(true);
            List<List<string>> result = lts.DoAllMeasurements(2, DateTime.Now, 0.0);
            List<string> names = result[0];
            Assert.AreEqual(names.Count, 14);
            Check13Names(names);

            List<string> ratioedTo = result[1];
            Assert.AreEqual(ratioedTo.Count, 14);
            Check14RatioedTo(ratioedTo);
        }

        /// <summary>
        /// Checks ratio sources for indices 0 to 13, delegating the first eight to Check8RatioedTo.
        /// </summary>
        private static void Check14RatioedTo(IList<string> ratioedTo)
        {
            // Every LTS spectrum is ratioed to the single LTS background taken at the first pass,
            // which is index 1 of names.
            Assert.AreEqual(ratioedTo[13], "LTS Background");
            Assert.AreEqual(ratioedTo[12], "");

            // A ratio's source is found by rounding its index down to a multiple of six: indices 8
            // to 11 give 8 / 6 * 6 = 6, the set 2 background.
            Assert.AreEqual(ratioedTo[11], "MTS Set 2 Background");
            Assert.AreEqual(ratioedTo[10], "MTS Set 2 Background");
            Assert.AreEqual(ratioedTo[9], "MTS Set 2 Background");
            Assert.AreEqual(ratioedTo[8], "MTS Set 2 Background");
            Check8RatioedTo(ratioedTo);
        }
        private static void Check8RatioedTo(IList<string> ratioedTo)
        {
            Assert.AreEqual(ratioedTo[7], "LTS Background");
            Assert.AreEqual(ratioedTo[6], "");

            // Indices 2 to 5 all round down to index 0, the set 1 background.
            Assert.AreEqual(ratioedTo[5], "MTS Set 1 Background");
            Assert.AreEqual(ratioedTo[4], "MTS Set 1 Background");
            Assert.AreEqual(ratioedTo[3], "MTS Set 1 Background");
            Assert.AreEqual(ratioedTo[2], "MTS Set 1 Background");
            Assert.AreEqual(ratioedTo[1], "");
            Assert.AreEqual(ratioedTo[0], "");
        }

        /// <summary>
        /// Eight sets, the count the collection run itself uses, give 2 + 6 * 8 = 50 entries.
        /// </summary>
        [Test]
        public void TestAllMediumTermScan()
        {
            //Eight Scans 32 Scans for the Medium Term Stability
            LongTermStabilityMeasurements lts = new LongTermStabilityMeasurements(true);
            List<List<string>> result = lts.DoAllMeasurements(8, DateTime.Now, 0.0);
            List<string> names = result[0];
            Assert.AreEqual(names.Count, 50);
            Assert.AreEqual(names[49], "LTS 8");
            // The last pass still records a background for a ninth set, even though no ratios
            // follow it.
            Assert.AreEqual(names[48], "MTS Set 9 Background");

            // Each earlier block of six is checked from the top down until Check13Names covers
            // indices 0 to 13.
            Assert.AreEqual(names[47], "Set 8 Ratio 4");
            Assert.AreEqual(names[46], "Set 8 Ratio 3");
            Assert.AreEqual(names[45], "Set 8 Ratio 2");
            Assert.AreEqual(names[44], "Set 8 Ratio 1");

            Assert.AreEqual(names[43], "LTS 7");
            Assert.AreEqual(names[42], "MTS Set 8 Background");

            Assert.AreEqual(names[41], "Set 7 Ratio 4");
            Assert.AreEqual(names[40], "Set 7 Ratio 3");
            Assert.AreEqual(names[39], "Set 7 Ratio 2");
            Assert.AreEqual(names[38], "Set 7 Ratio 1");

            Assert.AreEqual(names[37], "LTS 6");
            Assert.AreEqual(names[36], "MTS Set 7 Background");

            Assert.AreEqual(names[35], "Set 6 Ratio 4");
            Assert.AreEqual(names[34], "Set 6 Ratio 3");
            Assert.AreEqual(names[33], "Set 6 Ratio 2");
            Assert.AreEqual(names[32], "Set 6 Ratio 1");

            Assert.AreEqual(names[31], "LTS 5");
            Assert.AreEqual(names[30], "MTS Set 6 Background");

            Assert.AreEqual(names[29], "Set 5 Ratio 4");
            Assert.AreEqual(names[28], "Set 5 Ratio 3");
            Assert.AreEqual(names[27], "Set 5 Ratio 2");
            Assert.AreEqual(names[26], "Set 5 Ratio 1");

            Assert.AreEqual(names[25], "LTS 4");
            Assert.AreEqual(names[24], "MTS Set 5 Background");

            Assert.AreEqual(names[23], "Set 4 Ratio 4");
            Assert.AreEqual(names[22], "Set 4 Ratio 3");
            Assert.AreEqual(names[21], "Set 4 Ratio 2");
            Assert.AreEqual(names[20], "Set 4 Ratio 1");

            Assert.AreEqual(names[19], "LTS 3");
            Assert.AreEqual(names[18], "MTS Set 4 Background");

            Assert.AreEqual(names[17], "Set 3 Ratio 4");
            Assert.AreEqual(names[16], "Set 3 Ratio 3");
            Assert.AreEqual(names[15], "Set 3 Ratio 2");
            Assert.AreEqual(names[14], "Set 3 Ratio 1");
            Check13Names(names);


            List<string> ratioedTo = result[1];

            // The ratio sources follow the same six-entry cycle. The four ratios point to their
            // set's background, the next background has an empty source, and the LTS entry points
            // to the LTS background.
            Assert.AreEqual(ratioedTo.Count, 50);
            Assert.AreEqual(ratioedTo[49], "LTS Background");
            Assert.AreEqual(ratioedTo[48], "");

            Assert.AreEqual(ratioedTo[47], "MTS Set 8 Background");
            Assert.AreEqual(ratioedTo[46], "MTS Set 8 Background");
            Assert.AreEqual(ratioedTo[45], "MTS Set 8 Background");
            Assert.AreEqual(ratioedTo[44], "MTS Set 8 Background");

            Assert.AreEqual(ratioedTo[43], "LTS Background");
            Assert.AreEqual(ratioedTo[42], "");

            Assert.AreEqual(ratioedTo[41], "MTS Set 7 Background");
            Assert.AreEqual(ratioedTo[40], "MTS Set 7 Background");
            Assert.AreEqual(ratioedTo[39], "MTS Set 7 Background");
            Assert.AreEqual(ratioedTo[38], "MTS Set 7 Background");

            Assert.AreEqual(ratioedTo[37], "LTS Background");
            Assert.AreEqual(ratioedTo[36], "");

            Assert.AreEqual(ratioedTo[35], "MTS Set 6 Background");
            Assert.AreEqual(ratioedTo[34], "MTS Set 6 Background");
            Assert.AreEqual(ratioedTo[33], "MTS Set 6 Background");
            Assert.AreEqual(ratioedTo[32], "MTS Set 6 Background");

            Assert.AreEqual(ratioedTo[31], "LTS Background");
            Assert.AreEqual(ratioedTo[30], "");

            Assert.AreEqual(ratioedTo[29], "MTS Set 5 Background");
            Assert.AreEqual(ratioedTo[28], "MTS Set 5 Background");
            Assert.AreEqual(ratioedTo[27], "MTS Set 5 Background");
            Assert.AreEqual(ratioedTo[26], "MTS Set 5 Background");

            Assert.AreEqual(ratioedTo[25], "LTS Background");
            Assert.AreEqual(ratioedTo[24], "");

            Assert.AreEqual(ratioedTo[23], "MTS Set 4 Background");
            Assert.AreEqual(ratioedTo[22], "MTS Set 4 Background");
            Assert.AreEqual(ratioedTo[21], "MTS Set 4 Background");
            Assert.AreEqual(ratioedTo[20], "MTS Set 4 Background");

            Assert.AreEqual(ratioedTo[19], "LTS Background");
            Assert.AreEqual(ratioedTo[18], "");

            Assert.AreEqual(ratioedTo[17], "MTS Set 3 Background");
            Assert.AreEqual(ratioedTo[16], "MTS Set 3 Background");
            Assert.AreEqual(ratioedTo[15], "MTS Set 3 Background");
            Assert.AreEqual(ratioedTo[14], "MTS Set 3 Background");
            Check14RatioedTo(ratioedTo);
        }

        /// <summary>
        /// Checks names for indices 0 to 13, the two-set layout, delegating indices 0 to 7 to
        /// Check8Names.
        /// </summary>
        private static void Check13Names(IList<string> names)
        {
            // The expected strings assume that the resource texts for LTS, MTS, Set, Ratio and
            // Background are these English words.
            Assert.AreEqual(names[13], "LTS 2");
            Assert.AreEqual(names[12], "MTS Set 3 Background");

            Assert.AreEqual(names[11], "Set 2 Ratio 4");
            Assert.AreEqual(names[10], "Set 2 Ratio 3");
            Assert.AreEqual(names[9], "Set 2 Ratio 2");
            Assert.AreEqual(names[8], "Set 2 Ratio 1");
            Check8Names(names);
        }
        #endregion

    }
}
