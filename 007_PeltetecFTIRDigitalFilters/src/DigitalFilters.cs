/*
 * Provides lookup tables that map an acquisition speed and a UDR setting to the filter numbers
 * allowed for that pair and to the default one, and turns those numbers into display strings such
 * as "15: 2 - 5". The constructor builds one string table and two nested dictionaries once, and
 * all later queries only read them. The COM-visible properties FilterStringList and
 * DefaultFilterString resolve against the current Speed, UDR and SubListOn values each time they
 * are read, so callers set those first and then read. The NUnit fixture at the end checks sample
 * entries of each table and the string parsing.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;

namespace Peltetec.FTIR.DigitalFilters
{
    /// <summary>
    /// AutoDual exposes a dual class interface, so COM clients can call the public members both
    /// early-bound and late-bound.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class DigitalFilters
    {
        /// <summary>
        /// Size of the display string table, so valid filter numbers run from 0 to 20. Every number
        /// in both lookup tables lies inside that range.
        /// </summary>
        private const int MAX_FILTER_NUM = 21;

        /// <summary>
        /// Nested and marked ComVisible so COM clients can pass these values to the Speed property.
        /// Each member has an inner table in both dictionaries below.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public enum Speeds { s1_25, s2_5, s5, s12_5, s25, s37_5, s75, s100, s150 };

        /// <summary>
        /// Second lookup key. All six members appear in every inner table, so any defined pair of
        /// Speeds and UDRs resolves.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public enum UDRs { u0_25, u0_5, u1, u2, u4, u8 };

        /// <summary>
        /// Current selection; it starts at s5 and u2 and is read only when FilterStringList or
        /// DefaultFilterString is evaluated.
        /// </summary>
        private Speeds mSpeed;
        private UDRs mUDR;
        /// <summary>
        /// Outer key is speed, inner key is UDR, and the value lists the allowed filter numbers in
        /// ascending order, always starting with 0.
        /// </summary>
        private Dictionary<Speeds, Dictionary<UDRs, int[]>> mPossibleFilters;
        /// <summary>
        /// Same shape as mPossibleFilters, but holds one filter number per pair. Checked entry by
        /// entry, each default is a member of the matching allowed list.
        /// </summary>
        private Dictionary<Speeds, Dictionary<UDRs, int>> mDefaultFilter;
        /// <summary>
        /// When true, FilterStringList returns only the strings allowed for the current pair; when
        /// false, it returns the full table.
        /// </summary>
        private bool mSubListOn;

        /// <summary>
        /// Indexed by filter number, so entry n is the display text whose leading token is "n".
        /// </summary>
        private string[] mFilterStringList;
        /// <summary>
        /// Rebuilt on every read of FilterStringList; it holds nothing between calls.
        /// </summary>
        private string[] mFilters;

        public Speeds Speed
        {
            get { return mSpeed; }
            set { mSpeed = value; }
        }

        public UDRs UDR
        {
            get { return mUDR; }
            set { mUDR = value; }
        }

        public bool SubListOn
        {
            get { return mSubListOn; }
            set { mSubListOn = value; }
        }


        /// <summary>
        /// The three Init methods are independent of each other, but all of them must run before
        /// any lookup, because the getters index the fields they fill.
        /// </summary>
        public DigitalFilters()
        {
            mSpeed = Speeds.s5;
            mUDR = UDRs.u2;
            InitFilters();
            InitFilterDictionaries();
            InitDefaultsDictionaries();
            mSubListOn = false;
        }

        /// <summary>
        /// Looks up the outer and then the inner dictionary. A Speeds or UDRs value cast from an
        /// integer outside the enum throws KeyNotFoundException. The stored array is returned
        /// itself, not a copy.
        /// </summary>
        internal int[] GetFilters(Speeds sSpeed, UDRs uUdr)
        {
            return mPossibleFilters[sSpeed][uUdr];
        }

        /// <summary>
        /// Returns a filter number, not a string; GetDefaultString maps it to text. For example,
        /// s75 with u2 gives 6.
        /// </summary>
        internal int GetDefaultFilter(Speeds sSpeed, UDRs uUdr)
        {
            return mDefaultFilter[sSpeed][uUdr];
        }

        /// <summary>
        /// Returns the text before the first colon, untrimmed: "13: 5 - 10" gives "13" and "13 :x"
        /// gives "13 ". A string with no colon, including "", comes back unchanged, and a null
        /// argument throws.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public string GetFilterNumberFromFilterString(string FilterStr)
        {
            string[] tmpstr;
            // Split keeps every piece, so further colons, as in "13: 5: 10", do not change element
            // 0.
            tmpstr = FilterStr.Split(':');
            return tmpstr[0];
        }

        // Initialize possible filters per speed and UDR. These lists are from the MCT-2 Spec table 3.
        private void InitFilterDictionaries()
        {
            // Set the lists of possible filters

            // inner table 1.25
            mPossibleFilters = new Dictionary<Speeds, Dictionary<UDRs, int[]>>();
            // Each inner table has one key per UDRs member. The lists only grow or stay the same
            // length as the UDR rises within a speed.
            Dictionary<UDRs, int[]> tmpUDR = new Dictionary<UDRs, int[]>();
            tmpUDR.Add(UDRs.u0_25, new int[] { 0, 15 });
            tmpUDR.Add(UDRs.u0_5, new int[] { 0, 15 });
            tmpUDR.Add(UDRs.u1, new int[] { 0, 15, 17 });
            tmpUDR.Add(UDRs.u2, new int[] { 0, 15, 17, 19 });
            tmpUDR.Add(UDRs.u4, new int[] { 0, 15, 17, 19, 20 });
            tmpUDR.Add(UDRs.u8, new int[] { 0, 15, 17, 19, 20 });

            // inner table 2.5
            mPossibleFilters.Add(Speeds.s1_25, tmpUDR);
            // A fresh dictionary is needed for each speed. Reusing the previous one would make Add
            // throw on the repeated UDR key, and the speeds would then share entries.
            tmpUDR = new Dictionary<UDRs, int[]>();
            tmpUDR.Add(UDRs.u0_25, new int[] { 0, 12, 14 });
            tmpUDR.Add(UDRs.u0_5, new int[] { 0, 12, 14 });
            tmpUDR.Add(UDRs.u1, new int[] { 0, 12, 14, 18 });
            tmpUDR.Add(UDRs.u2, new int[] { 0, 12, 14, 18 });
            tmpUDR.Add(UDRs.u4, new int[] { 0, 12, 14, 18, 19 });
            tmpUDR.Add(UDRs.u8, new int[] { 0, 12, 14, 18, 19 });

            // inner table 5
            mPossibleFilters.Add(Speeds.s2_5, tmpUDR);
            tmpUDR = new Dictionary<UDRs, int[]>();
            tmpUDR.Add(UDRs.u0_25, new int[] { 0, 11, 13 });
            tmpUDR.Add(UDRs.u0_5, new int[] { 0, 11, 13, 14 });
            tmpUDR.Add(UDRs.u1, new int[] { 0, 11, 13, 14 });
            tmpUDR.Add(UDRs.u2, new int[] { 0, 11, 13, 14, 16 });
            tmpUDR.Add(UDRs.u4, new int[] { 0, 11, 13, 14, 16 });
            tmpUDR.Add(UDRs.u8, new int[] { 0, 11, 13, 14, 16 });

            // inner table 12.5
            mPossibleFilters.Add(Speeds.s5, tmpUDR);
            tmpUDR = new Dictionary<UDRs, int[]>();
            tmpUDR.Add(UDRs.u0_25, new int[] { 0, 1, 2 });
            tmpUDR.Add(UDRs.u0_5, new int[] { 0, 1, 2, 3 });
            tmpUDR.Add(UDRs.u1, new int[] { 0, 1, 2, 3, 4 });
            tmpUDR.Add(UDRs.u2, new int[] { 0, 1, 2, 3, 4 });
            tmpUDR.Add(UDRs.u4, new int[] { 0, 1, 2, 3, 4, 5 });
            tmpUDR.Add(UDRs.u8, new int[] { 0, 1, 2, 3, 4, 5 });

            // inner table 25
            mPossibleFilters.Add(Speeds.s12_5, tmpUDR);
            tmpUDR = new Dictionary<UDRs, int[]>();
            tmpUDR.Add(UDRs.u0_25, new int[] { 0 });
            tmpUDR.Add(UDRs.u0_5, new int[] { 0, 1, 2 });
            tmpUDR.Add(UDRs.u1, new int[] { 0, 1, 2, 3 });
            tmpUDR.Add(UDRs.u2, new int[] { 0, 1, 2, 3, 4 });
            tmpUDR.Add(UDRs.u4, new int[] { 0, 1, 2, 3, 4 });
            tmpUDR.Add(UDRs.u8, new int[] { 0, 1, 2, 3, 4 });

            // inner table 37.5
            mPossibleFilters.Add(Speeds.s25, tmpUDR);
            tmpUDR = new Dictionary<UDRs, int[]>();
            tmpUDR.Add(UDRs.u0_25, new int[] { 0 });
            tmpUDR.Add(UDRs.u0_5, new int[] { 0 });
            tmpUDR.Add(UDRs.u1, new int[] { 0, 8 });
            tmpUDR.Add(UDRs.u2, new int[] { 0, 8, 9 });
            tmpUDR.Add(UDRs.u4, new int[] { 0, 8, 9, 10 });
            tmpUDR.Add(UDRs.u8, new int[] { 0, 8, 9, 10 });

            // inner table 75
            mPossibleFilters.Add(Speeds.s37_5, tmpUDR);
            tmpUDR = new Dictionary<UDRs, int[]>();
            tmpUDR.Add(UDRs.u0_25, new int[] { 0 });
            tmpUDR.Add(UDRs.u0_5, new int[] { 0 });
            tmpUDR.Add(UDRs.u1, new int[] { 0, 6 });
            tmpUDR.Add(UDRs.u2, new int[] { 0, 6, 7 });
            tmpUDR.Add(UDRs.u4, new int[] { 0, 6, 7,10 });
            tmpUDR.Add(UDRs.u8, new int[] { 0, 6, 7,10 });

            // inner table 100
            mPossibleFilters.Add(Speeds.s75, tmpUDR);
            tmpUDR = new Dictionary<UDRs, int[]>();
            tmpUDR.Add(UDRs.u0_25, new int[] { 0 });
            tmpUDR.Add(UDRs.u0_5, new int[] { 0 });
            tmpUDR.Add(UDRs.u1, new int[] { 0 });
            tmpUDR.Add(UDRs.u2, new int[] { 0, 1, 2 });
            tmpUDR.Add(UDRs.u4, new int[] { 0, 1, 2,3 });
            tmpUDR.Add(UDRs.u8, new int[] { 0, 1, 2,3 });

            // inner table 150
            mPossibleFilters.Add(Speeds.s100, tmpUDR);
            tmpUDR = new Dictionary<UDRs, int[]>();
            tmpUDR.Add(UDRs.u0_25, new int[] { 0 });
            tmpUDR.Add(UDRs.u0_5, new int[] { 0 });
            tmpUDR.Add(UDRs.u1, new int[] { 0 });
            tmpUDR.Add(UDRs.u2, new int[] { 0, 6 });
            tmpUDR.Add(UDRs.u4, new int[] { 0, 6, 8 });
            tmpUDR.Add(UDRs.u8, new int[] { 0, 6, 8, 9 });

            // The last inner table is added here, so the outer dictionary ends with all nine
            // speeds.
            mPossibleFilters.Add(Speeds.s150, tmpUDR);
        }

        /// <summary>
        /// Fills the default for each of the 54 speed and UDR pairs in the same order as
        /// InitFilterDictionaries. A value changed here must stay inside the matching allowed list,
        /// or the sub list will not show the default.
        /// </summary>
        private void InitDefaultsDictionaries()
        {
            mDefaultFilter = new Dictionary<Speeds, Dictionary<UDRs, int>>();
            Dictionary<UDRs, int> tmpUDR = new Dictionary<UDRs, int>();

            // inner table 1.25
            tmpUDR.Add(UDRs.u0_25, 15);
            tmpUDR.Add(UDRs.u0_5, 15);
            tmpUDR.Add(UDRs.u1, 17);
            tmpUDR.Add(UDRs.u2, 17);
            tmpUDR.Add(UDRs.u4, 20);
            tmpUDR.Add(UDRs.u8, 20);
            mDefaultFilter.Add(Speeds.s1_25, tmpUDR);

            // inner table 2.5
            tmpUDR = new Dictionary<UDRs, int>();
            // For this speed the default does not grow with the UDR: u1 selects 18 and u2 selects
            // 12.
            tmpUDR.Add(UDRs.u0_25, 14);
            tmpUDR.Add(UDRs.u0_5, 14);
            tmpUDR.Add(UDRs.u1, 18);
            tmpUDR.Add(UDRs.u2, 12);
            tmpUDR.Add(UDRs.u4, 19);
            tmpUDR.Add(UDRs.u8, 19);
            mDefaultFilter.Add(Speeds.s2_5, tmpUDR);

            // inner table 5
            tmpUDR = new Dictionary<UDRs, int>();
            tmpUDR.Add(UDRs.u0_25, 13);
            tmpUDR.Add(UDRs.u0_5, 14);
            tmpUDR.Add(UDRs.u1, 14);
            tmpUDR.Add(UDRs.u2, 13);
            tmpUDR.Add(UDRs.u4, 16);
            tmpUDR.Add(UDRs.u8, 16);
            mDefaultFilter.Add(Speeds.s5, tmpUDR);

            // inner table 12.5
            tmpUDR = new Dictionary<UDRs, int>();
            tmpUDR.Add(UDRs.u0_25, 2);
            tmpUDR.Add(UDRs.u0_5, 3);
            tmpUDR.Add(UDRs.u1, 4);
            tmpUDR.Add(UDRs.u2, 3);
            tmpUDR.Add(UDRs.u4, 5);
            tmpUDR.Add(UDRs.u8, 5);
            mDefaultFilter.Add(Speeds.s12_5, tmpUDR);

            // inner table 25
            tmpUDR = new Dictionary<UDRs, int>();
            tmpUDR.Add(UDRs.u0_25, 0);
            tmpUDR.Add(UDRs.u0_5, 2);
            tmpUDR.Add(UDRs.u1, 3);
            tmpUDR.Add(UDRs.u2, 3);
            tmpUDR.Add(UDRs.u4, 4);
            tmpUDR.Add(UDRs.u8, 4);
            mDefaultFilter.Add(Speeds.s25, tmpUDR);

            // inner table 37.5
            tmpUDR = new Dictionary<UDRs, int>();
            tmpUDR.Add(UDRs.u0_25, 0);
            tmpUDR.Add(UDRs.u0_5, 0);
            tmpUDR.Add(UDRs.u1, 8);
            tmpUDR.Add(UDRs.u2, 8);
            tmpUDR.Add(UDRs.u4, 10);
            tmpUDR.Add(UDRs.u8, 10);
            mDefaultFilter.Add(Speeds.s37_5, tmpUDR);

            // inner table 75
            tmpUDR = new Dictionary<UDRs, int>();
            tmpUDR.Add(UDRs.u0_25, 0);
            tmpUDR.Add(UDRs.u0_5, 0);
            tmpUDR.Add(UDRs.u1, 6);
            tmpUDR.Add(UDRs.u2, 6);
            tmpUDR.Add(UDRs.u4, 10);
            tmpUDR.Add(UDRs.u8, 10);
            mDefaultFilter.Add(Speeds.s75, tmpUDR);

            // inner table 100
            tmpUDR = new Dictionary<UDRs, int>();
            tmpUDR.Add(UDRs.u0_25, 0);
            tmpUDR.Add(UDRs.u0_5, 0);
            tmpUDR.Add(UDRs.u1, 0);
            tmpUDR.Add(UDRs.u2, 1);
            tmpUDR.Add(UDRs.u4, 3);
            tmpUDR.Add(UDRs.u8, 3);
            mDefaultFilter.Add(Speeds.s100, tmpUDR);

            // inner table 150
            tmpUDR = new Dictionary<UDRs, int>();
            tmpUDR.Add(UDRs.u0_25, 0);
            tmpUDR.Add(UDRs.u0_5, 0);
            tmpUDR.Add(UDRs.u1, 0);
            tmpUDR.Add(UDRs.u2, 6);
            tmpUDR.Add(UDRs.u4, 8);
            tmpUDR.Add(UDRs.u8, 9);
            mDefaultFilter.Add(Speeds.s150, tmpUDR);
        }

        /// <summary>
        /// Builds the shared text table. Entries are looked up by array index, so each string must
        /// keep its number in front and sit at the matching index.
        /// </summary>
        private void InitFilters()
        {
            mFilterStringList = new string[MAX_FILTER_NUM];
            // GetFilterNumberFromFilterString depends on the colon after the number; text without
            // it would come back whole.
            mFilterStringList[0] = "0: dc";
            mFilterStringList[1] = "1: 40 - 50";
            mFilterStringList[2] = "2: 15 - 37.5";
            mFilterStringList[3] = "3: 7.5 - 18.75";
            mFilterStringList[4] = "4: 2.5 - 6.25";
            mFilterStringList[5] = "5: 0.625 - 1.5625";
            mFilterStringList[6] = "6: 30 - 75";
            mFilterStringList[7] = "7: 7.5 - 18.75";
            mFilterStringList[8] = "8: 20 - 37.5";
            mFilterStringList[9] = "9: 10 - 18.75";
            mFilterStringList[10] = "10: 1.875 - 4.6875";
            mFilterStringList[11] = "11: 16 - 20";
            mFilterStringList[12] = "12: 5 - 10";
            mFilterStringList[13] = "13: 5 - 10";
            mFilterStringList[14] = "14: 1 - 2.5";
            mFilterStringList[15] = "15: 2 - 5";
            mFilterStringList[16] = "16: 0.25 - 0.625";
            mFilterStringList[17] = "17: 0.5 - 1.25";
            mFilterStringList[18] = "18: 0.5 - 1.25";
            mFilterStringList[19] = "19: 0.25 - 0.625";
            mFilterStringList[20] = "20: 0.625 - 0.15625";
        }

        /// <summary>
        /// Computed on every read from the current Speed, UDR and SubListOn, so reading it twice
        /// can return different arrays if a setter ran in between.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public string[] FilterStringList
        {
            get { return GetAllOrSubLists(); }
        }

        /// <summary>
        /// Follows the current Speed and UDR. With the constructor's s5 and u2 it yields "13: 5 -
        /// 10".
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public string DefaultFilterString
        {
            get { return GetDefaultString(); }
        }

        /// <summary>
        /// The default number doubles as the index into mFilterStringList. For example, s1_25 with
        /// u0_25 gives 15, which maps to "15: 2 - 5".
        /// </summary>
        private string GetDefaultString()
        {
            int def = GetDefaultFilter(mSpeed, mUDR);
            return mFilterStringList[def];
        }


        /// <summary>
        /// Both branches store the result in mFilters before returning it, so the field always
        /// holds the latest list handed out.
        /// </summary>
        private string[] GetAllOrSubLists()
        {
            // Trace for s1_25 with u0_25: the allowed list is {0, 15}, so the result is {"0: dc",
            // "15: 2 - 5"}.
            if (mSubListOn)
            {
                int[] filt;
                filt = GetFilters(mSpeed, mUDR);
                
                // The result has exactly as many entries as the allowed list; a list holding only
                // {0} yields a single "0: dc".
                mFilters = new string[filt.Length]; 
                for (int i = 0; i < filt.Length; i++)
                {
                    // The order follows the allowed list, which is ascending, so the strings come
                    // out ordered by filter number.
                    mFilters[i] = mFilterStringList[filt[i]];
                }
            }
            else
            {
                // The array assigned on this line is replaced at once, so the caller receives
                // mFilterStringList itself. Writing into that returned array changes what later
                // reads of either property return.
                mFilters = new string[MAX_FILTER_NUM];
                mFilters = mFilterStringList;
            }
            return mFilters;
        }

    }


    /// <summary>
    /// The fixture sits in the same assembly, which lets it call the internal GetFilters and
    /// GetDefaultFilter directly.
    /// </summary>
    [TestFixture]
    public class TestDigitalFilters
    {
        #region Filters
        [Test]
        public void FilterStringsTest()
        {
            DigitalFilters mdf = new DigitalFilters();
            mdf.SubListOn = false;

            Assert.AreEqual(mdf.FilterStringList[0], "0: dc");
            Assert.AreEqual(mdf.FilterStringList[15], "15: 2 - 5");
            Assert.AreEqual(mdf.FilterStringList[17], "17: 0.5 - 1.25");
            Assert.AreEqual(mdf.FilterStringList[19], "19: 0.25 - 0.625");

        }

        [Test]
        public void FilterFromFilterStringTest()
        {
            string FilterStr = "";
            
            DigitalFilters mdf = new DigitalFilters();
            FilterStr = mdf.GetFilterNumberFromFilterString("13: 5 - 10");
            Assert.AreEqual(FilterStr, "13");

            // Only the first colon matters, so the second colon is left in the discarded tail.
            FilterStr = mdf.GetFilterNumberFromFilterString("13: 5: 10" );
            Assert.AreEqual(FilterStr, "13");

            // Funky case where no ":" is returned, it should just return what it was sent.
            FilterStr = mdf.GetFilterNumberFromFilterString("13");
            Assert.AreEqual(FilterStr, "13");

            // Without a colon the whole input is returned, even when a number leads it.
            FilterStr = mdf.GetFilterNumberFromFilterString("13 5 - 10");
            Assert.AreEqual(FilterStr, "13 5 - 10");

            // Splitting an empty string gives one empty element, so the result is "" and no
            // IndexOutOfRangeException occurs.
            FilterStr = mdf.GetFilterNumberFromFilterString("");
            Assert.AreEqual(FilterStr, "");


        }
            

        /// <summary>
        /// Each case picks a different speed so the test spans both the low and high ends of the
        /// default table.
        /// </summary>
        [Test]
        public void GetDefaultFilterTest()
        {
            int number;
            DigitalFilters mdf = new DigitalFilters();

            number = mdf.GetDefaultFilter(DigitalFilters.Speeds.s1_25, DigitalFilters.UDRs.u0_25);
            Assert.AreEqual(number, 15); // expect to get 15: 2 - 5

            number = mdf.GetDefaultFilter(DigitalFilters.Speeds.s5, DigitalFilters.UDRs.u1);
            Assert.AreEqual(number, 14); // expect to get 14: 1 - 2.5

            number = mdf.GetDefaultFilter(DigitalFilters.Speeds.s25, DigitalFilters.UDRs.u8);
            Assert.AreEqual(number, 4); // 4: 2.5 - 6.25

            number = mdf.GetDefaultFilter(DigitalFilters.Speeds.s75, DigitalFilters.UDRs.u2);
            Assert.AreEqual(number, 6); // 6: 30 - 75

            number = mdf.GetDefaultFilter(DigitalFilters.Speeds.s150, DigitalFilters.UDRs.u4);
            Assert.AreEqual(number, 8); // 8: 20 - 37.5
        }

        /// <summary>
        /// The expected arrays repeat the tables in InitFilterDictionaries, so changing a list
        /// there requires the same change here.
        /// </summary>
        [Test]
        public void GetFiltersTest()
        {
            int[] filts;
            DigitalFilters mdf = new DigitalFilters();

	        filts = mdf.GetFilters(DigitalFilters.Speeds.s1_25, DigitalFilters.UDRs.u0_25);
	        // NUnit's AreEqual compares arrays element by element, so a new array with equal
	        // contents passes.
	        Assert.AreEqual(filts, new int[] {0, 15});
	
	        filts = mdf.GetFilters(DigitalFilters.Speeds.s2_5, DigitalFilters.UDRs.u1);
	        Assert.AreEqual(filts, new int[] {0, 12, 14, 18});
	        
	        filts = mdf.GetFilters(DigitalFilters.Speeds.s12_5, DigitalFilters.UDRs.u4);
	        Assert.AreEqual(filts, new int[] {0, 1, 2, 3, 4, 5});

	        filts = mdf.GetFilters(DigitalFilters.Speeds.s37_5, DigitalFilters.UDRs.u8);
	        Assert.AreEqual(filts, new int[]  {0, 8, 9, 10});

	        filts = mdf.GetFilters(DigitalFilters.Speeds.s100, DigitalFilters.UDRs.u0_5);
	        Assert.AreEqual(filts, new int[]  {0});

	        filts = mdf.GetFilters(DigitalFilters.Speeds.s150, DigitalFilters.UDRs.u2);
	        Assert.AreEqual( filts, new int[]  {0, 6});
	
        }

        /// <summary>
        /// Locks the full list length to MAX_FILTER_NUM; changing that constant or the table size
        /// breaks this test.
        /// </summary>
        [Test]
        public void GetFullFilterListTest()
        {
            DigitalFilters mdf = new DigitalFilters();
            mdf.SubListOn = false;
            string[] list = mdf.FilterStringList;
            Assert.AreEqual(mdf.FilterStringList.Length, 21);

        }
        /// <summary>
        /// Sets all three selection members before reading, since the sub list is resolved at read
        /// time.
        /// </summary>
        [Test]
        public void GetsubFilterListTest()
        {
            DigitalFilters mdf = new DigitalFilters();
            mdf.Speed =  DigitalFilters.Speeds.s1_25;
            mdf.UDR = DigitalFilters.UDRs.u0_25;
            // With this pair the allowed list is {0, 15}, so the sub list has two entries.
            mdf.SubListOn = true;
            string[] substr = {"0: dc", "15: 2 - 5" };

            // Each read of FilterStringList rebuilds the array, so these two asserts index two
            // separate but equal results.
            Assert.AreEqual(mdf.FilterStringList[0], substr[0]);
            Assert.AreEqual(mdf.FilterStringList[1], substr[1]);
        }

        #endregion Filters
    }
}
