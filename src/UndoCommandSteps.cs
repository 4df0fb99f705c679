using System;
using System.Windows.Forms;

/// <summary>
/// The step every command shares, and the helpers the commands call after they change a node.
/// </summary>
public abstract partial class UndoCommand
{
    /// <summary>
    /// Do the change. Subclasses change the tree first, then call this, which marks the command
    /// as applied so that Undo may run.
    /// </summary>
    public virtual void Execute()
    {
        Applied = true;
    }

    /// <summary>
    /// Stamps a changed note's modified date.
    /// </summary>
    protected void MarkModified(TreeNode node)
    {
        SearchSettings info;
        if (SearchSettings.GetNote(node, out info))
        {
            info.ModifiedOn = DateTime.Now;
        }
    }

    /// <summary>
    /// Walks a node that was cloned, pasted or renamed, and its children: stamps each change,
    /// and gives a link back the target that a clone loses (a link's target is its text).
    /// </summary>
    protected void ProcessNodes(TreeNode node)
    {
        MarkModified(node);
        if (node is FileTreeNode)
        {
            (node as FileTreeNode).SetTarget(node.Text);
        }
        foreach (TreeNode child in node.Nodes)
        {
            ProcessNodes(child);
        }
    }
}
