using System.Windows.Forms;

/// <summary>
/// Puts a new note (destination) under its parent node, or at the tree's top level.
/// </summary>
public sealed partial class NodeMoveCommand
{
    public override void Execute()
    {
        if (Target is TreeNode)
        {
            (Target as TreeNode).Nodes.Add(destination);
        }
        else
        {
            (Target as TreeView).Nodes.Add(destination);
        }
        base.Execute();
    }

    public override void Undo()
    {
        if (!Applied)
        {
            return;
        }
        destination.Remove();
    }
}
