using System;
using System.Windows.Forms;

public sealed class RenameNodeCommand : UndoCommand
{
	private string newText;
	private string oldText;
	private string newToolTip;
	private string oldToolTip;
	private FileTreeNode linkNode; //The link that took the node's place, if any
	public RenameNodeCommand(TreeNode node, string text, string toolTip)
		: base(node)
	{
		this.oldText = node.Text;
		this.newText = text;
		this.oldToolTip = node.ToolTipText;
		this.newToolTip = toolTip;
	}
	//The equivelent of doing it
	public override void Execute()
	{
		//If it's a link label
		if (this.Target is FileTreeNode)
		{
			//Store the new vales for text, uri and tooltiptext
			(this.Target as FileTreeNode).Text = this.newText;
			(this.Target as FileTreeNode).SetTarget(this.newText);
			(this.Target as FileTreeNode).ToolTipText = this.newToolTip;
		}
		//If the new text is a URI and the node is a treenode
		else if (PatternMatcher.MatchesPattern(this.newText) && this.Target is TreeNode)
		{
			int index = (this.Target as TreeNode).Index;
			TreeNode parent = (this.Target as TreeNode).Parent;
			linkNode = linkNode ?? new FileTreeNode(this.newText); //Create the new link label, once, so a redo brings back the same link
			linkNode.SetTarget(this.newText); //Set it's uri
			linkNode.ToolTipText = this.newToolTip; //Set it's tooltip text
			//If the node doesn't have a parent node
			if (parent == null)
			{
				TreeView treeView = (this.Target as TreeNode).TreeView; //Get the treeview
				if (treeView == null)
				{
					return;
				}
				treeView.Nodes.RemoveAt(index); //Remove the old node
				treeView.Nodes.Insert(index, linkNode); //Insert the new link label where the old node was
			}
			else
			{
				parent.Nodes.RemoveAt(index); //Remove the old node
				parent.Nodes.Insert(index, linkNode); //Insert the new link label where the old node was
			}
			linkNode.TreeView.SelectedNode = linkNode; //The rest of the edit works on the selected node
		}
		//If it's just a simple treenode
		else if (this.Target is TreeNode)
		{
			(this.Target as TreeNode).Text = this.newText; //Set it's text
			(this.Target as TreeNode).ToolTipText = this.newToolTip; //set it's tooltip
		}
		//If the node is a treenode, enter recursive loop.
		if (this.Target is TreeNode)
		{
			this.ProcessNodes((TreeNode)this.Target);
		}
		base.Execute();
	}
	//The equivelent of undoing it
	public override void Undo()
	{
		if (!this.Applied)
		{
			return;
		}
		//If a link took the node's place, put the node back in the link's place
		if (this.linkNode != null)
		{
			TreeNodeCollection nodes = linkNode.Parent == null ? linkNode.TreeView.Nodes : linkNode.Parent.Nodes;
			int index = linkNode.Index;
			linkNode.Remove();
			nodes.Insert(index, (TreeNode)this.Target);
			return;
		}
		if (this.Target is FileTreeNode)
		{
			(this.Target as FileTreeNode).Text = this.oldText;
			(this.Target as FileTreeNode).SetTarget(this.oldText);
			(this.Target as FileTreeNode).ToolTipText = this.oldToolTip;
			return;
		}
		if (this.Target is TreeNode)
		{
			(this.Target as TreeNode).Text = this.oldText;
			(this.Target as TreeNode).ToolTipText = this.oldToolTip;
		}
	}
}
