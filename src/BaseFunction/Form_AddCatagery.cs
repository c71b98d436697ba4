/*
 * Saves a TitleBlockCategory through the MLS service, either as a new child of a parent or as a
 * renamed existing category. InitAddUI or InitUpdateUI must be called before showing the form,
 * because they set _isUpdate, which picks the branch in button_OK_Click. On success the form
 * raises OnAdded with the service's stored record or OnUpdated with the sent copy, then sets
 * DialogResult to OK to close. Any failure shows a message and keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using Revit.Archive;
using WCF.CAD.Common;
using WCF.CommonUtils;

namespace BaseFunction
{
    /// <summary>
    /// Adds a title-block category under a parent, or renames one, through the MLS service.
    /// </summary>
    public class Form_AddCatagery : Form
    {
        /// <summary>
        /// 添加成功后触发，sender为保存后的目录
        /// </summary>
        public event EventHandler OnAdded;

        /// <summary>
        /// 修改成功后触发，sender为修改后的目录
        /// </summary>
        public event EventHandler OnUpdated;

        /// <summary>
        /// Parent of a new category; in update mode it is only displayed.
        /// </summary>
        private TitleBlockCategory _parent;
        /// <summary>
        /// The category being renamed; its ID, ParentID and Number are copied into the update.
        /// </summary>
        private TitleBlockCategory _category;
        private bool _isUpdate = false;

        public Form_AddCatagery()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 在parent下添加目录
        /// </summary>
        public void InitAddUI(TitleBlockCategory parent)
        {
            _parent = parent;
            _category = null;
            _isUpdate = false;
            this.Text = "添加目录";
            textBox_Parent.Text = parent == null ? "" : parent.Name;
            textBox_Name.Text = "";
        }

        /// <summary>
        /// 修改parent下的目录category
        /// </summary>
        public void InitUpdateUI(TitleBlockCategory parent, TitleBlockCategory category)
        {
            _parent = parent;
            _category = category;
            _isUpdate = true;
            this.Text = "修改目录";
            textBox_Parent.Text = parent == null ? "" : parent.Name;
            textBox_Name.Text = category == null ? "" : category.Name;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                // Both branches send this trimmed name.
                string name = textBox_Name.Text.Trim();
                if (StringUtil.IsStringNull(name))
                {
                    BaseHelper.ShowWarning("名称不能为空");
                    return;
                }

                if (_isUpdate)
                {
                    // A copy goes to the service, so the tree's object changes only after the
                    // update succeeded (the manager then puts the copy in the node's Tag).
                    TitleBlockCategory category = new TitleBlockCategory
                    {
                        ID = _category.ID,
                        ParentID = _category.ParentID,
                        Name = name,
                        Number = _category.Number
                    };
                    // Only the name changes, because ParentID and Number come from the original,
                    // so a rename never moves or renumbers the category.
                    if (!ServiceHepler_CAD.MLSService.TitleBlockCategory_Update(category))
                    {
                        BaseHelper.ShowError("修改目录失败");
                        return;
                    }
                    if (OnUpdated != null)
                    {
                        // Subscribers get the copy, not _category, which this form never modifies.
                        OnUpdated(category, EventArgs.Empty);
                    }
                }
                else
                {
                    // A null parent gives ParentID 0, the root; every new category starts with
                    // Number "01".
                    TitleBlockCategory category = new TitleBlockCategory
                    {
                        ParentID = _parent == null ? 0 : _parent.ID,
                        Name = name,
                        Number = "01"
                    };
                    // A null result means the insert failed; otherwise the returned record, with
                    // the values the service assigned, goes to OnAdded.
                    TitleBlockCategory saved = ServiceHepler_CAD.MLSService.TitleBlockCategory_Insert(category);
                    if (saved == null)
                    {
                        BaseHelper.ShowError("添加目录失败");
                        return;
                    }
                    if (OnAdded != null)
                    {
                        OnAdded(saved, EventArgs.Empty);
                    }
                }
                // Reached only after a successful save; it closes the modal dialog.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Service exceptions are shown here and the dialog stays open.
                BaseHelper.ShowMessage("保存目录过程中出错", ex);
            }
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #region UI

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label_Parent = new System.Windows.Forms.Label();
            this.textBox_Parent = new System.Windows.Forms.TextBox();
            this.label_Name = new System.Windows.Forms.Label();
            this.textBox_Name = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Parent
            // 
            this.label_Parent.AutoSize = true;
            this.label_Parent.Location = new System.Drawing.Point(15, 18);
            this.label_Parent.Name = "label_Parent";
            this.label_Parent.Size = new System.Drawing.Size(53, 12);
            this.label_Parent.TabIndex = 0;
            this.label_Parent.Text = "上级目录";
            // 
            // textBox_Parent
            // 
            this.textBox_Parent.Location = new System.Drawing.Point(80, 15);
            this.textBox_Parent.Name = "textBox_Parent";
            this.textBox_Parent.ReadOnly = true;
            this.textBox_Parent.Size = new System.Drawing.Size(220, 21);
            this.textBox_Parent.TabIndex = 1;
            this.textBox_Parent.TabStop = false;
            // 
            // label_Name
            // 
            this.label_Name.AutoSize = true;
            this.label_Name.Location = new System.Drawing.Point(15, 51);
            this.label_Name.Name = "label_Name";
            this.label_Name.Size = new System.Drawing.Size(53, 12);
            this.label_Name.TabIndex = 2;
            this.label_Name.Text = "目录名称";
            // 
            // textBox_Name
            // 
            this.textBox_Name.Location = new System.Drawing.Point(80, 48);
            this.textBox_Name.Name = "textBox_Name";
            this.textBox_Name.Size = new System.Drawing.Size(220, 21);
            this.textBox_Name.TabIndex = 3;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(144, 88);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 4;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(225, 88);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // Form_AddCatagery
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(318, 126);
            this.Controls.Add(this.label_Parent);
            this.Controls.Add(this.textBox_Parent);
            this.Controls.Add(this.label_Name);
            this.Controls.Add(this.textBox_Name);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AddCatagery";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加目录";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_Parent;
        private System.Windows.Forms.TextBox textBox_Parent;
        private System.Windows.Forms.Label label_Name;
        private System.Windows.Forms.TextBox textBox_Name;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;

        #endregion
    }
}
