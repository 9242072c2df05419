using System.Linq;
using System.Windows.Forms;
using Peltetec.FTIR.PerformanceValidation.UI.Controls;
using NLog;
using Peltetec.FTIR.PerformanceValidationTest.Properties;
using VerifyUserWrapper;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// Creates a tree view for this class 
    /// </summary>
    public class TreeViewPresenter : ITreeViewPresenter
    {
        private static readonly Logger logger = LogManager.GetLogger("PerformanceValidation");
        TreeView treeView;

        #region Properties
        private readonly string NIRTestsNodeName = "NIRTestsNode";

        TreeNode NIRTestsNode;

        #endregion

        
        #region Events
        /// <summary>
        /// when nodes ticks changes ( from the base app ) then change all of its children to be ticked also
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
          
            try
            {
                // The handler is detached while it sets Checked on other nodes, so those changes
                // don't fire it again recursively; finally reattaches it even if something throws.
                treeView.AfterCheck -= treeView_AfterCheck; //let the programmer handle the  event 

                if (e.Node.Parent != null)
                {
                    CheckAllParentNodes(e.Node);
                }

                CheckAllChildNodes(e.Node);
            }
            finally
            {
                treeView.AfterCheck += treeView_AfterCheck; //already did what function neeed to do
            }
        }


        private  void CheckAllParentNodes(TreeNode childNode)
        {
            // The code only executes if the node has a parent
            TreeNode parentNode = childNode.Parent;
            
            if (parentNode != null)
            {
                // A checked child always checks its parent; an unchecked child unchecks the parent
                // only if no sibling is still checked.
                if (childNode.Checked)
                {
                    // The child node is checked. Set the parent node as
                    // checked.
                    parentNode.Checked = true;
                }
                else
                {
                    // The child node is unchecked. Test to see if the parent
                    // node needs to be checked or unchecked.
                    parentNode.Checked = CheckIfAnyChildrenNodesOfParentNodeAreSelected(parentNode);
                }

                // Recursively call the CheckAllParentNodes method.
                CheckAllParentNodes(parentNode);
            }
        }

        private static bool CheckIfAnyChildrenNodesOfParentNodeAreSelected(TreeNode parentNode)
        {
            // The function loops through all the child
            // nodes of the parent node and return true
            // if any of the children node are checked.
            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node != null && node.Checked)
                {
                    return true;
                }
            }
            // No child node was found to be checked.
            return false;
        }

        private  void CheckAllChildNodes(TreeNode treeNode)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                // Every descendant copies the node's state, so checking a branch selects all the
                // tests under it.
                node.Checked = treeNode.Checked;
                if (node.Nodes.Count > 0)
                {
                    // The code only executes if the node has child nodes.
                    // So the method is called recursively against those
                    // child nodes.
                    this.CheckAllChildNodes(node);
                }
            }
        }
        #endregion

        public TreeView MyTreeView
        {
            get
            {
                return treeView;
            }
            set
            { 
                treeView = value;
                // Each assignment adds another handler, so setting this twice makes the handler
                // run twice.
                treeView.AfterCheck += treeView_AfterCheck;
             }
        }
        /// <summary>
        /// Updates the ticked value of each node in the tree to be consistent with atributes in each associated test.
        /// In other words updates the UI respresentation to match the internal object representation
        /// </summary>
        public void UpdateUISelections()
        {
            UpdateUISelectionsRecursive(treeView.Nodes);
        }

        /// <summary>
        /// Only TestNode entries push their check state to their measurement; plain group nodes do
        /// not.
        /// </summary>
        private void UpdateUISelectionsRecursive(TreeNodeCollection root)
        {
            // iterate into child nodes
            foreach (TreeNode node in root)
            {
                UpdateUISelectionsRecursive(node.Nodes);

                // Update ticked value
                if (node is TestNode)
                {
                    ((TestNode)node).Update();
                }
            }
        }

        #region Setup Nodes

        /// <summary>
        /// Sets up all the nodes to the tree based on which mode the user is running in
        /// </summary>
        public void SetupNodes(Measurements measurements, bool bFactoryMode, bool bServiceMode)
        {

           

            logger.Debug("TreeViewPresenter.SetupNodes(): creating nodes");

            // Microscope branch
            TreeNode Microscope = new TreeNode(Resources.Microscope);
            // These names look swapped against their resource text, but the tree is built by the
            // variables as they stand.
            TreeNode mMicroscopeTransmission = new TreeNode(Resources.MicroScopeEnergyReflectanceTest);
            TreeNode mMicroscopeReflectance = new TreeNode(Resources.MicroScopeEnergyTransmittnaceTest);         

            // MCT branch

            TreeNode MCTTestsNode = new TreeNode(Resources.MCTTests);

            TreeNode StepScanTestsNode = new TreeNode(Resources.StepScanTests);

            #region Assemble all the nodes in the tree view
            logger.Debug("TreeViewPresenter.SetupNodes(): Adding nodes");
            // These are top-level tests; the ones inside bFactoryMode are shown only in factory
            // mode.
            treeView.Nodes.Add(new TestNode(measurements.mEnergyTestShort));
            if (bFactoryMode)
            {
                treeView.Nodes.Add(new TestNode(measurements.mEnergyTestLong));
            }
            treeView.Nodes.Add(new TestNode(measurements.mEnergyTestATR));
            treeView.Nodes.Add(new TestNode(measurements.mAccuracyAndPrecisionPolyTest));
            treeView.Nodes.Add(new TestNode(measurements.mAccuracyAndPrecisionCOTest));
            if (bFactoryMode)
            {
                treeView.Nodes.Add(new TestNode(measurements.mShortTermStabilityTest));
            }
            treeView.Nodes.Add(new TestNode(measurements.mASTMTest));
            if (bFactoryMode)
            {
                treeView.Nodes.Add(new TestNode(measurements.mLongTermStabilityTest));
            }

            // Microscope
            treeView.Nodes.Add(Microscope);
            Microscope.Nodes.Add(mMicroscopeReflectance);
            mMicroscopeReflectance.Nodes.Add(new TestNode(measurements.mMicroscopeTransmissionLong));
            // The short variants appear only in factory or service mode.
            if (bFactoryMode || bServiceMode)
            {
                mMicroscopeReflectance.Nodes.Add(new TestNode(measurements.mMicroscopeTransmissionShort));
            }
            Microscope.Nodes.Add(mMicroscopeTransmission);
            mMicroscopeTransmission.Nodes.Add(new TestNode(measurements.mMicroscopeReflectionLong));
            if (bFactoryMode || bServiceMode)
            {
                mMicroscopeTransmission.Nodes.Add(new TestNode(measurements.mMicroscopeReflectionShort));
            }

            // NIR
            NIRTestsNode = new TreeNode(Resources.NIRTests);
            NIRTestsNode.Name = NIRTestsNodeName;
            treeView.Nodes.Add(NIRTestsNode);
            NIRTestsNode.Nodes.Add(new TestNode(measurements.mEnergyTestNIRShort));
            NIRTestsNode.Nodes.Add(new TestNode(measurements.mAccuracyAndPrecisionNIRTest));
            if (bFactoryMode)
            {
                NIRTestsNode.Nodes.Add(new TestNode(measurements.mShortTermStabilityNIRTest));
            }

            // MCT
            treeView.Nodes.Add(MCTTestsNode);
            MCTTestsNode.Nodes.Add(new TestNode(measurements.mEnergyTestMCTShort));
            if (bFactoryMode)
            {
                MCTTestsNode.Nodes.Add(new TestNode(measurements.mShortTermStabilityMCTTest));
            }
            
            // Step Scan
            treeView.Nodes.Add(StepScanTestsNode);
            StepScanTestsNode.Nodes.Add(new TestNode(measurements.mEnergyMeasurementStepScan));
            if (bFactoryMode || bServiceMode)
            {
                StepScanTestsNode.Nodes.Add(new TestNode(measurements.mShortTermStabilityStepTest));
            }
            StepScanTestsNode.Nodes.Add(new TestNode(measurements.mPhaseModulation));

            // Service diagnostics are shown only in factory or service mode, and the imaging tests
            // also need the VerifyUser check.
            if (bFactoryMode || bServiceMode)
            {
                // Service Diagnostics
                TreeNode ServiceDiagnosticsNode = new TreeNode(Resources.ServiceDiagnositics);
                treeView.Nodes.Add(ServiceDiagnosticsNode);
                ServiceDiagnosticsNode.Nodes.Add(new TestNode(measurements.mSpikesTest));
                ServiceDiagnosticsNode.Nodes.Add(new TestNode(measurements.mBlockedBeamTest));
                ServiceDiagnosticsNode.Nodes.Add(new TestNode(measurements.mFringesTest));

                // Imaging
                VerifyUserWrapper.VerifyUser verifyUser = new VerifyUser();
                if (verifyUser.IsLancer)
                {
                    TreeNode mImagingNode = new TreeNode(Resources.ImagingTests);
                    mImagingNode.Nodes.Add(new TestNode(measurements.mImagingEnergyMeasurementReflLong));
                    mImagingNode.Nodes.Add(new TestNode(measurements.mImagingEnergyMeasurementReflShort));
                    mImagingNode.Nodes.Add(new TestNode(measurements.mImagingEnergyMeasurementTransLong));
                    mImagingNode.Nodes.Add(new TestNode(measurements.mImagingEnergyMeasurementTransShort));
                    treeView.Nodes.Add(mImagingNode);
                }
            }

            #endregion

            logger.Debug("TreeViewPresenter.SetupNodes(): View tree nodes added");
        }
        #endregion
    }

    /// <summary>
    /// Static extra properties are added to these nodes in order to link them to the PerformanceValidationMeasurement
    /// class
    /// </summary>
    class TestNode : TreeNode
    {
        private readonly PerformanceValidationMeasurement measurement;

        /// <summary>
        /// The node text comes from the measurement, which must not be null.
        /// </summary>
        public TestNode(PerformanceValidationMeasurement measurement) : base(measurement.TreeNodeText)
        {
            this.measurement = measurement;
        }

        public void Update()
        {
            // This copies the UI state into the measurement only; nothing here pushes it back to
            // the UI.
            measurement.IsSelectedToRun = this.Checked;
        }
    }

}
