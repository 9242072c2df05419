/*
 * NUnit fixture that tests WrappedBCStdDoc against the WinIRPro application reached through
 * TalkToResProFactory. Every test shares that one application, so Setup closes all its documents
 * before making a fresh wrapper, and TearDown closes that wrapper after the test. Tests load files
 * from a testfiles folder three levels above the working directory, then check spectrum counts,
 * selection, naming and the application's document list.
 */
using System;
using NUnit.Framework;
using WinIRPro;

namespace Peltetec.FTIR.TalkToResPro
{

    [TestFixture]
    public class TestWrappedBCStdDoc
    {
        /// <summary>
        /// Comes from the factory and is shared by every test.
        /// </summary>
        private readonly ITalkToRespro talkToResPro = TalkToResProFactory.talkToResPro;
        private WrappedBCStdDoc mwbcstdoc;

        private string GetTestFileName(string strBSPName)
        {
            var tempString = System.IO.Directory.GetCurrentDirectory();
            // Goes from the working directory up three levels into testfiles, then passes the
            // whole string through StripDoubleDotsFromFilename.
            string outputstring = talkToResPro.StripDoubleDotsFromFilename(tempString + @"\..\..\..\testfiles\" + strBSPName);

            return outputstring;
        }

        [SetUp]
        public void Setup()
        {
            // Clears documents left by earlier tests, so the DocList counts and DocList.Item(0)
            // below refer only to what this test opens.
            talkToResPro.WirpExe.CloseAll();
            mwbcstdoc = new WrappedBCStdDoc();
        }

        [TearDown]
        public void CloseDoc()
        {
            if (mwbcstdoc!=null) mwbcstdoc.CloseDoc(false, null);
        }
        
        [Test]
        public void TestLoadCLMFile()
        {
            // A path that does not exist must raise FileNotFoundException rather than yield an
            // empty document.
            Assert.Throws<System.IO.FileNotFoundException>(() => mwbcstdoc.LoadCLMFile(@"c:\Junk.clm", ""));
        }
        [Test]
        public void TestLoadBSPFile()
        {
            Assert.Throws<System.IO.FileNotFoundException>(() => mwbcstdoc.LoadBspFile(@"c:\Junk.bsp"));
        }
        [Ignore("Needs testfiles\\shorttermstabilitytestexcsci.clm, which the tree does not hold")]
        [Test]
        public void TestScanBackgroundandSpecta()
        {
            mwbcstdoc.LoadCLMFile(GetTestFileName(@"shorttermstabilitytestexcsci.clm"), @"TestScan.bsp");

            int docarraycount = mwbcstdoc.mStdDoc.Count();
            var scan = (Scan)talkToResPro.WirpExe.CreateScan("Rapid Scan");
            // With Synchronous.Yes each acquisition finishes before the count is read: one
            // spectrum after Background, a second after Scan.
            mwbcstdoc.Background(scan, "Current", WrappedBCStdDoc.Synchronous.Yes); 
            Assert.AreEqual(docarraycount + 1, mwbcstdoc.mStdDoc.Count());
            mwbcstdoc.Scan(scan, WrappedBCStdDoc.Synchronous.Yes);
            Assert.AreEqual(docarraycount + 2, mwbcstdoc.mStdDoc.Count());
            ISpectrum item = mwbcstdoc.Spectrum;
            Assert.IsNotNull(item);
            item.Name = "Friendly";
            // Lookup by name must find the spectrum renamed just above.
            item = mwbcstdoc.GetSpectra("Friendly"); //get by string
            Assert.AreEqual("Friendly", item.Name);
            item = mwbcstdoc.GetSpectra(1); //get by number
            Assert.AreEqual("Friendly",item.Name);
        }


        [Test]
        public void TestCloseDoc()
        {
            // Uses its own wrapper, not mwbcstdoc, so it can check the effect of CloseDoc
            // directly.
            var wrappedbcstdoc = new WrappedBCStdDoc();
            wrappedbcstdoc.LoadCLMFile(GetTestFileName(@"shorttermstabilitytestexcsci.clm"), "tests2.bsp");
            int filelocationcount = talkToResPro.DocList.Count;
            wrappedbcstdoc.CloseDoc(false, null);
            // Closing must change the application's document count measured after the load.
            Assert.AreNotEqual(filelocationcount, talkToResPro.DocList.Count);
        }
        
        [Test]
        public void TestSelects()
        {
            
            mwbcstdoc.LoadBspFile(GetTestFileName(@"lts.bsp"));
            // Select with only an index selects; passing false deselects, and each change shows in
            // SelCount.
            mwbcstdoc.Select(1);
            Assert.AreEqual(1, mwbcstdoc.SelCount());
            mwbcstdoc.Select(1, false);
            Assert.AreEqual(0, mwbcstdoc.SelCount());
            mwbcstdoc.Select("LTS 8", true);
            Assert.AreEqual(1, mwbcstdoc.SelCount());
            mwbcstdoc.Select("LTS 8", false);
            Assert.AreEqual(0, mwbcstdoc.SelCount());
            // lts.bsp is expected to hold 50 spectra.
            Assert.AreEqual(50, mwbcstdoc.Count());
            mwbcstdoc.SelectAll(0); //unselect all
            mwbcstdoc.Select(1);
            //do a copy paste test
            mwbcstdoc.Copy();//copy to the clipboard
            // The selected spectrum is copied to the clipboard and pasted back, and the test
            // expects the spectrum at index 2 to be named "LTS 8".
            mwbcstdoc.Paste();//paste the one on the top of the list
            ISpectrum item = mwbcstdoc.GetSpectra(2); //get by number
            Assert.AreEqual("LTS 8", item.Name);

            var loaddoc = new WrappedBCStdDoc();
                // Setup closed all other documents, so index 0 should be the one mwbcstdoc loaded,
                // and both wrappers must report the same count.
                loaddoc.LoadDoc((BCStdDoc)talkToResPro.DocList.Item((object)0));
            Assert.AreEqual(loaddoc.Count(),mwbcstdoc.Count());
        }

        [Test]
        public void Has_Spectra()
        {
            mwbcstdoc.LoadBspFile(GetTestFileName(@"lts.bsp"));
            // HasSpectra matches by spectrum name and returns false for a name that is not in the
            // file.
            Assert.IsTrue(mwbcstdoc.HasSpectra("LTS 8"));
            Assert.IsFalse(mwbcstdoc.HasSpectra("Hi THere"));
        }
    }
}
