using System.Windows.Forms;

/// <summary>
/// Puts a new note under its parent node, or at the tree's top level.
/// </summary>
public sealed partial class NodeMoveCommand
{
    public override void Execute()
    {
        if (Target is TreeNode)
        {
            (Target as TreeNode).Nodes.Add(newNode);
        }
        else
        {
            (Target as TreeView).Nodes.Add(newNode);
        }
        base.Execute();
    }

    public override void Undo()
    {
        if (!Applied)
        {
            return;
        }
        newNode.Remove();
    }
}
