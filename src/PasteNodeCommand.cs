using System.Windows.Forms;

public sealed class PasteNodeCommand : UndoCommand
{
	private TreeNode pastedNode; //The Treenode that was removed.
	public PasteNodeCommand(TreeNode node)
		: base(node)
	{
	}
	public PasteNodeCommand(TreeView treeView)
		: base(treeView)
	{
	}
	//The equivelent of doing it
	public override void Execute()
	{
		pastedNode = pastedNode ?? (TreeNode)Clipboard.GetData(StringResources.DecodeString(-557458181)); //Gets the data from the clipboard - which is a clone of the removed node - once, so a redo puts back the same node.
		if (this.pastedNode == null)
		{
			return;
		}

		//If the removed node was not a child of the treeview, but of another node.
		if (this.Target is TreeNode)
		{
			(this.Target as TreeNode).Nodes.Add(this.pastedNode); //Add it to the node
		}
		else
		{
			(this.Target as TreeView).Nodes.Add(this.pastedNode); //Otherwise, add it back into the treeview.
		}
		this.ProcessNodes(this.pastedNode);
		base.Execute();
	}
	//Whether the paste added a node
	public bool Succeeded()
	{
		return this.Applied;
	}
	//The equivelent of undoing it.
	public override void Undo()
	{
		if (!this.Applied)
		{
			return;
		}
		this.pastedNode.Remove(); //Remove the node - easy!
	}
}
