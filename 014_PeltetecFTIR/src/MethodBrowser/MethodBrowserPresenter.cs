/*
 * Builds a WinForms tree of method files. MethodFolders picks the folders, BuildTreeView lists
 * each folder's .clm files under one top-level node per folder, and the other helpers read back
 * what a selected node stands for. A node's Tag carries its meaning: a MethodBrowser_Folders
 * object for a folder node, or the full file path as a string for a method node. Which folders
 * were open is kept across runs in the ExpandedNodes setting: BuildTreeView reads it before
 * filling the tree, and SaveExpandedState writes it from each folder's IsExpanded flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using NLog;
using Peltetec.FTIR.ApplicationDirectories;
using Peltetec.FTIR.MethodBrowser.Properties;

namespace Peltetec.FTIR.MethodBrowser
{
    /// <summary>
    /// Fills the method browser's tree: one top-level node per method folder (the user's
    /// experiment folder, then the supplied methods beside the program's folder), each holding its
    /// .clm files. The expanded folders are kept in the ExpandedNodes user setting.
    /// </summary>
    public class MethodBrowserPresenter
    {
        /// <summary>
        /// Image list indexes: folder nodes use tvIcon_Folder for both the normal and the selected
        /// state, and method nodes use tvIcon_Page.
        /// </summary>
        public static int tvIcon_Folder = 0;
        public static int tvIcon_FolderO = 1;
        public static int tvIcon_Page = 2;

        private const string MethodPattern = "*.clm";
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The tree this presenter fills; every rebuild clears all of its nodes first.
        /// </summary>
        private readonly TreeView _treeView;

        public MethodBrowserPresenter(TreeView treeView)
        {
            _treeView = treeView;
            // The tree is filled as soon as the presenter exists; callers rebuild it later with
            // either BuildTreeView overload.
            BuildTreeView();
        }

        /// <summary>The folders listed, in order: the experiment folder, then the supplied methods if present.</summary>
        public static IList<MethodBrowser_Folders> MethodFolders()
        {
            var folders = new List<MethodBrowser_Folders>
                          {
                              new MethodBrowser_Folders(DataDirectories.GetResolutionExperimentDirectory(), MethodBrowser_Folders.FolderType.Normal)
                          };
            // The supplied folder sits beside the program's own folder: with the executable in
            // Root\Bin, the path tested is Root\Supplied Methods. When that folder does not exist
            // it is left out rather than shown empty.
            string supplied = Path.Combine(Directory.GetParent(Path.GetDirectoryName(Application.ExecutablePath)).FullName, "Supplied Methods");
            if (Directory.Exists(supplied))
                folders.Add(new MethodBrowser_Folders(supplied, MethodBrowser_Folders.FolderType.Supplied));
            return folders;
        }

        public void BuildTreeView()
        {
            BuildTreeView(MethodFolders());
        }

        public void BuildTreeView(IEnumerable<MethodBrowser_Folders> folders)
        {
            // Read before the nodes are cleared; an absent setting yields an empty list, so no
            // folder starts expanded.
            List<string> expanded = ReadExpandedState();
            // GetInstalledHardware runs once per rebuild, before ShowMethod checks any file.
            if (MethodBrowser_Folders.FilterHandler != null)
                MethodBrowser_Folders.FilterHandler.GetInstalledHardware();

            // BeginUpdate holds back redraws until EndUpdate, so clearing and refilling the tree
            // shows as a single change.
            _treeView.BeginUpdate();
            _treeView.Nodes.Clear();
            foreach (MethodBrowser_Folders folder in folders)
            {
                // Trailing separators are trimmed because GetFileName of a path ending in a slash
                // returns an empty string, so "Methods\" would otherwise give a blank node text.
                var folderNode = new TreeNode(Path.GetFileName(folder.Path.TrimEnd('\\', '/')))
                                 {
                                     Tag = folder,
                                     ToolTipText = folder.Path,
                                     ImageIndex = tvIcon_Folder,
                                     SelectedImageIndex = tvIcon_Folder
                                 };
                try
                {
                    var files = Directory.GetFiles(folder.Path, MethodPattern);
                    // Sorted case-insensitively by full path, which within one folder orders by
                    // file name, for example "beta.clm" before "Gamma.clm".
                    Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                    foreach (string file in files)
                    {
                        // A method the filter rejects gets no node at all.
                        if (!MethodBrowser_Folders.ShowMethod(file))
                            continue;
                        folderNode.Nodes.Add(new TreeNode(Path.GetFileNameWithoutExtension(file))
                                             {
                                                 Tag = file,
                                                 ToolTipText = file,
                                                 ImageIndex = tvIcon_Page,
                                                 SelectedImageIndex = tvIcon_Page
                                             });
                    }
                }
                catch (Exception ex)
                {
                    // A missing or unreadable folder is only logged; its node is still added
                    // below, with no method nodes.
                    Log.Warn("Cannot list methods in {0}: {1}", folder.Path, ex.Message);
                }
                _treeView.Nodes.Add(folderNode);
                // Exact, case-sensitive match against the stored paths, so a folder whose path is
                // spelled differently from when it was saved starts collapsed. Setting IsExpanded
                // here lets the next SaveExpandedState keep it.
                if (expanded.Contains(folder.Path))
                {
                    folder.IsExpanded = true;
                    folderNode.Expand();
                }
            }
            _treeView.EndUpdate();
        }

        /// <summary>The method file a node stands for, or "" for a folder node.</summary>
        public string FilePathFromFileNode(TreeNode node)
        {
            // Method nodes carry their path as a string Tag and folder nodes carry a
            // MethodBrowser_Folders, so the Tag's type tells them apart; a null node also gives
            // "".
            return node != null && node.Tag is string ? (string)node.Tag : "";
        }

        public bool IsFolderType_Normal(TreeNode node)
        {
            // False for a null node, for method nodes and for Supplied folders.
            var folder = node == null ? null : node.Tag as MethodBrowser_Folders;
            return folder != null && folder.Type == MethodBrowser_Folders.FolderType.Normal;
        }

        public void ShellOpenFolder(TreeNode node)
        {
            var folder = node == null ? null : node.Tag as MethodBrowser_Folders;
            if (folder == null)
                return;
            try
            {
                // Process.Start with a folder path hands it to the shell to open; a failure is
                // logged, not thrown.
                Process.Start(folder.Path);
            }
            catch (Exception ex)
            {
                Log.Warn("Cannot open folder {0}: {1}", folder.Path, ex.Message);
            }
        }

        public void SaveExpandedState()
        {
            // Writes an ExpandedNodes root with one Folder element per expanded folder, its Path
            // attribute holding the folder path; ReadExpandedState reads the same shape back. Only
            // the top-level nodes are visited, since only they carry folder Tags.
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("ExpandedNodes");
            doc.AppendChild(root);
            foreach (TreeNode node in _treeView.Nodes)
            {
                var folder = node.Tag as MethodBrowser_Folders;
                if (folder != null && folder.IsExpanded)
                {
                    XmlElement element = doc.CreateElement("Folder");
                    element.SetAttribute("Path", folder.Path);
                    root.AppendChild(element);
                }
            }
            Settings.Default.ExpandedNodes = doc;
            // Saved at once, so the expanded state is stored without waiting for any later save.
            Settings.Default.Save();
        }

        private static List<string> ReadExpandedState()
        {
            var paths = new List<string>();
            XmlDocument doc = Settings.Default.ExpandedNodes;
            if (doc != null && doc.DocumentElement != null)
            {
                // GetElementsByTagName finds Folder elements at any depth under the root element.
                foreach (XmlElement element in doc.DocumentElement.GetElementsByTagName("Folder"))
                    paths.Add(element.GetAttribute("Path"));
            }
            return paths;
        }
    }
}
