/*
 * Contract for any type that can produce a summary of its page as a string.
 */
namespace Peltetec.FTIR.Common.MethodEditorInterfaces
{
    public interface IMakePageSummary
    {
        string GeneratePageSummary();
        
    }
}
