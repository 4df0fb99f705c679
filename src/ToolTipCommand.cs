using System.Windows.Forms;

/// <summary>
/// Sets a note's tooltip; Undo puts back the old one.
/// </summary>
public sealed partial class ToolTipCommand
{
    public override void Execute()
    {
        (Target as TreeNode).ToolTipText = newToolTip;
        base.Execute();
    }

    public override void Undo()
    {
        if (!Applied)
        {
            return;
        }
        (Target as TreeNode).ToolTipText = oldToolTip;
    }
}
