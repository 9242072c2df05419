/*
 * Holds the method editor's shared settings, all static. These are a registry helper for keeping
 * UI state, folder and file paths built from the running executable's location, file extensions,
 * and integer ids for editor pages, imaging editor pages and tree icons. The paths are computed
 * once, when the class is first used, and other classes read the fields directly.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Peltetec.FTIRPresentation.CommonLib
{
   //-------------------------------------------------------------------------------------
   /// <summary>
   /// Global settings, folders and page ids used by the method editor.
   /// </summary>
   public static class MEGlobalConstants
   {
      /// <summary>
      /// Has no initializer here, so it starts null. PersistanceData_CharMatrix.Load and Save call
      /// through it, so it must be assigned before they run.
      /// </summary>
      public static Peltetec.FTIR.Common.CommonLib.PersistDataToRegistry _persistDataToRegistry;

      //------------------------------------------------------------------
      //                      SetExperimentsDir
      //------------------------------------------------------------------
      public static void SetExperimentsDir(string s)
      {
          // Stores the experiments folder as a string value under the current user's registry
          // hive.
          Peltetec.FTIR.Common.CommonLib.Toolbox.HKCU_SafeWriteStr("Software\\Elviro\\Resolutions", "Experiment Directory", s);
      }

      //---------------------------------------------------------------------------------
      //                            folders and files
      //---------------------------------------------------------------------------------
      public static readonly string _RunDir = Directory.GetParent(Application.ExecutablePath).ToString();
      /// <summary>
      /// Static fields initialize in declaration order, so each path builds only on fields declared
      /// above it. _RunDir, the folder holding the executable, is the root of them all.
      /// </summary>
      public static readonly string _HelpDir = _RunDir + "\\help";
      public static readonly string _HtmlDir = Peltetec.FTIR.ApplicationDirectories.DataDirectories.MethodEditorFolder + "\\html";
      /// <summary>
      /// This is the folder one level above the executable's folder, and supplied methods are
      /// looked for inside it.
      /// </summary>
      public static readonly string _ParentRunDir = Directory.GetParent(_RunDir).ToString();
      public static readonly string _SuppliedMethodsDir = _ParentRunDir + "\\Supplied Methods";
      public static readonly string _HelpFilePath = _HelpDir + "\\ResHelp.chm";
      /// <summary>
      /// Checked only once, at type initialization. A debug.debug file placed beside the executable
      /// before start turns debug mode on, but adding it later has no effect until the next start.
      /// </summary>
      public static readonly bool _DebugMode = File.Exists(_RunDir + "\\debug.debug");

      /// <summary>
      /// Takes the platform's newline, so its value depends on the operating system it runs on.
      /// </summary>
      public static readonly string CRLF = System.Environment.NewLine;
      public static readonly string _TAB = "\t";
      public static readonly string _UIDataRegKey = "Software\\Peltetec\\Peltetec Resolutions\\UIData";
      public static readonly string _FileExt_MethodFile = ".clm";
      public static readonly string _FileExt_MethodTemplateFile = ".clm_template";

      //---------------------------------------------------------------------------------
      //                            page ids
      //---------------------------------------------------------------------------------
      public static int PAGEID_ROOT = 0;
      public static int PAGEID_BASIC = 1;
      public static int PAGEID_METHOD = 2;
      public static int PAGEID_BG = 3;
      public static int PAGEID_ADV = 4;
      public static int PAGEID_MULTISCAN = 5;
      public static int PAGEID_COLLECT = 6;
      public static int PAGEID_SCANTYPE = 7;
      public static int PAGEID_CONFIGURE = 8;
      public static int PAGEID_MICROSCOPE_CONFIGURE = 9;
      public static int PAGEID_VISIBLE_IMAGE = 10;
      /// <summary>
      /// This is a count of editor pages, not a page. SummaryText uses it as the number of stored
      /// expand-state rows, and its navigation handler treats ids at or above it as sub-sections.
      /// </summary>
      public static int PAGEID_MAX = 11;

      public static int IMAGING_PAGEID_ROOT = 0;
      public static int IMAGING_PAGEID_MICROSCOPE_CONFIGURE = 1;
      public static int IMAGING_PAGEID_BASIC = 2;
      public static int IMAGING_PAGEID_BG = 3;
      public static int IMAGING_PAGEID_ADV = 4;
      public static int IMAGING_PAGEID_COLLECT = 5;
      public static int IMAGING_PAGEID_SCANTYPE = 6;
      /// <summary>
      /// The imaging numbering is separate from the page ids above and leaves 7 unassigned.
      /// </summary>
      public static int IMAGING_PAGEID_CONFIGURE = 8;
      public static int IMAGING_PAGEID_VISIBLE_IMAGE = 9;
      public static int IMAGING_PAGEID_MAX = 10;

      //---------------------------------------------------------------------------------
      //                            tree view icons
      //---------------------------------------------------------------------------------
      public static int tvIcon_Folder = 0;
      public static int tvIcon_FolderO = 1;
      public static int tvIcon_Page = 2;
      public static int tvIcon_PageEdit = 3;
      public static int tvIcon_PageLeaf = 4;
      public static int tvIcon_PageLeaf0 = 5;
      public static int tvIcon_PageLeaf1 = 6;
   }
}
