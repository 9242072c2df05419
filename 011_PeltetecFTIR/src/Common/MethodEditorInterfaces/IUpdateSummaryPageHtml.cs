/*
 * Contract for a receiver that is handed summary page content as HTML text.
 */
namespace Peltetec.FTIR.Common.MethodEditorInterfaces
{
    public interface IUpdateSummaryPageHtml
    {
        void UpdateSummaryText(string htmlCode);

    }
}
