/*
 * Lets the user choose or type a .rfa path, a name and a description, and saves them as a
 * TitleBlockFile through the MLS service. It either adds a new file to a category or changes an
 * existing one. The caller must call InitAddUI or InitUpdateUI before showing the form, because
 * these set _isUpdate, which decides whether OK goes to AddFile or UpdateFile. OK checks the
 * inputs, reads the whole file into memory, and on success raises OnAdded or OnUpdated and sets
 * DialogResult to OK, which closes the modal dialog. Any failure shows a message and leaves the
 * dialog open with its inputs.
 */
using System;
using System.Data.Linq;
using System.IO;
using System.Windows.Forms;
using Revit.Archive;
using WCF.CAD.Common;
using WCF.CommonUtils;

namespace BaseFunction
{
    /// <summary>
    /// Adds a title-block family file (.rfa) to a category, or changes one, through the MLS
    /// service. The file box is editable: OK reads the file at the path it holds.
    /// </summary>
    public class Form_AddBlockFile : Form
    {
        /// <summary>
        /// 添加成功后触发，sender为保存后的图签文件
        /// </summary>
        public event EventHandler OnAdded;

        /// <summary>
        /// 修改成功后触发，sender为列表中已更新的图签文件
        /// </summary>
        public event EventHandler OnUpdated;

        /// <summary>
        /// Target category in add mode, whose ID and Name AddFile copies into the new file; it is
        /// null in update mode.
        /// </summary>
        private TitleBlockCategory _category;
        /// <summary>
        /// Grid row being changed in update mode; UpdateFile reads its ID and writes the saved
        /// values back into it.
        /// </summary>
        private TitleBlockFile_UserView _view;
        /// <summary>
        /// Picks the branch in button_OK_Click and decides whether an empty file path is allowed.
        /// </summary>
        private bool _isUpdate = false;

        /// <summary>
        /// 上次由文件名带出的名称，用户未改动时随文件变化
        /// </summary>
        private string _defaultName = "";

        public Form_AddBlockFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 向目录category添加图签文件
        /// </summary>
        public void InitAddUI(TitleBlockCategory category)
        {
            _category = category;
            _view = null;
            _isUpdate = false;
            this.Text = "添加图签文件";
            textBox_Category.Text = category == null ? "" : category.Name;
            // Setting the file box raises textBox_File_TextChanged, which returns at once for an
            // empty path, so the name box is not touched by this line.
            textBox_File.Text = "";
            textBox_Name.Text = "";
            textBox_Desc.Text = "";
        }

        /// <summary>
        /// 修改图签文件，不选文件时保留原文件内容
        /// </summary>
        public void InitUpdateUI(TitleBlockFile_UserView view)
        {
            _category = null;
            _view = view;
            _isUpdate = true;
            this.Text = "修改图签文件";
            textBox_Category.Text = view == null ? "" : view.ParentName;
            // An empty file box here means OK keeps the stored contents; the user picks a file
            // only to replace them.
            textBox_File.Text = "";
            textBox_Name.Text = view == null ? "" : view.Name;
            textBox_Desc.Text = view == null ? "" : view.Desc;
            // The stored name stays when another file is chosen.
            _defaultName = "";
        }

