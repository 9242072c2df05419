/*
 * Collects header strings and numbered result strings in one fixed-size array, then writes that
 * array to a text file with one entry per line. Headers go in the first MaxHeaders slots and
 * results in the slots after them. Each kind has its own cursor: the indexed insert overloads move
 * it, and the plain overloads advance it. Clear must be called again after changing MaxHeaders or
 * MaxResults, because the array size is fixed when it is built.
 */
using System;
using System.IO;

using NLog;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class FactoryData
    {
        #region Attributes

        public string[] mFileResults;
        private string mFileLocation;
        private int _headerIndex;
        private int _resultIndex;

        #endregion

        #region Properties

        public string FileLocation
        {
            get { return mFileLocation; }
            set { mFileLocation = value; }
            }
        #endregion

        #region Constructors

        //Constants for collection initialization
        public int MaxHeaders = 15;
        public int MaxResults = 400;

        /// <summary>
        /// Field initializers run before this body, so Clear here allocates 15 + 400 = 415 slots.
        /// </summary>
        public FactoryData(string FileLocation)
        {
            mFileLocation = FileLocation;
            _headerIndex = 0;
            _resultIndex = 0;
            this.Clear();
        }
        #endregion

        #region Public Interface

        public void Clear()
        {
            mFileResults = new string[MaxHeaders + MaxResults];
        }

        public void InsertHeader(int index, Object o)
        {
            try
            {
                _headerIndex = index;
                this.InsertHeader(o);
            }
            catch (Exception ex)
            {
                logger.FatalException("FactoryData.InsertHeader(int index, object o): Unable to insert item at index: " + index, ex);
                throw;
            }
        }

        public void InsertHeader(Object o)
        {
            try
            {
                // A null o throws here, and so does a cursor past the array end; the error is
                // logged and rethrown.
                mFileResults[this._headerIndex] = o.ToString();
            }
            catch (Exception ex)
            {
                logger.FatalException("FactoryData.InsertHeader(object o): Unable to insert item at index: " + this._headerIndex, ex);
                throw;
            }

            // This is reached only when the store succeeded, so a failed insert leaves the cursor
            // unchanged.
            _headerIndex++;
        }

        public void InsertResult(int index, Object o)
        {
            try
            {
                this._resultIndex = index;
                this.InsertResult(o);
            }
            catch (Exception ex)
            {
                logger.FatalException("FactoryData.InsertResult(int index, object o): Unable to insert item at index: " + this._resultIndex, ex);
                throw;
            }
        }

        public void InsertResult(Object o)
        {
            try
            {
                // The slot is offset past the headers. For example, result cursor 3 lands in slot
                // 18 as "RESULT_3:" followed by o's text.
                this.mFileResults[this._resultIndex + this.MaxHeaders] = "RESULT_" + this._resultIndex + ":" + o;
            }
            catch (Exception ex)
            {
                logger.FatalException("FactoryData.InsertResult(object o): Unable to insert item at index: " + this._resultIndex, ex);
                throw;
            }
            _resultIndex++;
        }

        public void WriteDataToFile()
        {
            // StreamWriter replaces any existing file at this path.
            TextWriter tw = new StreamWriter(mFileLocation);

            try
            {
                // Unfilled slots are null and are written as empty lines, so the file always has
                // one line per slot.
                foreach (string Result in mFileResults)
                {
                    tw.WriteLine(Result);
                }
            }
            finally
            {
                tw.Close();
            }
        }

        #endregion

        #region NLog Declaration
        private static readonly Logger logger = LogManager.GetLogger("PerformanceValidation");
        #endregion
    }
}
