/*
 * Tests MethodBrowserPresenter against two temporary folders: a user folder and a supplied folder.
 * The presenter builds one tree node per folder, listing its .clm methods. It maps file nodes back
 * to paths and tells normal folders from supplied ones. The optional static filter hooks are
 * checked, and only hide methods while the predicate is enabled. Expanded state is saved and
 * picked up by a later presenter. A discard prompt switched off with "don't show again" counts as
 * confirmed.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using Peltetec.FTIR.MethodBrowser;
using Peltetec.FTIR.MethodBrowserControl;

namespace MethodBrowser.Tests
{
    [TestFixture]
    public class MethodBrowserPresenterTests
    {
        /// <summary>
        /// Stands for the user's filter switch.
        /// </summary>
        private class Predicate : IMethodFilterPredicate
        {
            public bool EnableMethodFilter { get; set; }
        }

        /// <summary>Passes the methods whose file name holds "match".</summary>
        private class Handler : IMethodFilterHandler
        {
            /// <summary>
            /// Counts how often the presenter asks for the installed hardware.
            /// </summary>
            public int HardwareReads;
            public void GetInstalledHardware() { HardwareReads++; }
            /// <summary>
            /// Only the file name is tested, so a folder path containing "match" does not pass a
            /// method.
            /// </summary>
            public bool HardwareMatchesMethod(string method) { return Path.GetFileName(method).Contains("match"); }
        }

        private string _user;
        private string _supplied;

        [SetUp]
        public void SetUp()
        {
            // Random names keep parallel or leftover runs from sharing folders.
            _user = Path.Combine(Path.GetTempPath(), "mb_user_" + Path.GetRandomFileName());
            _supplied = Path.Combine(Path.GetTempPath(), "mb_supplied_" + Path.GetRandomFileName());
            Directory.CreateDirectory(_user);
            Directory.CreateDirectory(_supplied);
            // Two methods written out of name order, a .txt file that is not a method, and one
            // supplied method.
            File.WriteAllText(Path.Combine(_user, "b_match.clm"), "");
            File.WriteAllText(Path.Combine(_user, "a_other.clm"), "");
            File.WriteAllText(Path.Combine(_user, "notes.txt"), "");
            File.WriteAllText(Path.Combine(_supplied, "supplied_match.clm"), "");
        }

        [TearDown]
        public void TearDown()
        {
            // The filter hooks are static, so they are cleared to keep later tests unfiltered.
            MethodBrowser_Folders.FilterPredicate = null;
            MethodBrowser_Folders.FilterHandler = null;
            Directory.Delete(_user, true);
            Directory.Delete(_supplied, true);
        }

        private MethodBrowser_Folders[] Folders()
        {
            // The user folder comes first, so it is node 0. Fresh objects are made on each call,
            // so any kept state has to come from the presenter.
            return new[]
                   {
                       new MethodBrowser_Folders(_user, MethodBrowser_Folders.FolderType.Normal),
                       new MethodBrowser_Folders(_supplied, MethodBrowser_Folders.FolderType.Supplied)
                   };
        }

        [Test]
        public void TreeListsEachFolderWithItsMethodsAndMapsNodesBackToFiles()
        {
            var tree = new TreeView();
            var presenter = new MethodBrowserPresenter(tree);
            presenter.BuildTreeView(Folders());

            Assert.AreEqual(2, tree.Nodes.Count);
            TreeNode user = tree.Nodes[0];
            // Methods are listed without their extension and sorted by name, and notes.txt is left
            // out.
            CollectionAssert.AreEqual(new[] { "a_other", "b_match" }, user.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            Assert.AreEqual(Path.Combine(_user, "b_match.clm"), presenter.FilePathFromFileNode(user.Nodes[1]));
            // A folder node maps to an empty path.
            Assert.AreEqual("", presenter.FilePathFromFileNode(user));
            // Only the normal folder's own node counts: the supplied folder and a file node do
            // not.
            Assert.IsTrue(presenter.IsFolderType_Normal(user));
            Assert.IsFalse(presenter.IsFolderType_Normal(tree.Nodes[1]));
            Assert.IsFalse(presenter.IsFolderType_Normal(user.Nodes[0]));
        }

        [Test]
        public void FilterHidesMethodsOnlyWhileTheUserAsksForIt()
        {
            var predicate = new Predicate();
            var handler = new Handler();
            MethodBrowser_Folders.FilterPredicate = predicate;
            MethodBrowser_Folders.FilterHandler = handler;
            var tree = new TreeView();
            var presenter = new MethodBrowserPresenter(tree);

            // The hooks are set, but the predicate is still off, so both user methods appear.
            presenter.BuildTreeView(Folders());
            Assert.AreEqual(2, tree.Nodes[0].Nodes.Count);

            predicate.EnableMethodFilter = true;
            // The tree is rebuilt after the switch is turned on, so the filter applies to this
            // build.
            presenter.BuildTreeView(Folders());
            Assert.AreEqual(1, tree.Nodes[0].Nodes.Count);
            Assert.AreEqual("b_match", tree.Nodes[0].Nodes[0].Text);
            // The supplied folder is filtered too, and its one method passes.
            Assert.AreEqual(1, tree.Nodes[1].Nodes.Count);
            Assert.Greater(handler.HardwareReads, 0);
        }

        [Test]
        public void ExpandedFoldersAreKeptAcrossBuilds()
        {
            var tree = new TreeView();
            var presenter = new MethodBrowserPresenter(tree);
            presenter.BuildTreeView(Folders());
            ((MethodBrowser_Folders)tree.Nodes[1].Tag).IsExpanded = true;
            presenter.SaveExpandedState();

            var again = new TreeView();
            // A new tree, presenter and folder objects still expect the supplied folder expanded,
            // so SaveExpandedState kept the state outside these objects.
            new MethodBrowserPresenter(again).BuildTreeView(Folders());
            Assert.IsFalse(((MethodBrowser_Folders)again.Nodes[0].Tag).IsExpanded);
            Assert.IsTrue(((MethodBrowser_Folders)again.Nodes[1].Tag).IsExpanded);
        }

        [Test]
        public void DiscardPromptHiddenByDontShowAgainCountsAsConfirmedUntilRestored()
        {
            const string caption = "Discard test prompt";
            // Turning "show again" off makes the dialog return OK without being shown.
            MessageBoxWithCheckBox.WriteShowAgain(caption, false);
            Assert.AreEqual(DialogResult.OK, MessageBoxWithCheckBox.ShowCheckBoxDialog(caption, "text"));
            // Turns the prompt back on, so the setting does not outlast the test.
            MessageBoxWithCheckBox.WriteShowAgain(caption, true);
        }
    }
}