        private void button_Browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // The filter applies only to this dialog; the file box itself accepts any typed
                // path.
                dlg.Filter = "族文件(*.rfa)|*.rfa";
                dlg.Title = "选择图签文件";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Setting the box raises textBox_File_TextChanged, which may fill the name
                    // from the file name.
                    textBox_File.Text = dlg.FileName;
                }
            }
        }

        /// <summary>
        /// The name follows the chosen file (its name without extension) while it is empty or
        /// still the name the last file gave.
        /// </summary>
        private void textBox_File_TextChanged(object sender, EventArgs e)
        {
            string path = textBox_File.Text.Trim();
            if (path == "")
            {
                return;
            }
            // Example: C:\Blocks\A3-Frame.rfa gives A3-Frame.
            string name = Path.GetFileNameWithoutExtension(path.Replace('\\', '/'));
            // A name the user typed survives because only a blank name or one equal to
            // _defaultName is replaced. Example: picking A3.rfa with an empty name sets A3;
            // picking A2.rfa next replaces A3 with A2; once the user types Custom, later picks
            // leave it alone.
            if (textBox_Name.Text.Trim() == "" || textBox_Name.Text == _defaultName)
            {
                textBox_Name.Text = name;
                _defaultName = name;
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                // Both inputs are trimmed, so surrounding spaces never reach the service or
                // File.Exists.
                string path = textBox_File.Text.Trim();
                string name = textBox_Name.Text.Trim();
                // An empty path is an error only when adding; when updating it means the stored
                // contents are kept.
                if (!_isUpdate && StringUtil.IsStringNull(path))
                {
                    BaseHelper.ShowWarning("请选择图签文件");
                    return;
                }
                // In both modes a non-empty path must name an existing file.
                if (path != "" && !File.Exists(path))
                {
                    BaseHelper.ShowWarning("图签文件不存在：" + path);
                    return;
                }
                if (StringUtil.IsStringNull(name))
                {
                    BaseHelper.ShowWarning("名称不能为空");
                    return;
                }

                // bytes is null only for an empty path, which passes the checks above only in
                // update mode, so AddFile always receives data.
                byte[] bytes = path == "" ? null : File.ReadAllBytes(path);
                if (_isUpdate)
                {
                    if (!UpdateFile(name, bytes))
                    {
                        return;
                    }
                }
                else
                {
                    if (!AddFile(name, bytes))
                    {
                        return;
                    }
                }
                // This is set only after the save succeeded, and assigning DialogResult closes the
                // modal form; the early returns above keep it open for correction.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Read errors and service exceptions end up here, and the dialog stays open.
                BaseHelper.ShowMessage("保存图签文件过程中出错", ex);
            }
        }

        private bool AddFile(string name, byte[] bytes)
        {
            // One timestamp serves both dates, so a new file starts with equal creation and
            // modification times.
            DateTime now = DateTime.Now;
            TitleBlockFile file = new TitleBlockFile
            {
                ParentID = _category.ID,
                ParentName = _category.Name,
                Name = name,
                Desc = textBox_Desc.Text.Trim(),
                DBFile = new Binary(bytes),
                Size = bytes.Length,
                CreationDate = now,
                LastModificationDate = now
            };
            // The creator fields are filled only when someone is logged in; otherwise they keep
            // their defaults, 0 and null.
            if (BaseHelper.CurrentUser != null)
            {
                file.CreateUserID = BaseHelper.CurrentUser.ID;
                file.CreateUserName = BaseHelper.CurrentUser.Name;
            }

            // The service returns the stored record, or null on failure; OnAdded receives the
            // returned object, not the local one.
            TitleBlockFile saved = ServiceHepler_CAD.MLSService.TitleBlockFile_Insert(file);
            if (saved == null)
            {
                BaseHelper.ShowError("添加图签文件失败");
                return false;
            }
            if (OnAdded != null)
            {
                OnAdded(saved, EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// The service gets a plain TitleBlockFile (WCF cannot send the view subclass); the grid's
        /// view object then takes the new values.
        /// </summary>
        private bool UpdateFile(string name, byte[] bytes)
        {
            // The record is fetched again by ID, so fields this form does not edit keep their
            // stored values rather than the grid's.
            TitleBlockFile file = ServiceHepler_CAD.MLSService.TitleBlockFile_GetByID(_view.ID);
            if (file == null)
            {
                BaseHelper.ShowWarning("图签文件已不存在");
                return false;
            }
            file.Name = name;
            file.Desc = textBox_Desc.Text.Trim();
            file.LastModificationDate = DateTime.Now;
            // Size changes only with new contents; otherwise it keeps the fetched value.
            if (bytes != null)
            {
                file.DBFile = new Binary(bytes);
                file.Size = bytes.Length;
            }
            else
            {
                // A null DBFile keeps the stored contents, so they are not sent back.
                file.DBFile = null;
            }

            if (!ServiceHepler_CAD.MLSService.TitleBlockFile_Update(file))
            {
                BaseHelper.ShowError("修改图签文件失败");
                return false;
            }

            // The view is changed only after the service accepted the update, so a failure leaves
            // the grid row as it was.
            _view.Name = file.Name;
            _view.Desc = file.Desc;
            _view.Size = file.Size;
            _view.LastModificationDate = file.LastModificationDate;
            // Without a new file the view keeps its own DBFile, because file.DBFile was set to
            // null for sending.
            if (bytes != null)
            {
                _view.DBFile = file.DBFile;
            }
            if (OnUpdated != null)
            {
                // Subscribers receive the same view object the grid holds, already updated.
                OnUpdated(_view, EventArgs.Empty);
            }
            return true;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // This closes the dialog without saving; Escape does the same because this button is
            // the form's CancelButton.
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

        /// <summary>
        /// OK is the AcceptButton, so Enter in a single-line box triggers the save; the description
        /// box is multiline.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Category = new System.Windows.Forms.Label();
            this.textBox_Category = new System.Windows.Forms.TextBox();
            this.label_File = new System.Windows.Forms.Label();
            this.textBox_File = new System.Windows.Forms.TextBox();
            this.button_Browse = new System.Windows.Forms.Button();
            this.label_Name = new System.Windows.Forms.Label();
            this.textBox_Name = new System.Windows.Forms.TextBox();
            this.label_Desc = new System.Windows.Forms.Label();
            this.textBox_Desc = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Category
            // 
            this.label_Category.AutoSize = true;
            this.label_Category.Location = new System.Drawing.Point(15, 18);
            this.label_Category.Name = "label_Category";
            this.label_Category.Size = new System.Drawing.Size(53, 12);
            this.label_Category.TabIndex = 0;
            this.label_Category.Text = "所属目录";
            // 
            // textBox_Category
            // 
            this.textBox_Category.Location = new System.Drawing.Point(80, 15);
            this.textBox_Category.Name = "textBox_Category";
            this.textBox_Category.ReadOnly = true;
            this.textBox_Category.Size = new System.Drawing.Size(300, 21);
            this.textBox_Category.TabIndex = 1;
            this.textBox_Category.TabStop = false;
            // 
            // label_File
            // 
            this.label_File.AutoSize = true;
            this.label_File.Location = new System.Drawing.Point(15, 51);
            this.label_File.Name = "label_File";
            this.label_File.Size = new System.Drawing.Size(53, 12);
            this.label_File.TabIndex = 2;
            this.label_File.Text = "图签文件";
            // 
            // textBox_File
            // 
            this.textBox_File.Location = new System.Drawing.Point(80, 48);
            this.textBox_File.Name = "textBox_File";
            this.textBox_File.Size = new System.Drawing.Size(219, 21);
            this.textBox_File.TabIndex = 3;
            this.textBox_File.TextChanged += new System.EventHandler(this.textBox_File_TextChanged);
            // 
            // button_Browse
            // 
            this.button_Browse.Location = new System.Drawing.Point(305, 47);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new System.Drawing.Size(75, 23);
            this.button_Browse.TabIndex = 4;
            this.button_Browse.Text = "浏览...";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // label_Name
            // 
            this.label_Name.AutoSize = true;
            this.label_Name.Location = new System.Drawing.Point(15, 84);
            this.label_Name.Name = "label_Name";
            this.label_Name.Size = new System.Drawing.Size(53, 12);
            this.label_Name.TabIndex = 5;
            this.label_Name.Text = "图签名称";
            // 
            // textBox_Name
            // 
            this.textBox_Name.Location = new System.Drawing.Point(80, 81);
            this.textBox_Name.Name = "textBox_Name";
            this.textBox_Name.Size = new System.Drawing.Size(300, 21);
            this.textBox_Name.TabIndex = 6;
            // 
            // label_Desc
            // 
            this.label_Desc.AutoSize = true;
            this.label_Desc.Location = new System.Drawing.Point(15, 117);
            this.label_Desc.Name = "label_Desc";
            this.label_Desc.Size = new System.Drawing.Size(29, 12);
            this.label_Desc.TabIndex = 7;
            this.label_Desc.Text = "描述";
            // 
            // textBox_Desc
            // 
            this.textBox_Desc.Location = new System.Drawing.Point(80, 114);
            this.textBox_Desc.Multiline = true;
            this.textBox_Desc.Name = "textBox_Desc";
            this.textBox_Desc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_Desc.Size = new System.Drawing.Size(300, 60);
            this.textBox_Desc.TabIndex = 8;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(224, 188);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 9;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(305, 188);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 10;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // Form_AddBlockFile
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(398, 226);
            this.Controls.Add(this.label_Category);
            this.Controls.Add(this.textBox_Category);
            this.Controls.Add(this.label_File);
            this.Controls.Add(this.textBox_File);
            this.Controls.Add(this.button_Browse);
            this.Controls.Add(this.label_Name);
            this.Controls.Add(this.textBox_Name);
            this.Controls.Add(this.label_Desc);
            this.Controls.Add(this.textBox_Desc);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AddBlockFile";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加图签文件";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_Category;
        private System.Windows.Forms.TextBox textBox_Category;
        private System.Windows.Forms.Label label_File;
        private System.Windows.Forms.TextBox textBox_File;
        private System.Windows.Forms.Button button_Browse;
        private System.Windows.Forms.Label label_Name;
        private System.Windows.Forms.TextBox textBox_Name;
        private System.Windows.Forms.Label label_Desc;
        private System.Windows.Forms.TextBox textBox_Desc;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;

        #endregion
    }
}
