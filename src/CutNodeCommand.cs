using System.Windows.Forms;

public sealed class CutNodeCommand : UndoCommand
{
	private TreeNode node; //The node to be removed
	private int index; //The place of the node among its siblings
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
		this.index = this.node.Index; //Keep its place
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
		//Put the node itself back in its place, so a redo cuts it again: into the treeview's nodes if it had no parent node, otherwise into the parent node
		if (this.parent == null)
		{
			(this.Target as TreeView).Nodes.Insert(this.index, this.node);
		}
		else
		{
			this.parent.Nodes.Insert(this.index, this.node);
		}
		//Clear the clipboard of the junk put there by the cut method.
		Clipboard.Clear();
	}
}
