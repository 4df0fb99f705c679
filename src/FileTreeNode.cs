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
	public FileTreeNode(string text)
		: base(text)
	{
		InitializeLink();
	}
	public FileTreeNode(string text, TreeNode[] children)
		: base(text, children)
	{
		InitializeLink();
	}
	public FileTreeNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
	{
		InitializeLink();
	}
	public FileTreeNode(string text, int imageIndex, int selectedImageIndex)
		: base(text, imageIndex, selectedImageIndex)
	{
		InitializeLink();
	}
	public FileTreeNode(string text, int imageIndex, int selectedImageIndex, TreeNode[] children)
		: base(text, imageIndex, selectedImageIndex, children)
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
	public void SetTarget(string target)
	{
		this.target = target;
	}
	//Gets the colour of the node
	public Color GetColor()
	{
		return ForeColor;
	}
	//Sets the colour of the node
	public void SetColor(Color color)
	{
		//It's not an emulation of a link-label unless it's blue by default.
		if (color != Color.DarkBlue)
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
	public void SetFont(Font font)
	{
		NodeFont = new Font(font, FontStyle.Underline);
	}
}
