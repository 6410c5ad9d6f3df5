using System.ComponentModel;
using System.Windows.Forms;

namespace NAnt.WinForm
{
	/// <summary>
	/// The checkpoints of an action as a tree; each is marked "[x]" when it finishes. Reports come
	/// from the build thread and are carried over to the window's thread.
	/// </summary>
	public class VBECSPatchTreeView : TreeView, IProgressableItem
	{
		private const string Pending = "[ ] ";
		private const string Done = "[x] ";

		public VBECSPatchTreeView(IContainer container)
		{
			container.Add(this);
		}

		public void Init(CheckPoint[] checkPoints)
		{
			Nodes.Clear();
			foreach (CheckPoint checkPoint in checkPoints)
			{
				TreeNode node = Nodes.Add(Pending + checkPoint.Name);
				node.Tag = checkPoint.ID;
				if (checkPoint.SubPoints != null)
					foreach (SubCheckPoint subPoint in checkPoint.SubPoints)
						node.Nodes.Add(Pending + subPoint.Name).Tag = subPoint.ID;
			}
			ExpandAll();
		}

		public void OnActionFinished(string actionPath)
		{
			OnWindowThread(delegate
			{
				string[] ids = actionPath.Split('|');
				TreeNodeCollection nodes = Nodes;
				if (ids.Length > 1)
				{
					TreeNode parent = FindPending(Nodes, ids[0], true);
					if (parent == null)
						return;
					nodes = parent.Nodes;
				}
				TreeNode node = FindPending(nodes, ids[ids.Length - 1], false);
				if (node != null)
					node.Text = Done + node.Text.Substring(Pending.Length);
			});
		}

		/// <summary>
		/// A successful build marks every checkpoint.
		/// </summary>
		public void OnBuildFinished(bool success)
		{
			if (!success)
				return;
			OnWindowThread(delegate
			{
				foreach (TreeNode node in Nodes)
				{
					MarkDone(node);
					foreach (TreeNode child in node.Nodes)
						MarkDone(child);
				}
			});
		}

		private static void MarkDone(TreeNode node)
		{
			if (node.Text.StartsWith(Pending))
				node.Text = Done + node.Text.Substring(Pending.Length);
		}

		/// <summary>
		/// The first node of the ID that is still pending (or, for a parent, any state).
		/// </summary>
		private static TreeNode FindPending(TreeNodeCollection nodes, string id, bool anyState)
		{
			foreach (TreeNode node in nodes)
				if ((string)node.Tag == id && (anyState || node.Text.StartsWith(Pending)))
					return node;
			return null;
		}

		private void OnWindowThread(MethodInvoker action)
		{
			if (InvokeRequired)
				BeginInvoke(action);
			else
				action();
		}
	}
}
