using System.Windows.Forms;
using System.Runtime.Serialization;

public sealed class DropDownNode : TreeNode
{
	//A dummy combo box - prevents null references. It will do nothing at all.
	private ComboBox editor = new ComboBox();
	public DropDownNode()
	{
	}
	public DropDownNode(string text)
	: base(text)
	{
	}
	public DropDownNode(string text, TreeNode[] children)
	: base(text, children)
	{
	}
	public DropDownNode(SerializationInfo info, StreamingContext context)
	: base(info, context)
	{
	}
	public DropDownNode(string text, int imageIndex, int selectedImageIndex)
	: base(text, imageIndex, selectedImageIndex)
	{
	}
	public DropDownNode(string text, int imageIndex, int selectedImageIndex, TreeNode[] children)
	: base(text, imageIndex, selectedImageIndex, children)
	{
	}
	//Get the inner combo box
	public ComboBox GetEditor()
	{
		//Need to ensure it's always uneditable.
		this.editor.DropDownStyle = ComboBoxStyle.DropDownList;
		return this.editor;
	}
	//Set the inner combo box
	public void SetEditor(ComboBox editor)
	{
		this.editor = editor;
		//need to ensure it's always uneditable
		this.editor.DropDownStyle = ComboBoxStyle.DropDownList;
	}
}
