using System.Windows.Forms;
using System.Runtime.Serialization;

public sealed class DropDownNode : TreeNode
{
	//A dummy combo box - prevents null references. It will do nothing at all.
	private ComboBox editor = new ComboBox();
	public DropDownNode()
	{
	}
	public DropDownNode(string t)
	: base(t)
	{
	}
	public DropDownNode(string t, TreeNode[] @as)
	: base(t, @as)
	{
	}
	public DropDownNode(SerializationInfo t, StreamingContext @as)
	: base(t, @as)
	{
	}
	public DropDownNode(string t, int @as, int by)
	: base(t, @as, by)
	{
	}
	public DropDownNode(string t, int @as, int by, TreeNode[] @do)
	: base(t, @as, by, @do)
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
	public void SetEditor(ComboBox t)
	{
		this.editor = t;
		//need to ensure it's always uneditable
		this.editor.DropDownStyle = ComboBoxStyle.DropDownList;
	}
}
