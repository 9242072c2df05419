/*
 * Declares the operations for driving the WinIRPro application: starting and polling Wirp,
 * reaching its documents, scans, accessory notifier and application object, fetching or creating
 * wrapped documents, and reading the instrument model.
 */
using static Peltetec.FTIR.TalkToResPro.FTIRConsts;
using Peltetec.FTIR.AccessoryRecognition;
using WinIRPro;

namespace Peltetec.FTIR.TalkToResPro
{
    public interface ITalkToRespro
    {
        void StartWirp();
        bool IsWirpAlive();
        IDocuments DocList { get; }
        IScan TheScan { get; }
        IStingrayRapidScan StingRayScan { get; }
        void InitializeMethod();
        void InitializeStingrayMethod();
        IStdDoc Get_CurrentDoc();
        WrappedBCStdDoc Get_CurrentDoc_Wrapped();
        WrappedBCStdDoc CreateNewTemporaryDoc(string filename);
        InstrumentType GetModel();
        int NumberOpenDocuments();
        /// <summary>
        /// Tests pass it a working-directory path with appended "..\" segments and load the file
        /// named by the result.
        /// </summary>
        string StripDoubleDotsFromFilename(string RelativePath);
        void ShowApplicationHelp(uint helpId);
        IAccessoryChangeNotifier TheChangeNotifier { get; }
        IBCApplication WirpExe { get; }
    }
}
