/*
 * Shows a scan's processing chain as a checked list and keeps the checks in step with the
 * service's ScanTo value. Row 1 is the interferogram collection and cannot be unchecked; each
 * later row is one ProcessingHistory entry. Checked rows are kept as an unbroken run from the top,
 * and ScanTo holds the index of the last checked row. LoadTransformsIntoView rebuilds the list on
 * Dock, on Refresh and after a reset to default, and the checked rows feed the page summary.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Peltetec.FTIR.Common;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.MethodEditorUI.Properties;
using Peltetec.FTIR.ResproInterfaces;
using Peltetec.FTIRPresentation.CommonLib;

namespace Peltetec.FTIR.MethodEditorUI
{
    public partial class SetupPageScanType : UnConvertedUserControl,
                                               IMethodSubPageView, Common.MethodEditorInterfaces.IMakePageSummary
    {
        /// <summary>
        /// Owns the processing history and ScanTo that the list both shows and edits.
        /// </summary>
        private readonly IScanResproService ResproService;
        private readonly Color _lvBackColor = SystemColors.Window;

        public SetupPageScanType(IScanResproService scanService)
        {
            InitializeComponent();
            ResproService = scanService;
            userControlHeaderText1.headerText = Resources.SetupDlg_page_ScanType_CustScanType;

        }

        /// <summary>
        /// Rebuilds the rows from the service's current history and ScanTo.
        /// </summary>
        public override void Refresh()
        {
            LoadTransformsIntoView();
        }

        private void LoadTransformsIntoView()
        {
            try
            {
                // The cascade handler is detached while rows are added with their check state;
                // otherwise each added checked row would fire it and rewrite ScanTo. The finally
                // block reattaches it even if loading throws.
                ScanTypeLV.ItemChecked -= ScanTypeLvItemChecked;

                ScanTypeLV.Items.Clear();
                // The collection row is always added first and checked, so transforms start at
                // index 1.
                ScanTypeLvInit("1", Resources.SetupDlg_page_ScanType_Collection, Resources.SetupDlg_page_ScanType_InterFerogram, true);

                var num = 2;

                foreach (string transform in ResproService.ProcessingHistory)
                {
                    // Row number num sits at list index num - 1, so a row is checked when its
                    // index is at most ScanTo. For example, with ScanTo = 2, rows 2 and 3 (indices
                    // 1 and 2) are checked and row 4 is not.
                    var checkTransform = num <= ResproService.ScanTo + 1;
                    // The raw "Ratio" step is shown under its resource text; other names are shown
                    // as given.
                    if (transform.Equals("Ratio"))
                    {
                        ScanTypeLvInit(num.ToString(), Resources.SetupDlg_page_ScanType_Ratio, "", checkTransform);
                    }
                    else
                    {
                        ScanTypeLvInit(num.ToString(), transform, "", checkTransform);
                    }

                    num++;
                }

                // Sizes each column to its longest cell after all rows exist.
                foreach (ColumnHeader column in ScanTypeLV.Columns)
                {
                    column.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                }
            }
            finally
            {
                ScanTypeLV.ItemChecked += ScanTypeLvItemChecked;
            }
        }

        /// <summary>
        /// Builds this page's summary from the checked rows only, each one as "number|name" (for
        /// example "2|Ratio"), and formats it with the shared summary helper under the scan-type
        /// page id and title.
        /// </summary>
        public string GeneratePageSummary()
        {
            SummaryText St = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary;
            int pageId = MEGlobalConstants.PAGEID_SCANTYPE;
            string title = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling[MEGlobalConstants.PAGEID_SCANTYPE].title;
            // One row for each processing step the scan runs to.
            var steps = new System.Collections.Generic.List<string>();
            foreach (ListViewItem item in ScanTypeLV.Items)
            {
                if (item.Checked)
                {
                    steps.Add(item.SubItems[0].Text + '|' + item.SubItems[1].Text);
                }
            }
            return St.FormatSummaryPageText(pageId, title, steps.ToArray());
        }

        /// <summary>
        /// Adds one row: p1 is the row number, p2 the step name and p3 the description. Checked
        /// rows get _lvBackColor and the others get the window colour.
        /// </summary>
        private void ScanTypeLvInit(String p1, String p2, String p3, bool isChecked)
        {
            ListViewItem listViewItem = ScanTypeLV.Items.Add(p1);
            listViewItem.SubItems.Add(p2);
            listViewItem.SubItems.Add(p3);
            listViewItem.Checked = isChecked;
            if (listViewItem.Checked)
            {
                listViewItem.BackColor = _lvBackColor;
            }
            else
            {
                listViewItem.BackColor = SystemColors.Window;
            }
        }

        /// <summary>
        /// Raised before a check changes; it turns any attempt to uncheck row 0 back to Checked, so
        /// the collection step cannot be removed.
        /// </summary>
        private static void ScanTypeLV_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.Index == 0)
            {
                if (e.NewValue == CheckState.Unchecked)
                {
                    e.NewValue = CheckState.Checked;
                }
            }
        }

        /// <summary>
        /// Keeps the checks contiguous. Checking index k also checks every row above it and sets
        /// ScanTo = k. Unchecking k clears every row below it and sets ScanTo = k - 1. For example,
        /// with five rows, checking index 3 ticks 1 and 2 and gives ScanTo 3; unchecking index 2
        /// then clears 3 and 4 and gives ScanTo 1.
        /// </summary>
        private void ScanTypeLvItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                // Detached so that the Checked changes made below do not re-enter this handler;
                // the finally block restores it.
                ScanTypeLV.ItemChecked -= ScanTypeLvItemChecked;

                var lv = sender as ListView;
                if (e.Item.Checked)
                {
                    e.Item.BackColor = _lvBackColor;
                    if (lv != null)
                        foreach (ListViewItem listViewItem in lv.Items)
                        {
                            if (listViewItem.Index < e.Item.Index)
                            {
                                if (!listViewItem.Checked)
                                {
                                    listViewItem.Checked = true;
                                    listViewItem.BackColor = _lvBackColor;
                                }
                            }
                        }


                    ResproService.ScanTo = e.Item.Index;
                }
                else
                {
                    e.Item.BackColor = SystemColors.Window;
                    if (lv != null)
                        foreach (ListViewItem listViewItem in lv.Items)
                        {
                            if (listViewItem.Index > e.Item.Index)
                            {
                                if (listViewItem.Checked)
                                {
                                    listViewItem.Checked = false;
                                    listViewItem.BackColor = SystemColors.Window;
                                }
                            }
                        }

                    ResproService.ScanTo = e.Item.Index - 1;
                }
            }
            finally
            {
                ScanTypeLV.ItemChecked += ScanTypeLvItemChecked;
            }
        }

        /// <summary>
        /// Reloads the rows each time the page is docked. The edit button starts disabled because
        /// no row is selected yet.
        /// </summary>
        public override void Dock(Panel dockPanel)
        {
            LoadTransformsIntoView();
            editTransformButton.Enabled = false;

            base.Dock(dockPanel);
        }

        private void ScanTypeLvItemActivate(object sender, EventArgs e)
        {
            ShowTransformSetupDialog();
        }

        private void EditTransformButtonClick(object sender, EventArgs e)
        {
            ShowTransformSetupDialog();
        }

        /// <summary>
        /// Resets the service to its default method, then reloads the list to show it.
        /// </summary>
        private void SetToDefaultButtonClick(object sender, EventArgs e)
        {
            ResproService.SetDefaultMethod();
            Refresh();
        }

        /// <summary>
        /// Opens the service's setup dialog for the selected row while the method editor is
        /// minimised, then updates the scan range in case ScanTo changed. With no selection,
        /// SelectedIndices[0] throws. That exception, like any other, is caught here, and the
        /// finally block still restores the editor.
        /// </summary>
        private void ShowTransformSetupDialog()
        {
            try
            {
                int selectedIndex = ScanTypeLV.SelectedIndices[0];
                MethodEditorPresenter._MethodEditorPresenter.Minimise();
                ResproService.ShowTransformSetupDialog(selectedIndex);

                //Check to see if ScanTo has been changed.. we don't neccesarily need to know what it has been
                //set to.. We just want to update the scan range display info
                ResproService.SetScanRangeFromTruncate();
            }
            catch (Exception)
            {
            }
            finally
            {
                MethodEditorPresenter._MethodEditorPresenter.UndoMinimise();
            }
            
        }

        /// <summary>
        /// Editing is enabled only when a row below the collection row (index 0) is selected.
        /// </summary>
        private void ScanTypeLvSelectedIndexChanged(object sender, EventArgs e)
        {
            if (ScanTypeLV.SelectedIndices.Count > 0)
            {
                if (ScanTypeLV.SelectedIndices[0] <= 0)
                {
                    editTransformButton.Enabled = false;
                }
                else
                {
                    editTransformButton.Enabled = true;
                }
            }
            else
            {
                editTransformButton.Enabled = false;
            }
        }

        public override void FormLeave()
        {
        }

        #region HelpProvider

        public override uint HelpId
        {
            get { return TalkToResPro.FTIRConsts.HelpId.SpectralProcessingPage; }
        }
        #endregion

        #region IMethodSubPageView Members

        Control IMethodSubPageView.Parent
        {
            get { return Parent; }
            set { Parent = value; }
        }

        #endregion
    }
}
