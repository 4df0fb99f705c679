/*
 * Shows a node's name, target, creation and modification times in four disabled text boxes filled
 * by SetDetails. Each time is written as its short date, a separator string and its short time.
 * The close button is both AcceptButton and CancelButton with DialogResult.OK, so Enter, Escape or
 * a click all close the dialog with an OK result.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

public sealed class NodeDetailsDialog : Form
{
	private IContainer components;
	private Label nameLabel;
	private Label targetLabel;
	private Label createdLabel;
	private Label modifiedLabel;
	private TextBox nameTextBox;
	private TextBox targetTextBox;
	private TextBox createdTextBox;
	private TextBox modifiedTextBox;
	private Button closeButton;
	public NodeDetailsDialog()
	{
		InitializeComponent();
	}
	//Called externally to set it
	public void SetDetails(string name, string target, DateTime created, DateTime modified)
	{
		this.nameTextBox.Text = name;
		this.targetTextBox.Text = target;
		this.createdTextBox.Text = created.ToShortDateString() + StringResources.DecodeString(-557463035) + created.ToShortTimeString();
		this.modifiedTextBox.Text = modified.ToShortDateString() + StringResources.DecodeString(-557463035) + modified.ToShortTimeString();
	}
	//Called when the close button is pressed
	private void closeButton_Click(object sender, EventArgs e)
	{
		Close();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	private void InitializeComponent()
	{
		nameLabel = new Label();
		targetLabel = new Label();
		createdLabel = new Label();
		modifiedLabel = new Label();
		nameTextBox = new TextBox();
		targetTextBox = new TextBox();
		createdTextBox = new TextBox();
		modifiedTextBox = new TextBox();
		closeButton = new Button();
		SuspendLayout();
		nameLabel.AutoSize = true;
		nameLabel.Location = new Point(12, 9);
		nameLabel.Name = StringResources.DecodeString(-557459549);
		nameLabel.Size = new Size(27, 13);
		nameLabel.TabIndex = 0;
		nameLabel.Text = StringResources.DecodeString(-557459821);
		targetLabel.AutoSize = true;
		targetLabel.Location = new Point(12, 35);
		targetLabel.Name = StringResources.DecodeString(-557459927);
		targetLabel.Size = new Size(48, 13);
		targetLabel.TabIndex = 1;
		targetLabel.Text = StringResources.DecodeString(-557459784);
		createdLabel.AutoSize = true;
		createdLabel.Location = new Point(12, 61);
		createdLabel.Name = StringResources.DecodeString(-557459919);
		createdLabel.Size = new Size(44, 13);
		createdLabel.TabIndex = 2;
		createdLabel.Text = StringResources.DecodeString(-557463176);
		modifiedLabel.AutoSize = true;
		modifiedLabel.Location = new Point(12, 87);
		modifiedLabel.Name = StringResources.DecodeString(-557459850);
		modifiedLabel.Size = new Size(70, 13);
		modifiedLabel.TabIndex = 3;
		modifiedLabel.Text = StringResources.DecodeString(-557463178);
		nameTextBox.Enabled = false;
		nameTextBox.Location = new Point(89, 6);
		nameTextBox.Name = StringResources.DecodeString(-557460034);
		nameTextBox.Size = new Size(278, 20);
		nameTextBox.TabIndex = 4;
		targetTextBox.Enabled = false;
		targetTextBox.Location = new Point(89, 32);
		targetTextBox.Name = StringResources.DecodeString(-557463142);
		targetTextBox.Size = new Size(278, 20);
		targetTextBox.TabIndex = 5;
		createdTextBox.Enabled = false;
		createdTextBox.Location = new Point(89, 58);
		createdTextBox.Name = StringResources.DecodeString(-557463127);
		createdTextBox.Size = new Size(278, 20);
		createdTextBox.TabIndex = 6;
		modifiedTextBox.Enabled = false;
		modifiedTextBox.Location = new Point(89, 84);
		modifiedTextBox.Name = StringResources.DecodeString(-557463111);
		modifiedTextBox.Size = new Size(278, 20);
		modifiedTextBox.TabIndex = 7;
		closeButton.DialogResult = DialogResult.OK;
		closeButton.Location = new Point(292, 127);
		closeButton.Name = StringResources.DecodeString(-557463096);
		closeButton.Size = new Size(75, 23);
		closeButton.TabIndex = 8;
		closeButton.Text = StringResources.DecodeString(-557463079);
		closeButton.UseVisualStyleBackColor = true;
		closeButton.Click += new EventHandler(closeButton_Click);
		AcceptButton = closeButton;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = closeButton;
		ClientSize = new Size(379, 162);
		Controls.Add(closeButton);
		Controls.Add(modifiedTextBox);
		Controls.Add(createdTextBox);
		Controls.Add(targetTextBox);
		Controls.Add(nameTextBox);
		Controls.Add(modifiedLabel);
		Controls.Add(createdLabel);
		Controls.Add(targetLabel);
		Controls.Add(nameLabel);
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		Name = StringResources.DecodeString(-557463083);
		StartPosition = FormStartPosition.CenterParent;
		Text = StringResources.DecodeString(-557463047);
		ResumeLayout(false);
		PerformLayout();
	}
}
