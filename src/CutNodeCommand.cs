using System.Windows.Forms;

public sealed class CutNodeCommand : UndoCommand
{
	private TreeNode node; //The node to be removed
	private TreeNode clone; //The clone of the node
	private TreeNode parent; //The parent of the node
	public CutNodeCommand(TreeView treeView, TreeNode node)
		: base(treeView)
	{
		this.node = node;
	}
	//What to do - the equivelent of doing it
	public override void Execute()
	{
		if (!(this.Target is TreeView)) //Only valid if the target is the treeview
		{
			return;
		}
		this.parent = this.node.Parent; //Store the parent - null if none
		Clipboard.SetData(StringResources.DecodeString(-557458181), this.node.Clone()); //Set the clipboard.
		this.clone = (TreeNode)this.node.Clone(); //Clone the node
		this.node.Remove(); //remove the node
		base.Execute();
	}
	//What to do - the equivelent of undoing it
	public override void Undo()
	{
		if (!this.Applied)
		{
			return;
		}
		//If the node doesn't have a parent node, add it to the treeview's nodes, otherwise add it to the parent node
		if (this.parent == null)
		{
			(this.Target as TreeView).Nodes.Add((TreeNode)this.clone.Clone());
		}
		else
		{
			this.parent.Nodes.Add((TreeNode)this.clone.Clone());
		}
		//Clear the clipboard of the junk put there by the cut method.
		Clipboard.Clear();
	}
}
