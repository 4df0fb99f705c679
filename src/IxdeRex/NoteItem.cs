using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IxdeRex
{
    /// <summary>
    /// One note and its children, as NoteManager writes them to a notes file.
    /// </summary>
    public class NoteItem
    {
        public string Title = string.Empty;
        public string Notes = string.Empty;
        public bool IsLink;
        public string Target = string.Empty;
        /// <summary>
        /// ARGB of the text colour; 0 is a node without a colour of its own.
        /// </summary>
        public int ForeColor;
        public string FontName;
        public float FontSize;
        public FontStyle Style;
        public SearchSettings Info;
        public List<NoteItem> Children = new List<NoteItem>();

        /// <summary>
        /// Fills this item from the node and its subtree. An encrypted note is written locked: its
        /// hint and ciphertexts, never its plain title or notes, even while it is open.
        /// </summary>
        public void GetDataFromTree(TreeNode node)
        {
            Title = node.Text;
            Notes = node.ToolTipText;
            IsLink = node is FileTreeNode;
            if (IsLink)
            {
                Target = (node as FileTreeNode).GetTarget();
            }
            ForeColor = node.ForeColor.ToArgb();
            Font font = node.NodeFont ?? AppSettings.displayFont;
            FontName = font.Name;
            FontSize = font.SizeInPoints;
            Style = font.Style;
            SearchSettings info;
            if (SearchSettings.GetNote(node, out info))
            {
                Info = info;
                if (info.MatchCase)
                {
                    Title = info.FileFilter;
                    Notes = string.Empty;
                    Target = string.Empty;
                    Info = new SearchSettings();
                    Info.MatchCase = true;
                    Info.IncludeSubfolders = info.IncludeSubfolders;
                    Info.SearchText = info.SearchText;
                    Info.FolderPath = info.FolderPath;
                    Info.FileFilter = info.FileFilter;
                    Info.CreatedOn = info.CreatedOn;
                    Info.ModifiedOn = info.ModifiedOn;
                }
            }
            foreach (TreeNode child in node.Nodes)
            {
                NoteItem item = new NoteItem();
                item.GetDataFromTree(child);
                Children.Add(item);
            }
        }

        /// <summary>
        /// Adds this item's node and subtree under parent, or at the tree's top level when parent
        /// is null.
        /// </summary>
        public void PopulateTreeView(TreeNode parent, TreeView tree)
        {
            TreeNode node = IsLink ? new FileTreeNode(Title) : new TreeNode(Title);
            if (IsLink)
            {
                (node as FileTreeNode).SetTarget(Target);
            }
            node.ToolTipText = Notes;
            if (ForeColor != 0)
            {
                node.ForeColor = Color.FromArgb(ForeColor);
            }
            node.NodeFont = new Font(FontName, FontSize, Style);
            node.Tag = Info;
            if (parent == null)
            {
                tree.Nodes.Add(node);
            }
            else
            {
                parent.Nodes.Add(node);
            }
            foreach (NoteItem child in Children)
            {
                child.PopulateTreeView(node, tree);
            }
        }
    }
}
