using System.Windows.Forms;

/// <summary>
/// 입력 명령
/// </summary>
public sealed class RenameNodeCommand2 : UndoCommand {

    /// <summary>
    /// 현재 텍스트
    /// </summary>
    string currentText;

    /// <summary>
    /// 새 텍스트
    /// </summary>
    string newText;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="tn"></param>
    /// <param name="newText"></param>
	public RenameNodeCommand2(TreeNode tn, string newText)
        : base(tn) {
        // The old text is captured when the command is built, not at Execute, so Undo restores the
        // text the node had at construction.
        this.currentText = tn.Text;
        this.newText = newText;
	}

    public override void Execute() {
        if (this.Target is TreeNode) {
            (this.Target as TreeNode).Text = this.newText;
            this.MarkModified((TreeNode)this.Target);

            // base.Execute() runs only when the target is a TreeNode, so Applied stays unset
            // otherwise and Undo does nothing.
            base.Execute();
        }
    }

	public override void Undo() {
		if (!this.Applied) {
			return;
		}

		// Undo restores the text but doesn't call Drawing, unlike Execute.
		if (this.Target is TreeNode) {
			(this.Target as TreeNode).Text = this.currentText;
		}
	}
}
