using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Peltetec.FTIR.ApplicationDirectories;
using NLog;
using NUnit.Framework;
using System.Threading;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    [TestFixture]
    public class Testtimepertest
    {
        [Test]
        public void LoadAndSave()
        {
            string testname = "Testtimepertest";
            timepertest pass = new timepertest(testname, 60);
            pass.Start();
            Thread.Sleep(10);
            pass.Stop();

            timepertest fail = new timepertest(testname, 70);

            // The 70 s default is never used here, because the second instance loads the history
            // that the first one just saved.
            Assert.AreEqual(pass.HowLongForTest(), fail.HowLongForTest());
        }
    }

    /// <summary>
    /// Keeps track of how long a test takes. Can be used to estimate time it will take to run a test again (useful for progress bars)
    /// </summary>
    public class timepertest
    {
        protected static NLog.Logger logger = NLog.LogManager.GetLogger("PerformanceValidation");

        private List<long> previousHowLongForTest;

        // Timer values
        private DateTime mStartTime;
        private DateTime mStopTime;
        private TimeSpan mDefaultTime;
        private string mFilePath;

        /// <summary>
        /// Marks the start time
        /// </summary>
        public void Start()
        {
            mStartTime = System.DateTime.Now;
        }

        /// <summary>
        /// Sets the stop time, and adds the new result to the list of previous results
        /// </summary>
        public void Stop()
        {
            mStopTime = System.DateTime.Now;
            TimeSpan span = mStopTime - mStartTime;

            // At most four durations are kept: the oldest is dropped once there are already four.
            if (previousHowLongForTest.Count > 3)
            {
                previousHowLongForTest.RemoveAt(0);
            }
            previousHowLongForTest.Add(span.Ticks);

            SaveQueue();
        }

        /// <summary>
        /// Returns average amount of time taken to run this test. Will return default time if no saved results are detected
        /// </summary>
        public TimeSpan HowLongForTest()
        {
            if (previousHowLongForTest.Count > 0)
            {
                long val = 0;
                foreach (long num in previousHowLongForTest)
                {
                    val = val + num;
                }
                // This is an integer mean of the ticks, for example 10 and 20 ticks give 15.
                val = val / previousHowLongForTest.Count;
                return new TimeSpan(val);
            }
            // The default is used only when no history exists, whether because no file was found
            // or because it failed to load.
            return mDefaultTime;
        }

        public timepertest(string sFileName, int defaultTimeInSeconds)
        {
            mDefaultTime = TimeSpan.FromSeconds(defaultTimeInSeconds);
            previousHowLongForTest = new List<long>(4);
            mFilePath = DataDirectories.ValidationFolder + "\\" + sFileName + ".xml";
            // This must run after the list is created, so a failed load still leaves an empty
            // list.
            LoadQueue();
        }

        /// <summary>
        /// Loads list of previous results
        /// </summary>
        private void LoadQueue()
        {
            try
            {
                if (File.Exists(mFilePath))
                {
                    XmlSerializer serializer = new XmlSerializer(previousHowLongForTest.GetType());
                    TextReader textReader = new StreamReader(mFilePath);
                    previousHowLongForTest = (List<long>)serializer.Deserialize(textReader);
                    textReader.Close();
                }
            }
            catch (Exception e)
            {
                // Load errors are only logged, so the estimate falls back to the default.
                logger.ErrorException("timepertest.LoadQueue(): Can't load recorded run time for " + mFilePath, e);
            }
        }

        /// <summary>
        /// Saves list of previous results
        /// </summary>
        private void SaveQueue()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(previousHowLongForTest.GetType());
                TextWriter textWtiter = new StreamWriter(mFilePath);
                serializer.Serialize(textWtiter, previousHowLongForTest);
                textWtiter.Close();
            }
            catch (Exception e)
            {
                logger.ErrorException("TimePerTest.SaveQueue(): Can't save recorded run time for " + mFilePath, e);
            }
        }
    }
}
