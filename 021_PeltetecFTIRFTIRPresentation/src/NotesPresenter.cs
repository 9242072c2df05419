/*
 * Moves three note texts (method, sample scan, background scan) between a notes view and the scan
 * service. Refresh copies the service values into the view, and FormLeave copies the view back, so
 * edits reach the service only when the page is left. The presenter also listens on the shared
 * mediator and disables the background notes while dual ADC is on.
 */
using Peltetec.FTIR.ResproInterfaces;
using FTIRConsts = Peltetec.FTIR.TalkToResPro.FTIRConsts;

namespace Peltetec.FTIR.FTIRPresentation
{
  public class NotesPresenter : MethodEditorPresenterBase
  {
    #region Private Fields

    private readonly INotesView mNotesView;
    private readonly IScanResproService mResProScanService;
    private readonly PresenterMediator presenterMediator = PresenterMediator.Create();

    #endregion Private Fields

    #region Constructor

    public NotesPresenter(INotesView form, IScanResproService resProScanService, IMethodSubPageView form1)
      : base(form1)
    {
      mNotesView = form;
      mResProScanService = resProScanService;
      // The mediator skips handlers whose target has the firing caller's type, so this presenter
      // hears dual ADC changes from other presenter types only.
      presenterMediator.OnDualADCChanged += DualADCChanged;
    }

    #endregion Constructor

    #region Properties

    public string MethodNotes
    {
      get { return mNotesView.MethodNotes; }
    }

    public string SampleScanNotes
    {
      get { return mNotesView.SampleScanNotes; }
    }

    public string BacakgroundScanNotes
    {
      get { return mNotesView.BackgroundScanNotes; }
    }

    #endregion Properties

    #region Methods

    public override void FormLeave()
    {
      mResProScanService.MethodNotes = mNotesView.MethodNotes;
      mResProScanService.SampleNotes = mNotesView.SampleScanNotes;
      mResProScanService.BackgroundNotes = mNotesView.BackgroundScanNotes;
    }

    public override void Refresh()
    {
      mNotesView.MethodNotes = mResProScanService.MethodNotes;
      mNotesView.BackgroundScanNotes = mResProScanService.BackgroundNotes;
      mNotesView.SampleScanNotes = mResProScanService.SampleNotes;
    }

    private void DualADCChanged(bool Enabled)
    {
      // Dual ADC true disables the background notes and false enables them again.
      mNotesView.BackGroundEnabled = !Enabled;
    }

    #endregion Methods

    public override uint HelpId { get { return FTIRConsts.HelpId.NotesPage; } }
  }
}
