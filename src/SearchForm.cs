/*
 * Dialog that gathers a search query (text, one of four modes and three check boxes) and passes it
 * to the attached NoteChangeHandler delegates when OK or Enter is pressed. The public results list
 * must then be filled and PopulateResults called, which shows one line per node in the list box.
 * Choosing a line raises NodeSelectedHandler with the node at the same index. Handlers are
 * attached and detached through the Add and Remove methods. Reset empties the list and results,
 * and can also restore the inputs to their defaults.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public sealed class SearchForm : Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox tbx_name;
    private System.Windows.Forms.Button bt_ok;
    private System.Windows.Forms.Button bt_cancel;
    private System.Windows.Forms.CheckBox cb_matchCase;
    private System.Windows.Forms.ComboBox cbo_mode;
    private System.Windows.Forms.CheckBox cb_inTitles;
    private System.Windows.Forms.CheckBox cb_inNotes;
    private System.Windows.Forms.ListBox lbx_route;
    private System.Windows.Forms.Label label1;
    private NoteChangeHandler noteChanged;
    private NodeSelectedHandler nodeSelected;
    /// <summary>
    /// Filled from outside the form; list box line i stands for results[i], so the two must be
    /// cleared and filled together, as Reset and PopulateResults do.
    /// </summary>
    public List<TreeNode> results = new List<TreeNode>();

    #region 생성자
    /// <summary>
    /// 생성자
    /// </summary>
    public SearchForm()
    {
        InitializeComponent();

        /* 일반 실행으로 설정 */
        this.cbo_mode.SelectedIndex = 0;
    }
    #endregion

    /// <summary>
    /// 이 폼을 닫을 때 정리 코드를 수행하지 마십시오. 대신 Dispose 메서드를 재정의하십시오.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// 프로그램 구조 초기화
    /// </summary>
    private void InitializeComponent()
    {
        this.tbx_name = new System.Windows.Forms.TextBox();
        this.bt_ok = new System.Windows.Forms.Button();
        this.bt_cancel = new System.Windows.Forms.Button();
        this.cb_matchCase = new System.Windows.Forms.CheckBox();
        this.cbo_mode = new System.Windows.Forms.ComboBox();
        this.cb_inTitles = new System.Windows.Forms.CheckBox();
        this.cb_inNotes = new System.Windows.Forms.CheckBox();
        this.lbx_route = new System.Windows.Forms.ListBox();
        this.label1 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // tbx_name
        // 
        this.tbx_name.Location = new System.Drawing.Point(162, 14);
        this.tbx_name.Name = "tbx_name";
        this.tbx_name.Size = new System.Drawing.Size(184, 20);
        this.tbx_name.TabIndex = 1;
        // 
        // bt_ok
        // 
        this.bt_ok.Location = new System.Drawing.Point(352, 12);
        this.bt_ok.Name = "bt_ok";
        this.bt_ok.Size = new System.Drawing.Size(75, 23);
        this.bt_ok.TabIndex = 2;
        this.bt_ok.Text = "추가";
        this.bt_ok.UseVisualStyleBackColor = true;
        this.bt_ok.Click += new System.EventHandler(this.OnClick_ok);
        // 
        // bt_cancel
        // 
        this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.bt_cancel.Location = new System.Drawing.Point(352, 41);
        this.bt_cancel.Name = "bt_cancel";
        this.bt_cancel.Size = new System.Drawing.Size(75, 23);
        this.bt_cancel.TabIndex = 3;
        this.bt_cancel.Text = "닫기(&X)";
        this.bt_cancel.UseVisualStyleBackColor = true;
        this.bt_cancel.Click += new System.EventHandler(this.OnClick_cancel);
        // 
        // cb_matchCase
        // 
        this.cb_matchCase.AutoSize = true;
        this.cb_matchCase.Location = new System.Drawing.Point(113, 47);
        this.cb_matchCase.Name = "cb_matchCase";
        this.cb_matchCase.Size = new System.Drawing.Size(96, 17);
        this.cb_matchCase.TabIndex = 4;
        this.cb_matchCase.Text = "폴더 변경하기";
        this.cb_matchCase.UseVisualStyleBackColor = true;
        // 
        // cbo_mode
        // 
        this.cbo_mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbo_mode.FormattingEnabled = true;
        this.cbo_mode.Items.AddRange(new object[] {
            "일반 실행",
            "파일",
            "폴더",
            "사이트"});
        this.cbo_mode.Location = new System.Drawing.Point(12, 14);
        this.cbo_mode.Name = "cbo_mode";
        this.cbo_mode.Size = new System.Drawing.Size(144, 21);
        this.cbo_mode.TabIndex = 0;
        // 
        // cb_inTitles
        // 
        this.cb_inTitles.AutoSize = true;
        this.cb_inTitles.Checked = true;
        this.cb_inTitles.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cb_inTitles.Location = new System.Drawing.Point(113, 70);
        this.cb_inTitles.Name = "cb_inTitles";
        this.cb_inTitles.Size = new System.Drawing.Size(88, 17);
        this.cb_inTitles.TabIndex = 5;
        this.cb_inTitles.Text = "바로열기";
        this.cb_inTitles.UseVisualStyleBackColor = true;
        // 
        // cb_inNotes
        // 
        this.cb_inNotes.AutoSize = true;
        this.cb_inNotes.Checked = true;
        this.cb_inNotes.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cb_inNotes.Location = new System.Drawing.Point(207, 70);
        this.cb_inNotes.Name = "cb_inNotes";
        this.cb_inNotes.Size = new System.Drawing.Size(84, 17);
        this.cb_inNotes.TabIndex = 6;
        this.cb_inNotes.Text = "높이 맞춤";
        this.cb_inNotes.UseVisualStyleBackColor = true;
        // 
        // lbx_route
        // 
        this.lbx_route.FormattingEnabled = true;
        this.lbx_route.Location = new System.Drawing.Point(12, 106);
        this.lbx_route.Name = "lbx_route";
        this.lbx_route.Size = new System.Drawing.Size(415, 160);
        this.lbx_route.TabIndex = 8;
        this.lbx_route.SelectedIndexChanged += new System.EventHandler(this.lbx_route_SelectedIndexChanged);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(12, 90);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(45, 13);
        this.label1.TabIndex = 7;
        this.label1.Text = "경로 리스트";
        // 
        // SearchForm
        // 
        this.AcceptButton = this.bt_ok;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.bt_cancel;
        this.ClientSize = new System.Drawing.Size(439, 278);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.lbx_route);
        this.Controls.Add(this.cb_inNotes);
        this.Controls.Add(this.cb_inTitles);
        this.Controls.Add(this.cbo_mode);
        this.Controls.Add(this.cb_matchCase);
        this.Controls.Add(this.bt_cancel);
        this.Controls.Add(this.bt_ok);
        this.Controls.Add(this.tbx_name);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.Name = "WInput";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "추가";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #region 델리게이트: 추가하기
    /// <summary>
    /// 추가하기
    /// </summary>
    public void AddSearchHandler(NoteChangeHandler value)
    {
        // Lock-free subscribe: take a snapshot of the field, build the combined delegate, and
        // store it only if the field still equals the snapshot; if another thread changed it in
        // between, CompareExchange returns the newer value and the loop retries with it.
        NoteChangeHandler current = this.noteChanged;
        NoteChangeHandler target;
        do {
            target = current;
            current = System.Threading.Interlocked.CompareExchange(ref this.noteChanged, (NoteChangeHandler)System.Delegate.Combine(target, value), target);
        } while (current != target);
    }

    /// <summary>
    /// 추가하기
    /// </summary>
    public void RemoveSearchHandler(NoteChangeHandler value)
    {
        // Same retry loop as AddSearchHandler but with Delegate.Remove; removing a handler that
        // isn't attached leaves the field unchanged.
        NoteChangeHandler current = this.noteChanged;
        NoteChangeHandler target;
        do {
            target = current;
            current = System.Threading.Interlocked.CompareExchange(ref this.noteChanged, (NoteChangeHandler)System.Delegate.Remove(target, value), target);
        } while (current != target);
    }
    #endregion

    #region 델리게이트: 선택을 변경
    /// <summary>
    /// 선택을 변경
    /// </summary>
    public void AddSelectionHandler(NodeSelectedHandler value)
    {
        // Same compare-and-swap loop, for the selection delegate.
        NodeSelectedHandler current = this.nodeSelected;
        NodeSelectedHandler target;
        do {
            target = current;
            current = System.Threading.Interlocked.CompareExchange(ref this.nodeSelected, (NodeSelectedHandler)System.Delegate.Combine(target, value), target);
        } while (current != target);
    }

    /// <summary>
    /// 선택을 변경
    /// </summary>
    public void RemoveSelectionHandler(NodeSelectedHandler value)
    {
        NodeSelectedHandler current = this.nodeSelected;
        NodeSelectedHandler target;
        do {
            target = current;
            current = System.Threading.Interlocked.CompareExchange(ref this.nodeSelected, (NodeSelectedHandler)System.Delegate.Remove(target, value), target);
        } while (current != target);
    }
    #endregion

    #region 이벤트 발생: '확인' 버튼을 누르거나 엔터 키를 눌렀을 경우 발생
    /// <summary>
    /// 이벤트 발생: '확인' 버튼을 누르거나 엔터 키를 눌렀을 경우 발생
    /// </summary>
    private void OnClick_ok(object sender, EventArgs e)
    {
        // With no handler attached the click does nothing; the form does no matching itself.
        if (noteChanged != null) {
            // Contains is the default and covers the first item; the strings compared below must
            // match the item texts added in InitializeComponent, or that item falls back to
            // Contains.
            var mode = MatchMode.Contains;

            if ((string)this.cbo_mode.SelectedItem == "파일") {
                mode = MatchMode.Exact;
            }
            else if ((string)this.cbo_mode.SelectedItem == "폴더") {
                mode = MatchMode.AndTokens;
            }
            else if ((string)this.cbo_mode.SelectedItem == "사이트") {
                mode = MatchMode.OrTokens;
            }

            // Arguments go out in this order: text, mode, then the states of cb_matchCase,
            // cb_inTitles and cb_inNotes.
            noteChanged(this.tbx_name.Text, mode, this.cb_matchCase.Checked, this.cb_inTitles.Checked, this.cb_inNotes.Checked);
        }
    }
    #endregion

    #region 이벤트 발생: '닫기' 버튼을 누르거나 ESC 키를 눌렀을 경우 발생
    /// <summary>
    /// 이벤트 발생: '닫기' 버튼을 누르거나 ESC 키를 눌렀을 경우 발생
    /// </summary>
    private void OnClick_cancel(object sender, EventArgs e)
    {
        this.Close();
    }
    #endregion

    #region 이벤트 발생: 리스트 박스에서 선택할 경우 발생
    /// <summary>
    /// 이벤트 발생: 리스트 박스에서 선택할 경우 발생
    /// </summary>
    private void lbx_route_SelectedIndexChanged(object sender, EventArgs e)
    {
        // With no selection, SelectedItem is null and the index is -1, so it returns; the upper
        // bound skips list lines that have no node in results.
        if ((string)this.lbx_route.SelectedItem == string.Empty || this.lbx_route.SelectedIndex < 0 || this.lbx_route.SelectedIndex >= this.results.Count) {
            return;
        }

        if (this.nodeSelected != null) {
            nodeSelected(this.results[this.lbx_route.SelectedIndex]);
        }
    }
    #endregion

    /// <summary>
    /// 초기화 시키기
    /// </summary>
    /// <param name="clear"></param>
    public void Reset(bool clear)
    {
        // When clear is true, only the list and results are emptied; when it is false, the mode,
        // text and check boxes also go back to their initial states.
        if (!clear) {
            this.cbo_mode.SelectedIndex = 0;
            this.tbx_name.Text = string.Empty;
            this.cb_matchCase.Checked = false;
            this.cb_inTitles.Checked = true;
            this.cb_inNotes.Checked = true;
        }

        this.lbx_route.Items.Clear();
        this.results.Clear();
    }

    /// <summary>
    /// 레스트 박스에 경로 추가하기
    /// </summary>
    public void PopulateResults()
    {
        // Appends without clearing, so calling it twice without Reset shows each node twice, and
        // lines past results.Count select nothing. A node Notes under Root shows as "Notes →-
        // (Root\Notes)" with the default path separator.
        foreach (TreeNode item in this.results) {
            this.lbx_route.Items.Add(item.Text + " →- (" + item.FullPath + ")");
        }
    }
}
