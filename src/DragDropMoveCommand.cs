using System;
using System.Windows.Forms;

public sealed class DragDropMoveCommand : UndoCommand
{
	private TreeNode originalParent; //The parent node - could be null if the source node is a child of the treeview,
	private TreeNode sourceNode; //The source node that has been moved
	private TreeNode movedNode; //The cloned node. This has to be done as the original node reference will change once the source node is removed.
	private TreeNode destination; //The destination
	private int index; //The place of the source node among its siblings
	public DragDropMoveCommand(TreeView treeView, TreeNode node, TreeNode destinationNode)
		: base(treeView)
	{
		sourceNode = node;
		destination = destinationNode;
		originalParent = node.Parent;
		index = node.Index;
	}
	//What to do - the equivelent of doing it
	public override void Execute()
	{
		if (sourceNode == null) //The node must exist to move it
		{
			return;
		}
		//If the destination is null, then it's a treeroot node
		if (destination == null)
		{
			//If the tree doesn't already contain the node we're moving
			if (!(this.Target as TreeView).Nodes.Contains(sourceNode))
			{
				movedNode = (TreeNode)sourceNode.Clone(); //Clone the source node
				(this.Target as TreeView).Nodes.Add(this.movedNode); //with this new node, add it to the treeroot
				sourceNode.Remove(); //then remove the original node
				this.ProcessNodes(movedNode); //recurse into clone
			}
		}
		else //It's not going to a root node, it's a destination node
		{
			//For the destination node and each node before it
			for (System.Windows.Forms.TreeNode treeNode = this.destination; treeNode != null; treeNode = treeNode.Parent)
			{
				if (treeNode == this.sourceNode) //It's impossible to move a node into itself or it's own child node. Bail out if that is the case.
				{
					return;
				}
			}
			//Continue if the node it not just being moved around the treeview such as up or down one index step.
			if (!this.destination.Nodes.Contains(this.sourceNode))
			{
				this.movedNode = (TreeNode)this.sourceNode.Clone(); //Clone the source node
				this.destination.Nodes.Add(this.movedNode); //with this new node, add it to the treenode
				this.sourceNode.Remove(); //then remove the original node
				this.ProcessNodes(this.movedNode); //recurse into clone
			}
		}
		base.Execute();
	}
	//What to do - the equivelent of undoing it
	public override void Undo()
	{
		if (!this.Applied || movedNode == null) //Nothing was moved
		{
			return;
		}
		this.Applied = false; //Undone until the next Execute
		//If the source node was a root node
		if (this.originalParent == null)
		{
			TreeNode nodeFromClone = (TreeNode)movedNode.Clone(); //clone the node - this is why a clone of a clone was needed
			movedNode.Remove(); //remove the node being moved
			(this.Target as TreeView).Nodes.Insert(index, nodeFromClone); //and add it back in as a root node
			sourceNode = nodeFromClone; //a redo moves the node that is back in the tree
			return;
		}
		TreeNode nodeFromClone1 = (TreeNode)movedNode.Clone(); //else, it has a parent node
		movedNode.Remove(); //remove the node being moved
		originalParent.Nodes.Insert(index, nodeFromClone1); //and add it to the parent node
		sourceNode = nodeFromClone1; //a redo moves the node that is back in the tree
	}
}
