using System.Windows.Forms;
using System.Drawing;

[System.Serializable] //The clipboard serializes a copied or cut link
public sealed class FileTreeNode : TreeNode
{
	private string target = string.Empty;
	public FileTreeNode()
	{
		InitializeLink();
	}
	public FileTreeNode(string t)
		: base(t)
	{
		InitializeLink();
	}
	public FileTreeNode(string t, TreeNode[] @as)
		: base(t, @as)
	{
		InitializeLink();
	}
	public FileTreeNode(System.Runtime.Serialization.SerializationInfo t, System.Runtime.Serialization.StreamingContext @as)
		: base(t, @as)
	{
		InitializeLink();
	}
	public FileTreeNode(string t, int @as, int by)
		: base(t, @as, by)
	{
		InitializeLink();
	}
	public FileTreeNode(string t, int @as, int by, TreeNode[] @do)
		: base(t, @as, by, @do)
	{
		InitializeLink();
	}
	//Sets up the link
	private void InitializeLink()
	{
		SetColor(Color.Blue);
		SetFont(SystemFonts.DefaultFont);
	}
	//Gets the uri
	public string GetTarget()
	{
		return target;
	}
	//Sets the uri
	public void SetTarget(string t)
	{
		target = t;
	}
	//Gets the colour of the node
	public Color GetColor()
	{
		return ForeColor;
	}
	//Sets the colour of the node
	public void SetColor(Color t)
	{
		//It's not an emulation of a link-label unless it's blue by default.
		if (t != Color.DarkBlue)
		{
			ForeColor = Color.Blue;
			return;
		}
		ForeColor = Color.DarkBlue;
	}
	//Gets the font of the node
	public Font GetFont()
	{
		return NodeFont;
	}
	//Sets the font of the node
	public void SetFont(Font t)
	{
		NodeFont = new Font(t, FontStyle.Underline);
	}
}
