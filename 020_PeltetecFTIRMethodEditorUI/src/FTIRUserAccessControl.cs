using System.Security.Principal;

namespace Peltetec.FTIR.MethodEditorUI
{
    /// <summary>
    /// What the current user may do in the Method Editor: the Advanced pages are for administrators,
    /// as Performance Tests keeps its reference generation for them.
    /// </summary>
    public static class FTIRUserAccessControl
    {
        public static bool CanUseAdvancedMethodEditor()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
