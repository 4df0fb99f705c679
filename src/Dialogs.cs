/*
 * Holds the program's Windows Forms dialogs, several undo commands that change TreeNode
 * properties, and a recently-used file list. The dialogs are filled through their constructors or
 * public setters such as LoadStyle, SetLocked, SetEncryption and RefreshControls, shown, and then
 * read back through public fields. TagSwapCommand, NodeRemoveCommand and NodeStyleCommand change
 * their node in Execute before calling the base Execute, and in Undo they return at once unless
 * Applied is set. MruList keeps lower-cased paths newest first, trimmed to its capacity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

#region OptionsDialog

/// <summary>
/// Dialog opzioni
/// </summary>
public sealed partial class OptionsDialog: Form
{
    #region Declarations

    private System.ComponentModel.IContainer components;


    private Button okButton;
    private Button cancelButton;
    private GroupBox generalGroupBox;
    private CheckBox startWithWindowsCheckBox;
    private CheckBox startMinimizedCheckBox;
    private Button recentButton;
    private Label recentLabel;
    private NumericUpDown autosaveMinutesUpDown;
    private Label autosaveMinutesLabel;
    private CheckBox autosaveCheckBox;
    private CheckBox reopenLastFileCheckBox;
    private GroupBox fontGroupBox;
    private Button colorButton;
    private TextBox fontPreviewTextBox;
    private Button fontButton;
    

    /// <summary>
    /// Cloned so that the dialog's font is a separate object from the shared
    /// AppSettings.displayFont, which can then be changed or disposed without touching the setting.
    /// </summary>
    public Font TextFont = (Font)AppSettings.displayFont.Clone(); 
    public Color TextColor = AppSettings.displayColor;

    #endregion

    #region Constructors

    public OptionsDialog(bool reopenLastFile, bool autosave, int autosaveMinutes)
    {
        InitializeComponent();

        // Preset so that the result reads Cancel unless later code sets another value.
        DialogResult = System.Windows.Forms.DialogResult.Cancel;

        reopenLastFileCheckBox.Checked = reopenLastFile;
        autosaveCheckBox.Checked = autosave;
        // NumericUpDown throws ArgumentOutOfRangeException if autosaveMinutes is outside its
        // Minimum and Maximum.
        autosaveMinutesUpDown.Value = autosaveMinutes;

        ShowFont(null, null); //Setta font

        // The preview gets a new Font built from TextFont rather than TextFont itself, so
        // replacing or disposing one does not affect the other.
        fontPreviewTextBox.Font = new Font(TextFont, TextFont.Style);
        fontPreviewTextBox.ForeColor = TextColor;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources 
    /// should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // components is non-null only when designer code created it; base.Dispose runs in every
        // case.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion
}

#endregion

#region NodeMoveCommand

/// <summary>
/// Comando di spostamento TreeNode
/// </summary>
public sealed partial class NodeMoveCommand: UndoCommand
{
    #region Variables

    /// <summary>
    /// Stored from either constructor; the base target is the parent node in one overload and the
    /// whole TreeView in the other.
    /// </summary>
    private TreeNode newNode;

    #endregion

    #region Constructors

    public NodeMoveCommand(TreeNode parent, TreeNode newNode)
        : base(parent)
    {
        this.newNode = newNode;
    }

    public NodeMoveCommand(TreeView tree, TreeNode newNode)
        : base(tree)
    {
        this.newNode = newNode;
    }

    #endregion
}

#endregion

#region ToolTipCommand

/// <summary>
/// Comando di modifica tooltip TreeNode
/// </summary>
public sealed partial class ToolTipCommand: UndoCommand
{
    #region Variables

    private string newToolTip;
    private string oldToolTip;

    #endregion

    #region Constructors

    public ToolTipCommand(TreeNode node, string toolTip)
        : base(node)
    {
        // The old tooltip is read when the command is built, not when it runs, so it reflects the
        // node's text at construction time.
        this.oldToolTip = node.ToolTipText;
        newToolTip = toolTip;
    }

    #endregion
}

#endregion

#region HistoryFilterForm

/// <summary>
/// Dialog cerca in esplora lista
/// </summary>
public sealed partial class HistoryFilterForm: Form
{
    #region Declarations

    private System.ComponentModel.IContainer components;

    private Label periodLabel;
    private ComboBox periodComboBox;
    private Label fromLabel;
    private Label toLabel;
    private DateTimePicker fromPicker;
    private DateTimePicker toPicker;
    private Label filterLabel;
    private ComboBox filterComboBox;
    private Button searchButton;
    private Label resultLabel;
    private DataGridView resultsGrid;
    private DataGridViewTextBoxColumn titleColumn;
    private DataGridViewTextBoxColumn notesColumn;
    private DataGridViewTextBoxColumn pathColumn;
    private DataGridViewTextBoxColumn createdColumn;
    private DataGridViewTextBoxColumn modifiedColumn;

    #endregion

    #region Variables

    private DateRangeHandler dateRangeHandler;
    private NodeSelectedHandler nodeSelectedHandler;
    /// <summary>
    /// Public and created empty, so a reader finds a list rather than null until something replaces
    /// or fills it.
    /// </summary>
    public List<TreeNode> matchingNodes = new List<TreeNode>();

    #endregion

    #region Constructors

    public HistoryFilterForm()
    {
        InitializeComponent();

        // Selecting index 0 assumes both combo boxes already hold at least one item after
        // InitializeComponent.
        periodComboBox.SelectedIndex = 0;
        filterComboBox.SelectedIndex = 0;

        // Declares both date columns as holding DateTime values, which the grid uses when
        // formatting and parsing those cells.
        createdColumn.ValueType = typeof(System.DateTime);
        modifiedColumn.ValueType = typeof(System.DateTime);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources 
    /// should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion
}

#endregion

#region TextStyleDialog

/// <summary>
/// Dialog attributi CheckBox o Nodo
/// </summary>
public sealed class TextStyleDialog: Form
{
    #region Declarations

    private System.ComponentModel.IContainer components;

    private Label titleLabel;
    private Label notesLabel;
    private TextBox titleTextBox;
    private TextBox notesTextBox;
    private CheckBox boldCheckBox;
    private CheckBox italicCheckBox;
    private CheckBox underlineCheckBox;
    private CheckBox strikeoutCheckBox;
    private ColorDialog colorDialog;
    private Label colorLabel;
    private Button colorButton;
    
    private Button okButton;
    private Button cancelButton;

    private CheckBox lockedCheckBox;
    private Button saveOptionsButton;

    private CheckBox encryptedCheckBox;

    private Label hintLabel;
    private TextBox hintTextBox;

    private Label passwordLabel;
    private TextBox passwordTextBox;
    private Button browseButton;

    #endregion

    #region Variables

    /// <summary>
    /// Mirror the four style check boxes and the lock box; the CheckedChanged handlers keep them in
    /// step, and UpdatePreview reads the style flags to build the title box font.
    /// </summary>
    public bool isBold;
    public bool isItalic;
    public bool isUnderline;
    public bool isStrikeout;
    public bool isLocked;

    /// <summary>
    /// Written only by SaveOptionsButtonClick, which leaves at most one of the two true.
    /// </summary>
    public bool keepOnSave;
    public bool replaceOnSave;

    /// <summary>
    /// Follows encryptedCheckBox through EncryptedCheckBoxCheckedChanged; OkButtonClick requires a
    /// password and copies it only while this is true.
    /// </summary>
    public bool isEncrypted;

    /// <summary>
    /// Starts black, matching the color button's initial BackColor.
    /// </summary>
    public Color textColor = Color.Black;

    public string titleText = string.Empty;
    public string notesText = string.Empty;

    /// <summary>
    /// Read by RefreshControls: promptEnabled hides the save-options button, and lockEnabled
    /// decides whether the lock box is enabled and loaded from isLocked.
    /// </summary>
    public bool promptEnabled = true;
    public bool lockEnabled = true;

    /// <summary>
    /// Input and output: hintText fills the hint box when the encrypted layout is shown, and
    /// OkButtonClick overwrites both fields from the text boxes only when the dialog is marked
    /// encrypted.
    /// </summary>
    public string hintText = string.Empty;
    public string passwordText = string.Empty;

    #endregion

    #region Constructors

    public TextStyleDialog()
    {
        InitializeComponent();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources 
    /// should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.titleLabel = new Label();
        this.notesLabel = new Label();
        this.titleTextBox = new TextBox();
        this.notesTextBox = new TextBox();
        this.boldCheckBox = new CheckBox();
        this.italicCheckBox = new CheckBox();
        this.underlineCheckBox = new CheckBox();
        this.strikeoutCheckBox = new CheckBox();
        this.colorDialog = new ColorDialog();
        this.colorLabel = new Label();
        this.colorButton = new Button();
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.lockedCheckBox = new CheckBox();
        this.saveOptionsButton = new Button();
        this.encryptedCheckBox = new CheckBox();
        this.hintLabel = new Label();
        this.hintTextBox = new TextBox();
        this.passwordLabel = new Label();
        this.passwordTextBox = new TextBox();
        this.browseButton = new Button();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.Location = new Point(12, 9);
        this.titleLabel.Name = StringResources.DecodeString(-557459549);
        this.titleLabel.Size = new Size(27, 13);
        this.titleLabel.TabIndex = 0;
        this.titleLabel.Text = StringResources.DecodeString(-557459821);
        // 
        // label2
        // 
        this.notesLabel.AutoSize = true;
        this.notesLabel.Location = new Point(12, 35);
        this.notesLabel.Name = StringResources.DecodeString(-557459927);
        this.notesLabel.Size = new Size(28, 13);
        this.notesLabel.TabIndex = 3;
        this.notesLabel.Text = StringResources.DecodeString(-557459793);
        // 
        // textBox1
        // 
        this.titleTextBox.Location = new Point(45, 6);
        this.titleTextBox.Name = StringResources.DecodeString(-557460034);
        this.titleTextBox.Size = new Size(398, 20);
        this.titleTextBox.TabIndex = 1;
        this.titleTextBox.KeyDown += new KeyEventHandler(TitleTextBoxKeyDown);
        // 
        // textBox2
        // 
        this.notesTextBox.Location = new Point(46, 32);
        this.notesTextBox.Multiline = true;
        this.notesTextBox.Name = StringResources.DecodeString(-557460020);
        this.notesTextBox.ScrollBars = ScrollBars.Vertical;
        this.notesTextBox.Size = new Size(425, 97);
        this.notesTextBox.TabIndex = 4;
        // 
        // checkBox1
        // 
        this.boldCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.boldCheckBox.AutoSize = true;
        this.boldCheckBox.Location = new Point(45, 232);
        this.boldCheckBox.Name = StringResources.DecodeString(-557460005);
        this.boldCheckBox.Size = new Size(47, 17);
        this.boldCheckBox.TabIndex = 10;
        this.boldCheckBox.Text = StringResources.DecodeString(-557460010);
        this.boldCheckBox.UseVisualStyleBackColor = true;
        this.boldCheckBox.CheckedChanged += new EventHandler(BoldCheckBoxCheckedChanged);
        // 
        // checkBox2
        // 
        this.italicCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.italicCheckBox.AutoSize = true;
        this.italicCheckBox.Location = new Point(98, 232);
        this.italicCheckBox.Name = StringResources.DecodeString(-557459997);
        this.italicCheckBox.Size = new Size(48, 17);
        this.italicCheckBox.TabIndex = 11;
        this.italicCheckBox.Text = StringResources.DecodeString(-557459984);
        this.italicCheckBox.UseVisualStyleBackColor = true;
        this.italicCheckBox.CheckedChanged += new EventHandler(ItalicCheckBoxCheckedChanged);
        // 
        // checkBox3
        // 
        this.underlineCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.underlineCheckBox.AutoSize = true;
        this.underlineCheckBox.Location = new Point(152, 232);
        this.underlineCheckBox.Name = StringResources.DecodeString(-557460465);
        this.underlineCheckBox.Size = new Size(71, 17);
        this.underlineCheckBox.TabIndex = 12;
        this.underlineCheckBox.Text = StringResources.DecodeString(-557460463);
        this.underlineCheckBox.UseVisualStyleBackColor = true;
        this.underlineCheckBox.CheckedChanged += new EventHandler(UnderlineCheckBoxCheckedChanged);
        // 
        // checkBox4
        // 
        this.strikeoutCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.strikeoutCheckBox.AutoSize = true;
        this.strikeoutCheckBox.Location = new Point(229, 232);
        this.strikeoutCheckBox.Name = StringResources.DecodeString(-557460447);
        this.strikeoutCheckBox.Size = new Size(68, 17);
        this.strikeoutCheckBox.TabIndex = 13;
        this.strikeoutCheckBox.Text = StringResources.DecodeString(-557460429);
        this.strikeoutCheckBox.UseVisualStyleBackColor = true;
        this.strikeoutCheckBox.CheckedChanged += new EventHandler(StrikeoutCheckBoxCheckedChanged);
        // 
        // colorDialog1
        // 
        this.colorDialog.AnyColor = true;
        // 
        // label3
        // 
        this.colorLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.colorLabel.AutoSize = true;
        this.colorLabel.Location = new Point(353, 233);
        this.colorLabel.Name = StringResources.DecodeString(-557459919);
        this.colorLabel.Size = new Size(37, 13);
        this.colorLabel.TabIndex = 14;
        this.colorLabel.Text = StringResources.DecodeString(-557461364);
        // 
        // button1
        // 
        this.colorButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.colorButton.BackColor = Color.Black;
        this.colorButton.Location = new Point(396, 228);
        this.colorButton.Name = StringResources.DecodeString(-557460413);
        this.colorButton.Size = new Size(75, 23);
        this.colorButton.TabIndex = 15;
        this.colorButton.UseVisualStyleBackColor = false;
        this.colorButton.Click += new EventHandler(ColorButtonClick);
        
        // 
        // button2
        // 
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(315, 257);
        this.okButton.Name = StringResources.DecodeString(-557460397);
        this.okButton.Size = new Size(75, 23);
        this.okButton.TabIndex = 18;
        this.okButton.Text = StringResources.DecodeString(-557460369);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(OkButtonClick);
        // 
        // button3
        // 
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(396, 257);
        this.cancelButton.Name = StringResources.DecodeString(-557461155);
        this.cancelButton.Size = new Size(75, 23);
        this.cancelButton.TabIndex = 19;
        this.cancelButton.Text = StringResources.DecodeString(-557461139);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new EventHandler(CancelButtonClick);
        // 
        // checkBox5
        // 
        this.lockedCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.lockedCheckBox.AutoSize = true;
        this.lockedCheckBox.Location = new Point(45, 255);
        this.lockedCheckBox.Name = StringResources.DecodeString(-557460378);
        this.lockedCheckBox.Size = new Size(111, 17);
        this.lockedCheckBox.TabIndex = 16;
        this.lockedCheckBox.Text = StringResources.DecodeString(-557460362);
        this.lockedCheckBox.UseVisualStyleBackColor = true;
        this.lockedCheckBox.CheckedChanged += new EventHandler(LockedCheckBoxCheckedChanged);
        // 
        // button4
        // 
        this.saveOptionsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.saveOptionsButton.Location = new Point(213, 257);
        this.saveOptionsButton.Name = StringResources.DecodeString(-557460336);
        this.saveOptionsButton.Size = new Size(96, 23);
        this.saveOptionsButton.TabIndex = 17;
        this.saveOptionsButton.Text = StringResources.DecodeString(-557460295);
        this.saveOptionsButton.UseVisualStyleBackColor = true;
        this.saveOptionsButton.Click += new EventHandler(SaveOptionsButtonClick);
        // 
        // checkBox6
        // 
        this.encryptedCheckBox.AutoSize = true;
        this.encryptedCheckBox.Location = new Point(15, 135);
        this.encryptedCheckBox.Name = StringResources.DecodeString(-557460287);
        this.encryptedCheckBox.Size = new Size(89, 17);
        this.encryptedCheckBox.TabIndex = 5;
        this.encryptedCheckBox.Text = StringResources.DecodeString(-557460268);
        this.encryptedCheckBox.UseVisualStyleBackColor = true;
        this.encryptedCheckBox.CheckedChanged += new EventHandler(EncryptedCheckBoxCheckedChanged);
        // 
        // label4
        // 
        this.hintLabel.AutoSize = true;
        this.hintLabel.Location = new Point(12, 180);
        this.hintLabel.Name = StringResources.DecodeString(-557460232);
        this.hintLabel.Size = new Size(167, 13);
        this.hintLabel.TabIndex = 8;
        this.hintLabel.Text = StringResources.DecodeString(-557458680);
        // 
        // textBox3
        // 
        this.hintTextBox.Location = new Point(188, 177);
        this.hintTextBox.Name = StringResources.DecodeString(-557458656);
        this.hintTextBox.Size = new Size(283, 20);
        this.hintTextBox.TabIndex = 9;
        // 
        // label5
        // 
        this.passwordLabel.AutoSize = true;
        this.passwordLabel.Location = new Point(126, 155);
        this.passwordLabel.Name = StringResources.DecodeString(-557458639);
        this.passwordLabel.Size = new Size(53, 13);
        this.passwordLabel.TabIndex = 6;
        this.passwordLabel.Text = StringResources.DecodeString(-557458621);
        // 
        // textBox4
        // 
        this.passwordTextBox.Location = new Point(188, 152);
        this.passwordTextBox.Name = StringResources.DecodeString(-557458608);
        this.passwordTextBox.Size = new Size(283, 20);
        this.passwordTextBox.TabIndex = 7;
        this.passwordTextBox.UseSystemPasswordChar = true;
        // 
        // button5
        // 
        this.browseButton.Location = new Point(449, 4);
        this.browseButton.Name = StringResources.DecodeString(-557458589);
        this.browseButton.Size = new Size(22, 23);
        this.browseButton.TabIndex = 2;
        this.browseButton.Text = StringResources.DecodeString(-557458573);
        this.browseButton.UseVisualStyleBackColor = true;
        this.browseButton.Click += new EventHandler(BrowseButtonClick);
        // 
        // Dialog1
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(483, 287);
        this.Controls.Add(this.browseButton);
        this.Controls.Add(this.passwordTextBox);
        this.Controls.Add(this.passwordLabel);
        this.Controls.Add(this.hintTextBox);
        this.Controls.Add(this.hintLabel);
        this.Controls.Add(this.encryptedCheckBox);
        this.Controls.Add(this.saveOptionsButton);
        this.Controls.Add(this.lockedCheckBox);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.colorButton);
        this.Controls.Add(this.colorLabel);
        this.Controls.Add(this.strikeoutCheckBox);
        this.Controls.Add(this.underlineCheckBox);
        this.Controls.Add(this.italicCheckBox);
        this.Controls.Add(this.boldCheckBox);
        this.Controls.Add(this.notesTextBox);
        this.Controls.Add(this.titleTextBox);
        this.Controls.Add(this.notesLabel);
        this.Controls.Add(this.titleLabel);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.Name = StringResources.DecodeString(-557458547);
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = StringResources.DecodeString(-557458529);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Disabilita funzionalità di font per nodo normale
    /// </summary>
    public void RefreshControls()
    {
        // Pushes the public fields into the controls, so it needs those fields set first.
        if (this.promptEnabled)
        {
            this.saveOptionsButton.Visible = false; 
        }
        lockedCheckBox.Enabled = lockEnabled;
        // With locking disabled, the style controls keep their current enabled state and
        // lockedCheckBox is not loaded from isLocked.
        if (lockEnabled)
        {
            boldCheckBox.Enabled = !isLocked;
            italicCheckBox.Enabled = !isLocked;
            strikeoutCheckBox.Enabled = !isLocked;
            underlineCheckBox.Enabled = !isLocked;
            colorButton.Enabled = !isLocked;
            lockedCheckBox.Checked = isLocked;
        }
        // Setting Checked raises EncryptedCheckBoxCheckedChanged only when the value changes; the
        // explicit UpdateEncryptionLayout call below covers the case where isEncrypted already
        // matched the box.
        this.encryptedCheckBox.Checked = isEncrypted;
        this.hintTextBox.Text = hintText;
        this.UpdateEncryptionLayout();
    }

    /// <summary>
    /// Anteprima modifiche font
    /// </summary>
    private void UpdatePreview()
    {
        // ORs in one flag per set field; for example, bold and underline give Bold | Underline,
        // and no flags give Regular.
        FontStyle style = FontStyle.Regular;
        if (this.isBold)
        {
            style = style | FontStyle.Bold;
        }
        if (this.isItalic)
        {
            style = style | FontStyle.Italic;
        }
        if (this.isUnderline)
        {
            style = style | FontStyle.Underline;
        }
        if (this.isStrikeout)
        {
            style = style | FontStyle.Strikeout;
        }

        // Based on the title box's current font, so its family and size carry over while its style
        // is replaced by the full set computed above rather than added to the old one.
        Font previewFont = new Font(this.titleTextBox.Font, style);
        this.titleTextBox.Font = previewFont;
        this.titleTextBox.ForeColor = this.textColor;
    }

    /// <summary>
    /// Modifica grassetto
    /// </summary>
    private void BoldCheckBoxCheckedChanged(
        object sender, System.EventArgs e)
    {
        // Each style handler copies its box into the matching field and refreshes the preview, so
        // when LoadStyle changes a box the preview is updated too.
        this.isBold = this.boldCheckBox.Checked;
        this.UpdatePreview();
    }

    /// <summary>
    /// Modifica corsivo
    /// </summary>
    private void ItalicCheckBoxCheckedChanged(
        object sender, System.EventArgs e)
    {
        this.isItalic = this.italicCheckBox.Checked;
        this.UpdatePreview();
    }

    /// <summary>
    /// Modifica sottolineato
    /// </summary>
    private void UnderlineCheckBoxCheckedChanged(
        object sender, System.EventArgs e)
    {
        this.isUnderline = this.underlineCheckBox.Checked;
        this.UpdatePreview();
    }

    /// <summary>
    /// Modifica barrato
    /// </summary>
    private void StrikeoutCheckBoxCheckedChanged(
        object sender, System.EventArgs e)
    {
        this.isStrikeout = this.strikeoutCheckBox.Checked;
        this.UpdatePreview();
    }

    /// <summary>
    /// Modifica colore
    /// </summary>
    private void ColorButtonClick(
        object sender, EventArgs e)
    {
        if (this.colorDialog.ShowDialog() == DialogResult.OK)
        {
            // Choosing white asks for confirmation; answering No returns before the color is
            // stored and before the preview refresh.
            if (this.colorDialog.Color == Color.White)
            {
                if (MessageBox.Show(StringResources.DecodeString(-557458525), 
                    StringResources.DecodeString(-557458901), //titolo
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) 
                    == DialogResult.No)
                {
                    return;
                }
            }
            this.textColor = this.colorDialog.Color;
            this.colorButton.BackColor = this.colorDialog.Color;
        }

        // Also runs when the color dialog is cancelled, redrawing with the unchanged color.
        this.UpdatePreview();
    }

    /// <summary>
    /// Riporta nuove proprietà a comando chiamante
    /// </summary>
    private void OkButtonClick(
        object sender, EventArgs e)
    {
        // Title and notes are copied even when the password check below keeps the dialog open.
        this.titleText = this.titleTextBox.Text;
        this.notesText = this.notesTextBox.Text;
        if (this.isEncrypted)
        {
            if (this.passwordTextBox.Text == string.Empty)
            {
                MessageBox.Show(
                    StringResources.DecodeString(-557458866),
                    StringResources.DecodeString(-557458811), //titolo
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // okButton carries DialogResult OK, and the button sets that on the form before
                // this handler runs; resetting it to None keeps the dialog open so a password can
                // be entered.
                DialogResult = DialogResult.None;
                return;
            }
            this.passwordText = this.passwordTextBox.Text;
            this.hintText = this.hintTextBox.Text;
        }

        this.Close();
    }

    /// <summary>
    /// Annulla comando
    /// </summary>
    private void CancelButtonClick(
        object sender, EventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// Settaggio attributi checkbox
    /// </summary>
    public void LoadStyle(
        string title, string notes, Color color, bool bold, bool italic,
        bool underline, bool strikeout)
    {
        // Fields are set before the check boxes; the CheckedChanged handlers, which fire only for
        // changed values, write back the same values, and the final UpdatePreview covers boxes
        // that did not change.
        this.textColor = color;
        this.isBold = bold;
        this.isItalic = italic;
        this.isUnderline = underline;
        this.isStrikeout = strikeout;
        this.titleTextBox.Text = title;
        this.notesTextBox.Text = notes;

        this.colorButton.BackColor = color;
        this.boldCheckBox.Checked = bold;
        this.italicCheckBox.Checked = italic;
        this.underlineCheckBox.Checked = underline;
        this.strikeoutCheckBox.Checked = strikeout;

        this.UpdatePreview();
    }

    /// <summary>
    /// Imposta stato bloccato
    /// </summary>
    public void SetLocked(bool locked)
    {
        // Setting Checked raises LockedCheckBoxCheckedChanged only on a change, which is what
        // updates isLocked; the Enabled assignments below apply in either case.
        this.lockedCheckBox.Checked = locked;
        this.boldCheckBox.Enabled = !locked;
        this.italicCheckBox.Enabled = !locked;
        this.underlineCheckBox.Enabled = !locked;
        this.strikeoutCheckBox.Enabled = !locked;
        this.colorButton.Enabled = !locked;
    }

    public void SetEncryption(bool encrypted, string password, string hint)
    {
        this.encryptedCheckBox.Checked = encrypted;
        // Called directly because setting Checked to its current value raises no event.
        // UpdateEncryptionLayout empties the password box, so the password has to be written after
        // this call, as it is here.
        EncryptedCheckBoxCheckedChanged(null, null);
        this.passwordTextBox.Text = password;
        this.hintTextBox.Text = hint;
    }

    private void TitleTextBoxKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return ||
            e.KeyCode == Keys.Return)
        {
            // Sets OK first so that the Close in OkButtonClick ends the dialog with OK, unless the
            // missing-password path resets it to None.
            DialogResult = DialogResult.OK;
            OkButtonClick(null, null);
        }
    }

    private void SaveOptionsButtonClick(object sender, EventArgs e)
    {
        DialogResult result = MessageBox.Show(StringResources.DecodeString(-557458771),
            StringResources.DecodeString(-557459159), //titolo
            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        // Yes maps to replace and No to keep; any other answer, including Cancel, clears both.
        if (result == DialogResult.Yes)
        {
            this.replaceOnSave = true;
            this.keepOnSave = false;
        }
        else if (result == DialogResult.No)
        {
            this.keepOnSave = true;
            this.replaceOnSave = false;
        }
        else
        {
            this.keepOnSave = false;
            this.replaceOnSave = false;
        }
    }

    private void LockedCheckBoxCheckedChanged(object sender, System.EventArgs e)
    {
        // Disables every style control, including the color button, while the lock box is checked;
        // this handler is also the only place that updates isLocked.
        boldCheckBox.Enabled = !lockedCheckBox.Checked;
        italicCheckBox.Enabled = !lockedCheckBox.Checked;
        strikeoutCheckBox.Enabled = !lockedCheckBox.Checked;
        underlineCheckBox.Enabled = !lockedCheckBox.Checked;
        colorButton.Enabled = !lockedCheckBox.Checked;
        isLocked = lockedCheckBox.Checked;
    }

    private void UpdateEncryptionLayout()
    {
        if (isEncrypted)
        {
            // Grows the form to make room for the password and hint rows; the else branch shrinks
            // it back when they are hidden.
            Height = 312;
            hintLabel.Visible = true;
            passwordLabel.Visible = true;
            passwordTextBox.Visible = true;
            hintTextBox.Visible = true;

            // Each switch into the encrypted layout empties the password box and reloads the hint
            // from hintText, so a typed password is lost if the box is toggled off and on.
            passwordTextBox.Text = string.Empty;
            hintTextBox.Text = hintText;
        }
        else
        {
            Height = 234;
            hintLabel.Visible = false;
            passwordLabel.Visible = false;
            passwordTextBox.Visible = false;
            hintTextBox.Visible = false;
        }
    }

    private void EncryptedCheckBoxCheckedChanged(object sender, System.EventArgs e)
    {
        isEncrypted = encryptedCheckBox.Checked;
        UpdateEncryptionLayout();
    }

    private void BrowseButtonClick(object sender, System.EventArgs e)
    {
        OpenFileDialog dialog = new OpenFileDialog();
        dialog.InitialDirectory = AppSettings.DataFolder;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            // The chosen file's folder is stored as the folder setting and becomes the next
            // InitialDirectory.
            AppSettings.DataFolder = Path.GetDirectoryName(dialog.FileName);
            // The full chosen path, not only the file name, goes into the title box.
            titleTextBox.Text = dialog.FileName;
        }
        // Each click creates its own OpenFileDialog, which is disposed here whether or not a file
        // was chosen.
        dialog.Dispose();
        dialog = null;
    }

    #endregion
}

#endregion

#region TagSwapCommand

/// <summary>
/// Comando di modifica Tag TreeNode
/// </summary>
public sealed class TagSwapCommand: UndoCommand
{
    #region Variables

    private object newTag;
    private object oldTag;

    #endregion

    #region Constructors

    public TagSwapCommand(TreeNode node, object tag)
        : base(node)
    {
        // oldTag stays null until Execute runs.
        this.newTag = tag;
    }

    #endregion

    #region Methods

    public override void Execute()
    {
        if (Target is TreeNode)
        {
            // The old tag is captured during Execute, not in the constructor, so Undo restores
            // whatever value was present at that moment.
            this.oldTag = (Target as TreeNode).Tag;
            (Target as TreeNode).Tag = this.newTag;
            MarkModified((TreeNode)this.Target);
        }
        base.Execute();
    }

    public override void Undo()
    {
        // Restores the tag captured by the most recent Execute.
        if (!this.Applied)
        {
            return;
        }

        if (Target is TreeNode)
        {
            (Target as TreeNode).Tag = this.oldTag;
        }
    }

    #endregion
}

#endregion

#region StickyNoteForm

/// <summary>
/// Dialog note textbox
/// </summary>
public sealed class StickyNoteForm: Form
{
    #region Declarations

    private System.ComponentModel.IContainer components;
    public TextBox noteBox;

    #endregion

    #region Variables

    /// <summary>
    /// While false, closing the form only hides it through NoteFormClosing; set it to true before
    /// Close to close the form for real.
    /// </summary>
    public bool allowClose;

    private Form ownerForm;
    private bool isDocked;
    private Point dockOffset = Point.Empty;

    #endregion

    #region Constructors

    public StickyNoteForm(Form owner)
    {
        InitializeComponent();

        this.ownerForm = owner;
        // Subscribes to the owner's move events until this form is disposed.
        this.ownerForm.LocationChanged += new EventHandler(this.OwnerLocationChanged);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources 
    /// should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        // Removes the handler added in the constructor, so the owner's LocationChanged event no
        // longer calls into this form after disposal.
        this.ownerForm.LocationChanged -= new EventHandler(this.OwnerLocationChanged);
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.noteBox = new TextBox();
        this.SuspendLayout();
        // 
        // tbOpenNote
        // 
        this.noteBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right;
        this.noteBox.Location = new Point(0, -1);
        this.noteBox.Multiline = true;
        this.noteBox.Name = StringResources.DecodeString(-557463544);
        this.noteBox.Size = new Size(307, 291);
        this.noteBox.TabIndex = 0;
        // 
        // OpenNote
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(307, 290);
        this.Controls.Add(this.noteBox);
        this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
        this.Name = StringResources.DecodeString(-557463528);
        this.ShowInTaskbar = false;
        this.Text = StringResources.DecodeString(-557459793);
        this.FormClosing += new FormClosingEventHandler(this.NoteFormClosing);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Aggancia finestra a quella padre
    /// </summary>
    private void OwnerLocationChanged(
        object sender, System.EventArgs e)
    {
        // Horizontal distance from the owner's left edge to this form's left edge. An offset of 3
        // with isDocked false sets it true. The next move with offset 3 finds it true, falls
        // through to the second test, and sets it false. Offsets of 5 to 9 clear it, and 10 or
        // more leave it unchanged.
        int offset = Left - ownerForm.Left;
        if (offset < 5 && !isDocked)
        {
            isDocked = true;
        }
        else if (offset < 10)
        {
            isDocked = false;
        }
    }

    private void NoteFormClosing(object sender,
        System.Windows.Forms.FormClosingEventArgs e)
    {
        if (!allowClose) //chiusura totale
        {
            // Cancelling the close and hiding keeps the form and its text alive so it can be shown
            // again.
            e.Cancel = true;
            Visible = false;
        }
    }
    #endregion
}

#endregion

#region PasswordPromptForm

/// <summary>
/// Dialog password
/// </summary>
public sealed class PasswordPromptForm: Form
{
    #region Declarations

    private System.ComponentModel.IContainer components;

    private Label promptLabel;
    private TextBox passwordTextBox;
    private Button okButton;
    private Button cancelButton;

    #endregion

    #region Constructors

    public PasswordPromptForm()
    {
        InitializeComponent();
    }

    #endregion

    #region Methods

    public string GetPassword()
    {
        // Returns the text as typed, which is empty if nothing was entered; read it after
        // ShowDialog returns.
        return this.passwordTextBox.Text;
    }

    private void OkButtonClick(object sender, System.EventArgs e)
    {
        // The button's own DialogResult property already sets OK, so a modal ShowDialog returns OK
        // either way.
        DialogResult = DialogResult.OK;
    }

    private void CancelButtonClick(object sender, System.EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources 
    /// should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.promptLabel = new Label();
        this.passwordTextBox = new TextBox();
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.promptLabel.AutoSize = true;
        this.promptLabel.Location = new Point(12, 9);
        this.promptLabel.Name = StringResources.DecodeString(-557459549);
        this.promptLabel.Size = new Size(193, 13);
        this.promptLabel.TabIndex = 0;
        this.promptLabel.Text = StringResources.DecodeString(-557459129);
        // 
        // textBox1
        // 
        this.passwordTextBox.Location = new Point(15, 25);
        this.passwordTextBox.Name = StringResources.DecodeString(-557458608);
        this.passwordTextBox.Size = new Size(379, 20);
        this.passwordTextBox.TabIndex = 1;
        this.passwordTextBox.UseSystemPasswordChar = true;
        // 
        // button1
        // 
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(238, 51);
        this.okButton.Name = StringResources.DecodeString(-557460397);
        this.okButton.Size = new Size(75, 23);
        this.okButton.TabIndex = 2;
        this.okButton.Text = StringResources.DecodeString(-557460369);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(this.OkButtonClick);
        // 
        // button2
        // 
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(319, 51);
        this.cancelButton.Name = StringResources.DecodeString(-557461155);
        this.cancelButton.Size = new Size(75, 23);
        this.cancelButton.TabIndex = 3;
        this.cancelButton.Text = StringResources.DecodeString(-557461139);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new EventHandler(this.CancelButtonClick);
        // 
        // PassDialog
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(406, 84);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.passwordTextBox);
        this.Controls.Add(this.promptLabel);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.Name = StringResources.DecodeString(-557459084);
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = StringResources.DecodeString(-557458621);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}

#endregion

#region MruList

/// <summary>
/// Lista file recenti
/// </summary>
public sealed class MruList
{
    #region Variables

    /// <summary>
    /// Starts at 5 with either constructor; the int constructor only presizes the list's storage
    /// and leaves capacity at 5.
    /// </summary>
    private int capacity = 5;
    private List<string> items = new List<string>();

    #endregion

    public MruList()
    {
    }

    public MruList(int initialCapacity)
    {
        items = new List<String>(initialCapacity);
    }

    public int GetCapacity()
    {
        return capacity;
    }

    public List<string> GetItems()
    {
        // Returns the live list, so any change a caller makes to it changes this MruList directly.
        return items;
    }

    public void SetCapacity(int value)
    {
        // The list is not trimmed here; each later Add removes at most one entry from the end.
        capacity = value;
    }

    /// <summary>
    /// Aggiunge e ordina file recenti
    /// </summary>
    public void Add(string file)
    {
        // Lower-casing makes entries case-insensitive, so A.TXT and a.txt are one entry, stored as
        // a.txt.
        file = file.ToLower();

        if (items.Contains(file))
        {
            items.Remove(file);
        }

        // Newest first: adding b, then a, then b gives [b, a]; with capacity 2, adding c then
        // gives [c, b, a] and trims it to [c, b].
        items.Insert(0, file);

        if (items.Count > capacity)
        {
            items.RemoveAt(items.Count - 1);
        }
    }

    /// <summary>
    /// Rimuove file
    /// </summary>
    public void Remove(string file)
    {
        // Lower-cased like Add so that it matches the stored form.
        file = file.ToLower();
        if (items.Contains(file))
        {
            items.Remove(file);
        }
    }

    public string[] ToArray()
    {
        // An empty list yields null rather than an empty array, so callers have to check for null.
        if (items.Count == 0)
        {
            return null;
        }

        String[] result = new String[items.Count];
        for (int index = 0; index < items.Count; index++)
        {
            result[index] = items[index];
        }

        return result;
    }
}

#endregion

#region NodeRemoveCommand

/// <summary>
/// Comando rimozione TreeNode
/// </summary>
public sealed class NodeRemoveCommand : UndoCommand
{
    #region Variables

    private TreeView treeView;
    private TreeNode parentNode;
    private int index;

    #endregion

    #region Constructors

    public NodeRemoveCommand(TreeNode node)
        : base(node)
    {
    }

    #endregion

    #region Methods

    public override void Execute()
    {
        // The node itself is kept, so Undo puts back the same node and a redo removes it again. A
        // root node has no parent, so Undo puts it back into the tree's top level.
        treeView = (Target as TreeNode).TreeView;
        parentNode = (Target as TreeNode).Parent;
        // Read before Remove, while the node still belongs to its parent or tree.
        index = (Target as TreeNode).Index;

        (Target as TreeNode).Remove();
        base.Execute();
    }

    public override void Undo()
    {
        if (!Applied)
        {
            return;
        }

        // Re-adds the node at its original index.
        if (parentNode != null)
        {
            parentNode.Nodes.Insert(index, (TreeNode)Target);
        }
        else
        {
            treeView.Nodes.Insert(index, (TreeNode)Target);
        }
    }

    #endregion
}

#endregion

#region NodeStyleCommand

/// <summary>
/// Comando di modifica attributi TreeNode
/// </summary>
public sealed class NodeStyleCommand : UndoCommand
{
    #region Variables

    private Color newColor;
    private Font newFont;

    private Color oldColor;
    private Font oldFont;

    #endregion

    #region Constructors

    public NodeStyleCommand(
        TreeNode node, Font font, Color color, bool bold, bool italic, bool underline, bool strikeout)
        : base(node)
    {
        // Old values are taken at construction, so Undo restores the node as it was when the
        // command was built.
        this.oldColor = node.ForeColor;

        // A null NodeFont means the node uses the tree's font; oldFont stays null and Undo gives
        // the node back no font of its own.
        if (node.NodeFont != null)
        {
            // Cloned so the saved font is a separate object from the one the node holds.
            this.oldFont = (Font)node.NodeFont.Clone();
        }

        this.newColor = color;
        FontStyle style = FontStyle.Regular;

        if (bold)
        {
            style = style | FontStyle.Bold;
        }

        if (italic)
        {
            style = style | FontStyle.Italic;
        }

        if (underline)
        {
            style = style | FontStyle.Underline;
        }

        if (strikeout)
        {
            style = style | FontStyle.Strikeout;
        }

        // Keeps the family and size of the font argument and applies exactly the style built
        // above; for example, bold and strikeout give Bold | Strikeout even if the font was
        // italic.
        this.newFont = new Font(font, style);
    }

    #endregion

    #region Methods

    public override void Execute()
    {
        if (Target is TreeNode)
        {
            (Target as TreeNode).ForeColor = this.newColor;
            (Target as TreeNode).NodeFont = this.newFont;
            MarkModified((TreeNode)this.Target);
        }
        base.Execute();
    }

    public override void Undo()
    {
        if (!this.Applied)
        {
            return;
        }

        if (Target is TreeNode)
        {
            (Target as TreeNode).ForeColor = this.oldColor;
            (Target as TreeNode).NodeFont = this.oldFont;
        }
    }

    #endregion
}

#endregion
