/*
 * Wraps one ResPro document so the method editor can load, scan, transform, select and save
 * spectra through it. The wrapped IStdDoc is set by the constructor, CreateDocument, LoadBspFile
 * or LoadDoc, and most other members forward straight to it, so they need HasDocument to be true
 * first. Calls returning an int status treat any non-zero value as failure: they throw an
 * Exception built from the document's ErrorString, log it and rethrow. Document lists and path
 * handling come from the shared ITalkToRespro instance.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using WinIRPro;
using Peltetec.FTIR.Properties;

namespace Peltetec.FTIR.TalkToResPro
{
	public class WrappedBCStdDoc
	{
		/// <summary>
		/// Internal so other classes in the assembly can reach the raw COM document; null until a
		/// document is created, loaded or passed in.
		/// </summary>
		internal IStdDoc mStdDoc;
		/// <summary>
		/// Every wrapper shares the one ITalkToRespro from TalkToResProFactory, so DocList calls
		/// act on the same ResPro application.
		/// </summary>
		private readonly ITalkToRespro talkToResPro = TalkToResProFactory.talkToResPro;
		private static readonly NLog.Logger logger = NLog.LogManager.GetLogger("MethodEditor");

		/// <summary>
		/// Not passed to ResPro as is: DoScan and DoBackground map Yes to 1 and No to 0 for
		/// SetBlockForScan.
		/// </summary>
		public enum Synchronous
		{
			Yes = 0,
			No = 1
		}

		public WrappedBCStdDoc(IStdDoc stdDoc)
		{
			mStdDoc = stdDoc;
		}

		public WrappedBCStdDoc()
		{

		}

		/// <summary>
		/// The document opened from the method file is not kept; mStdDoc ends up pointing at the
		/// new document made by CreateDocument.
		/// </summary>
		public void LoadCLMFile(string pathAndFileName, string docListPathAndFileName)
		{
			if (File.Exists(pathAndFileName))
			{
				if (talkToResPro.DocList != null)
				{
					talkToResPro.DocList.Open(pathAndFileName);
				}
				CreateDocument(docListPathAndFileName);
			}
			else
			{
				string msg = string.Format(Resources.MethodFileNotFound, pathAndFileName);
				throw new FileNotFoundException(msg);
			}
		}

		/// <summary>
		/// A null path leaves mStdDoc null, dropping any earlier document; otherwise the new
		/// document is saved at once under the path with ".." segments resolved.
		/// </summary>
		public void CreateDocument(string docListPathAndFileName)
		{
			BCStdDoc newDoc = null;

			// Create a new document
			if (docListPathAndFileName != null)
			{
				newDoc = (BCStdDoc)talkToResPro.DocList.Add(docListPathAndFileName);
				newDoc.Save(talkToResPro.StripDoubleDotsFromFilename(docListPathAndFileName), 1);
			}

			// Done
			mStdDoc = newDoc;
		}

		/// <summary>
		/// COM arrays need not start at index 0, so the length comes from the bounds: lower 1 and
		/// upper 512 give 512 elements, copied in order from index 0.
		/// </summary>
		public static double[] GetArrayFromYData(IYData iyData)
		{
			Array tmpArray = (Array)iyData.get_DataArray();
			int uB = tmpArray.GetUpperBound(0);
			int lB = tmpArray.GetLowerBound(0);

			return SystemArrayToDoubleArray(tmpArray, uB, lB);
		}

		private static double[] SystemArrayToDoubleArray(ICollection spectrumDataArray,
			int upperBound, int lowerBound)
		{
			double[] dArrayData = new double[upperBound - lowerBound + 1];
			spectrumDataArray.CopyTo(dArrayData, 0); // Copy data from IY data into double array
			return dArrayData;
		}

		/// <summary>
		/// Opens the file in ResPro only and leaves mStdDoc unchanged; a missing file throws
		/// FileNotFoundException without logging, while open failures are logged and rethrown.
		/// </summary>
		public void LoadBspFileToResPro(string pathAndFileName)
		{
			if (File.Exists(pathAndFileName))
			{
				try
				{
					if (talkToResPro.DocList != null)
					{
						talkToResPro.DocList.Open(pathAndFileName);
					}
					else
					{
						logger.Error("LoadBspFileToResPro - DocList = NULL ");
						throw new Exception("DocList is null, not connected to ResPro");
					}
				}
				catch (Exception e)
				{
					logger.ErrorException("Could not open " + pathAndFileName, e);
					throw;
				}
			}
			else
			{
				throw new FileNotFoundException(pathAndFileName);
			}
		}

		/// <summary>
		/// Unlike LoadBspFileToResPro, this starts ResPro first and keeps the opened document as
		/// mStdDoc; a null result from Open becomes a FileLoadException.
		/// </summary>
		public void LoadBspFile(string pathAndFileName)
		{
			talkToResPro.StartWirp();
			BCStdDoc newDoc;
			if (File.Exists(pathAndFileName))
			{
				try
				{
					if (talkToResPro.DocList != null)
					{
						newDoc = (BCStdDoc)talkToResPro.DocList.Open(pathAndFileName);
						if (newDoc == null)
						{
							logger.Error("LoadBspFile - StdDoc = NULL ");
							throw new FileLoadException(pathAndFileName);
						}
					}
					else
					{
						logger.Error("LoadBspFile - DocList = NULL ");
						throw new Exception("DocList is null, not connected to ResPro");
					}
				}
				catch (Exception e)
				{
					logger.ErrorException("Could not open " + pathAndFileName, e);
					throw;
				}
			}
			else
			{
				throw new FileNotFoundException(pathAndFileName);
			}

			mStdDoc = newDoc;
		}

		public void AbortScan()
		{
			try
			{
				mStdDoc.AbortScan();
			}
			catch (Exception e)
			{
				logger.ErrorException("AbortScan() failed in Respro", e);
				throw;
			}
		}

		public void SetupScan(IScan scan)
		{
			try
			{
				int result = mStdDoc.SetupScan(scan);
				if (result != 0)
				{
					throw new Exception(mStdDoc.ErrorString());
				}
			}
			catch (Exception e)
			{
				logger.ErrorException("SetupScan failed in Respro", e);
				throw;
			}
		}

		public void SetupScope()
		{
			try
			{
				int result = mStdDoc.SetupScope();
				if (result != 0)
				{
					throw new Exception(mStdDoc.ErrorString());
				}
			}
			catch (Exception e)
			{
				logger.ErrorException("SetupScope failed in Respro", e);
				throw;
			}
		}

		public void Background(IScan scan, string bkgFileName, Synchronous synch = Synchronous.Yes)
		{
			DoBackground(scan, bkgFileName, synch);
		}

		public void Background(IStingrayRapidScan scan, string bkgFileName, Synchronous synch = Synchronous.Yes)
		{
			DoBackground(scan, bkgFileName, synch);
		}

		/// <summary>
		/// Shared by both Background overloads because the COM call takes either scan type as an
		/// object.
		/// </summary>
		private void DoBackground(object scan, string bkgFileName, Synchronous synch)
		{
			try
			{
				SelectAll(0);
				mStdDoc.SetBlockForScan(synch == Synchronous.Yes ? 1 : 0);

				int result = mStdDoc.Background(scan, bkgFileName);
				// Blocking is switched back on right after the call and before the result is
				// checked, so later calls on this document block even after an asynchronous start.
				mStdDoc.SetBlockForScan(1);
				if (result != 0)
				{
					throw new Exception(mStdDoc.ErrorString());
				}
			}
			catch (Exception e)
			{
				logger.ErrorException("Background scan failed in Respro", e);
				throw;
			}
		}

		public void Scan(IScan scan, Synchronous synch = Synchronous.Yes)
		{
			DoScan(scan, synch);
		}

		public void Scan(IStingrayRapidScan scan, Synchronous synch = Synchronous.Yes)
		{
			DoScan(scan, synch);
		}

		private void DoScan(object scan, Synchronous synch)
		{
			try
			{
				SelectAll(0);
				mStdDoc.SetBlockForScan(synch == Synchronous.Yes ? 1 : 0);
				int result = mStdDoc.Scan(scan);
				mStdDoc.SetBlockForScan(1);
				if (result != 0)
				{
					throw new Exception(mStdDoc.ErrorString());
				}
			}
			catch (Exception e)
			{
				logger.ErrorException("Scan failed in Respro", e);
				throw;
			}
		}

		/// <summary>
		/// Does nothing without a document; saving passes 1 with the file name, discarding passes 0
		/// and null.
		/// </summary>
		public void CloseDoc(bool saveChanges, string fileName)
		{
			if (mStdDoc != null)
			{
				try
				{
					if (saveChanges)
					{
						mStdDoc.CloseDoc(1, fileName);
					}
					else
					{
						mStdDoc.CloseDoc(0, null);
					}
				}
				catch (Exception e)
				{
					logger.ErrorException("closeDoc failed in Respro", e);
					throw;
				}
			}
		}

		/// <summary>
		/// Any exception from the lookup, including one from a null document, counts as the
		/// spectrum being absent.
		/// </summary>
		public bool HasSpectra(string strSpectraName)
		{
			try
			{
				GetSpectra(strSpectraName);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		public ISpectrum GetSpectra(string strSampleName)
		{
			return ((ISpectrum)mStdDoc.get_Spectra(strSampleName));
		}

		public ISpectrum GetSpectra(int oneBasedIndex)
		{
			return ((ISpectrum)mStdDoc.get_Spectra(oneBasedIndex));
		}

		public ISpectrum Spectrum
		{
			get { return ((ISpectrum)mStdDoc.Spectrum); }
		}

		public void SelectAll(int p)
		{
			mStdDoc.SelectAll(p);
		}

		public void Transform(object sub, int p)
		{
			try
			{
				int result = mStdDoc.Transform(sub, p);
				if (result != 0)
				{
					throw new Exception(mStdDoc.ErrorString());
				}
			}
			catch (Exception e)
			{
				logger.ErrorException("Transform failed in Respro (Check Spectra are available)", e);
				throw;
			}
		}

		public void Select(int oneBasedSpectrumIndex, bool addOrRemove)
		{
			mStdDoc.Select(oneBasedSpectrumIndex, addOrRemove);
		}

		public void Select(string spectrumName, bool addOrRemove)
		{
			mStdDoc.Select(spectrumName, addOrRemove);
		}

		/// <summary>
		/// These overloads pass null as the second argument instead of a bool.
		/// </summary>
		public void Select(int oneBasedSpectrumIndex)
		{
			mStdDoc.Select(oneBasedSpectrumIndex, null);
		}

		public void Select(string spectrumName)
		{
			mStdDoc.Select(spectrumName, null);
		}

		public string Name
		{
			get { return mStdDoc.Name; }
		}

		public ITransform CreateTransform(string transformType)
		{
			return ((ITransform)mStdDoc.CreateTransform(transformType));
		}

		public void Cut()
		{
			mStdDoc.Cut();
		}

		public void Paste()
		{
			mStdDoc.Paste();
		}

		public int Count()
		{
			return mStdDoc.Count();
		}

		public void Save(string fileName, bool overwrite)
		{
			mStdDoc.Save(fileName, overwrite);
		}

		public void Save()
		{
			mStdDoc.Save(null, true);
		}

		public void Copy()
		{
			mStdDoc.Copy();
		}

		public void LoadDoc(BCStdDoc bCStdDoc)
		{
			mStdDoc = bCStdDoc;
		}

		/// <summary>
		/// Decrements the runtime callable wrapper's reference count; mStdDoc still holds the
		/// reference, and once the count reaches zero any further call through it throws
		/// InvalidComObjectException.
		/// </summary>
		public void ReleaseComObject()
		{
			Marshal.ReleaseComObject(mStdDoc);
		}

		public int SelCount()
		{
			return mStdDoc.SelCount();
		}

		public bool HasDocument()
		{
			return !(mStdDoc == null);
		}

		public void SetScan(IScan scan)
		{
			mStdDoc.SetScan(scan);
		}

		/// <summary>
		/// Same COM method as the IScan overload; the separate signatures only let callers pass
		/// either scan type.
		/// </summary>
		public void SetScan(IStingrayRapidScan scan)
		{
			mStdDoc.SetScan(scan);
		}
	}
}
