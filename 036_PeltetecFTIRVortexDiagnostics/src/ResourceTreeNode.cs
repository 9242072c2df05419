using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Peltetec.FTIR.VortexDiagnostics
{
	/// <summary>
	/// The tree nodes stored in MainForm.resx. Restores each node's Name and ImageKey, which Mono's
	/// TreeNode deserialization skips, so MainForm can look the nodes up by key; .NET reads them itself.
	/// </summary>
	[Serializable]
	internal class ResourceTreeNode : TreeNode
	{
		protected ResourceTreeNode(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			Name = info.GetString("Name");
			ImageKey = info.GetString("ImageKey");
			SelectedImageKey = info.GetString("SelectedImageKey");
		}
	}
}
