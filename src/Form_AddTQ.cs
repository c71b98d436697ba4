/*
 * Lets the user pick a title-block file from a server catalog, choose paper size, orientation and
 * extension, and saves the chosen file locally as an .rfa file. On Load the category tree is built
 * from the service; clicking a category fetches its files, wraps them in view objects and binds
 * them to the grid, and each grid selection change re-enables the paper-size radio buttons by
 * name. On Insert, GetFileName writes the file bytes into a folder beside the assembly and sets
 * FullFileName, Validate checks the lengthened frame through GetParameters, and only then is
 * DialogResult set to OK. initView must run before Insert is used, because it gives both extension
 * combo boxes a selection that GetParameters depends on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Revit.Archive.Properties;
using WCF.CAD.Common;
using System.IO;

namespace Revit.Archive
{
    public partial class Form_AddTQ : Form
    {
        /// <summary>
        /// Owns imageList_Block, which the designer part creates with this container; Dispose
        /// releases it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Set only by initView; in this form its only visible effect is relabelling the Insert
        /// button.
        /// </summary>
        public bool updateFlag = false;

        /// <summary>
        /// Local path of the saved .rfa file, filled by button_Insert_Click; it is still empty if
        /// no file has been saved.
        /// </summary>
        public string FullFileName = "";

        //图签原始数据列表
        private List<TitleBlockFile_UserView> m_dbfViewList = null;

        /// <summary>
        /// 创建图签的窗体
        /// </summary>
        public Form_AddTQ()
        {
            InitializeComponent();
        }

        private void Form_AddTQ_Load(object sender, EventArgs e)
        {
            // Both steps share one try, so if InitImageList throws, the tree is never built.
            try
            {
                //初始化图片列表
                InitImageList();

                //初始化图签目录树
                InitBlockTreeList();
            }
            catch (Exception exc)
            {
                BaseHelper.ShowMessage("界面初始化过程中出错", exc);
            }
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Three gates run in order: a row must be selected, the file must be saved locally, and
        /// the frame must pass Validate; failing any one leaves the dialog open.
        /// </summary>
        private void button_Insert_Click(object sender, EventArgs e)
        {
            if (this.dataGridView_Block.SelectedRows.Count <= 0)
                return;

            //获取用户选取的图签文件名
            this.FullFileName = GetFileName(this.dataGridView_Block.SelectedRows[0].DataBoundItem as TitleBlockFile);
            // Any message has already been shown inside GetFileName, so this returns silently.
            if (this.FullFileName == "")
                return;

            //验证图签的长度不大于图纸长度
            if (!Validate())
            {
                // Validate also returns false when GetParameters returns null, so this text can
                // follow GetParameters' own warning about a negative multiple.
                BaseHelper.ShowInformation("图框长度大于2230");
                return;
            }

            //关闭窗体
            DialogResult = DialogResult.OK;
        }

        #region 树视图相关控件操作

        /// <summary>
        /// 节点右击后,立即执行选中
        /// </summary>
        private void treeView_Block_MouseDown(object sender, MouseEventArgs e)
        {
            // Coordinates come from the mouse event in tree client space. Selecting here makes a
            // right-click select the node, and means SelectedNode already points at the clicked
            // node when NodeMouseClick reads it.
            TreeNode selectTreeNode = this.treeView_Block.GetNodeAt(e.X, e.Y);
            if (selectTreeNode != null)
            {
                this.treeView_Block.SelectedNode = selectTreeNode;
            }
        }

        /// <summary>
        /// Each click, even on the node that is already selected, makes a fresh service call and
        /// replaces the whole file list.
        /// </summary>
        private void treeView_Block_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //获取目录下的子项集合
            List<WCF.CAD.Common.TitleBlockFile> dbfList = WCF.CAD.Common.ServiceHepler_CAD.MLSService.TitleBlockFile_GetLessListByParentID((this.treeView_Block.SelectedNode.Tag as WCF.CAD.Common.TitleBlockCategory).ID);
            this.m_dbfViewList = TransferFileToView(dbfList);

            //图签文件展示区域重新绑定数据
            BindDataGridData();
        }


        #endregion

        /// <summary>
        /// 选择的图签发生改变后
        /// 根据横向图签或竖向图签设置可用的图幅类型
        /// </summary>
        private void dataGridView_Block_SelectionChanged(object sender, EventArgs e)
        {
            // Which paper sizes are enabled depends only on substrings of the file name. A name
            // with neither substring leaves the buttons as they were, and a name with both ends in
            // the vertical state. GetParameters reads Checked without looking at Enabled, so a
            // size that was checked before being disabled is still the one returned.
            try
            {
                if (this.dataGridView_Block.SelectedRows == null || this.dataGridView_Block.SelectedRows.Count <= 0)
                    return;

                // Rows whose bound item does not cast to TitleBlockFile change nothing.
                WCF.CAD.Common.TitleBlockFile dbf = this.dataGridView_Block.SelectedRows[0].DataBoundItem as WCF.CAD.Common.TitleBlockFile;
                if (dbf != null)
                {
                    if (dbf.Name.Contains("横向图签"))
                    {
                        //恢复原状
                        this.rbA0.Enabled = false;
                        this.rbA1.Enabled = false;
                        this.rbA2.Enabled = false;
                        this.rbA3.Enabled = false;
                        this.rbA4.Enabled = false;

                        //启用可用的图幅
                        this.rbA0.Enabled = true;
                        this.rbA1.Enabled = true;
                        this.rbA2.Enabled = true;
                        // Horizontal: A0 to A3 enabled, A4 left disabled.
                        this.rbA3.Enabled = true;
                    }

                    if (dbf.Name.Contains("竖向图签"))
                    {
                        //恢复原状
                        this.rbA0.Enabled = false;
                        this.rbA1.Enabled = false;
                        this.rbA2.Enabled = false;
                        this.rbA3.Enabled = false;
                        this.rbA4.Enabled = false;

                        //启用可用的图幅
                        this.rbA0.Enabled = true;
                        this.rbA1.Enabled = true;
                        this.rbA2.Enabled = true;
                        // Vertical: only A0 to A2 end up enabled.
                        this.rbA3.Enabled = false;
                    }
                }
            }
            catch (Exception exc)
            {
                BaseHelper.ShowMessage("选择要添加到图纸中的图签过程中出错",exc);
            }
        }
        /// <summary>
        /// Selects the first item of each combo box, so the extension starts at 0. Without this
        /// call both indexes stay at -1, and GetParameters computes -1 + (-1 × 0.125) = -1.125 and
        /// returns null.
        /// </summary>
        public void initView(Boolean flag)
        {
            updateFlag = flag;
            this.comboMultiple1.SelectedIndex = 0;
            this.comboMultiple2.SelectedIndex = 0;
            if (flag)
            {
                this.button_Insert.Text = "确定";
            }

        }
        public Object[] GetParameters()
        {
            // Orientation comes from rbH alone; the paper size falls back to A0 when none of A1 to
            // A4 is checked.
            Boolean isH = this.rbH.Checked;
            String paper = "A0";
            if (this.rbA1.Checked)
            {
                paper  = "A1";
            }
            else if (this.rbA2.Checked)
            {
                paper = "A2";
            }
            else if (this.rbA3.Checked)
            {
                paper = "A3";
            }
            else if (this.rbA4.Checked)
            {
                paper = "A4";
            }

            // The item index equals the item's value: combo 1 lists whole numbers 0 to 9, and
            // index i in combo 2 means i eighths. For example, "2" plus "3/8" gives 2 + 3 × 0.125
            // = 2.375.
            Double mutiple = this.comboMultiple1.SelectedIndex + this.comboMultiple2.SelectedIndex * 0.125;

            // This happens only when a combo box has no selection, because then SelectedIndex is
            // -1.
            if (mutiple < 0)
            {
                System.Windows.Forms.MessageBox.Show("请确认输入的倍数是不小于零的数字");
                return null;
            }

            // Validate unpacks this array by position: orientation, paper size, multiple.
            return new Object[] { isH , paper , mutiple};
        }



        /// <summary>
        /// 将选择的图签文件下载到程序目录下的标准图签文件夹中
        /// </summary>
        /// <returns></returns>
        public String GetFileName(WCF.CAD.Common.TitleBlockFile m_DrawBlockFile)
        {
            // A null tbf leaves the result empty without showing any message, so Insert then does
            // nothing visible.
            string fullFileName = "";

            try
            {
                int fileID = m_DrawBlockFile.ID;
                string fileName = m_DrawBlockFile.Name;
                // The result stays empty until the file is on disk. If the record is null, or a
                // later step throws, the caller gets the empty name and keeps the dialog open.

                //图签文件存放的文件夹
                string dirStr = Path.Combine(BaseHelper.GetAssemblyPath(), "示例单位标准图签");

                //从WCF服务获取图签数据
                WCF.CAD.Common.TitleBlockFile tbf = WCF.CAD.Common.ServiceHepler_CAD.MLSService.TitleBlockFile_GetByID(fileID);

                if (tbf != null)
                {
                    DirectoryInfo filedir = new DirectoryInfo(dirStr);
                    if (!filedir.Exists)
                        filedir.Create();

                    //创建图纸文件
                    FileInfo tempFileInfo = new FileInfo(Path.Combine(dirStr, fileName + ".rfa"));

                    // The file is written when no local copy exists or when the download box is
                    // ticked, which it is by default. If the box is unticked, an existing copy is
                    // reused as it is.
                    if (!tempFileInfo.Exists || checkBoxDownLoad.Checked)
                    {
                        if (tempFileInfo.Exists)
                        {
                            try
                            {
                                tempFileInfo.Delete();
                            }
                            catch (Exception)
                            {
                                // Deleting fails when the file is locked, for example while it is
                                // still open, so the method gives up instead of writing over it.
                                BaseHelper.ShowInformation("文件" + tempFileInfo.FullName + "已经打开，请先行关闭！");
                                return "";
                            }
                        }
                        FileStream fs = tempFileInfo.Create();
                        // Writes the entire DBFile byte content into the newly created file.
                        fs.Write(tbf.DBFile.ToArray(), 0, tbf.DBFile.Length);
                        fs.Close();
                    }
                    // Set only after the file exists on disk, whether written just now or reused.
                    fullFileName = tempFileInfo.FullName;
                }
            }
            catch (Exception exc)
            {
                BaseHelper.ShowMessage("下载最新图签到本地过程中出错",exc);
            }
            return fullFileName;
        }


        #region 初始化块图列表
        /// <summary>
        /// 初始化树列表
        /// </summary>
        private void InitBlockTreeList()
        {
            try
            {
                // Categories are added in the order the service returns them. A child is attached
                // only if its parent is already in the tree, so parents must come before their
                // children in this list.
                List<WCF.CAD.Common.TitleBlockCategory> tbcList = WCF.CAD.Common.ServiceHepler_CAD.MLSService.TitleBlockCategory_GetListAll();

                this.treeView_Block.Nodes.Clear();

                foreach (WCF.CAD.Common.TitleBlockCategory tbc in tbcList)
                {
                    AddNode(tbc);
                }

                //默认选择的节点
                if (this.treeView_Block.Nodes != null && this.treeView_Block.Nodes.Count > 0)
                {
                    // By default the first child of the first root is selected and its files are
                    // loaded. If that root has no children, nothing is selected and the grid stays
                    // empty.
                    this.treeView_Block.ExpandAll();

                    if (this.treeView_Block.Nodes[0].Nodes != null && this.treeView_Block.Nodes[0].Nodes.Count > 0)
                    {
                        this.treeView_Block.SelectedNode = this.treeView_Block.Nodes[0].FirstNode;

                        //获取目录下的子项集合
                        List<WCF.CAD.Common.TitleBlockFile> dbfList = WCF.CAD.Common.ServiceHepler_CAD.MLSService.TitleBlockFile_GetLessListByParentID((this.treeView_Block.Nodes[0].FirstNode.Tag as WCF.CAD.Common.TitleBlockCategory).ID);
                        this.m_dbfViewList = TransferFileToView(dbfList);

                        //图签文件展示区域重新绑定数据
                        BindDataGridData();
                    }
                }
            }
            catch (Exception exc)
            {
                BaseHelper.ShowMessage("初始化图签目录树过程中出错，请检查是否使用上网代理软件", exc);
            }
        }

        /// <summary>
        /// Index 0 holds the folder icon, and AddNode assigns that index to every node.
        /// </summary>
        private void InitImageList()
        {
            this.imageList_Block.Images.Clear();
            this.imageList_Block.Images.Add(Resource.Folder);
        }

        #endregion

        #region 理解块图树节点的添加操作
        /// <summary>
        /// Node keys are category IDs as strings, which lets Find locate a parent by its ID. A
        /// child is attached only when exactly one node matches. With no match or duplicate matches
        /// the method returns null and the category is dropped.
        /// </summary>
        private TreeNode AddNode(WCF.CAD.Common.TitleBlockCategory obj)
        {
            TreeNode treeNodeObj = null;
            try
            {
                if (obj.ParentID == 0)
                {
                    treeNodeObj = this.treeView_Block.Nodes.Add(obj.ID.ToString(), obj.Name);
                    treeNodeObj.ImageIndex = treeNodeObj.SelectedImageIndex = 0;
                    treeNodeObj.Tag = obj;
                }
                else
                {
                    TreeNode[] finds = this.treeView_Block.Nodes.Find(obj.ParentID.ToString(), true);
                    if (finds != null && finds.Length == 1)
                    {
                        treeNodeObj = finds[0].Nodes.Add(obj.ID.ToString(), obj.Name);
                        treeNodeObj.ImageIndex = treeNodeObj.SelectedImageIndex = 0;
                        treeNodeObj.Tag = obj;
                    }
                }
            }
            catch (Exception exc)
            {
                BaseHelper.ShowMessage("添加树节点过程中出错",exc);
            }
            return treeNodeObj;
        }
        #endregion

        #region 绑定数据表格数据

        /// <summary>
        /// 重新绑定数据
        /// </summary>
        private void BindDataGridData()
        {
            // Remembers the current row so that selection survives rebinding, then clamps it to
            // the new row count. For example, if row 5 was selected and the new list has 3 rows,
            // row 2 is selected.
            try
            {
                int nIndex = 0;

                //记录上一次的选中行号
                if (this.dataGridView_Block.CurrentRow != null)
                {
                    nIndex = this.dataGridView_Block.CurrentRow.Index;
                }
                // Only the designer's Column_Name, bound to "Name", is shown; no extra columns are
                // generated.
                this.dataGridView_Block.AutoGenerateColumns = false;
                this.dataGridView_Block.DataSource = null;

                this.dataGridView_Block.DataSource = SortOderTool<TitleBlockFile_UserView>.GetList(this.m_dbfViewList);

                // An empty list skips the restore, because indexing Rows would throw. Selecting a
                // row here raises SelectionChanged, which updates the paper-size buttons.
                if (this.m_dbfViewList != null && this.m_dbfViewList.Count > 0)
                {
                    //恢复选中状态
                    if (nIndex >= this.dataGridView_Block.RowCount)
                    {
                        this.dataGridView_Block.Rows[this.dataGridView_Block.RowCount - 1].Selected = true;
                        this.dataGridView_Block.CurrentCell = this.dataGridView_Block.Rows[this.dataGridView_Block.RowCount - 1].Cells[0];
                    }
                    else
                    {
                        this.dataGridView_Block.Rows[nIndex].Selected = true;
                        this.dataGridView_Block.CurrentCell = this.dataGridView_Block.Rows[nIndex].Cells[0];
                    }
                }
            }
            catch (Exception exc)
            {
                BaseHelper.ShowMessage("图签文件数据绑定过程中出错", exc);
            }
        }

        /// <summary>
        /// 图签文件到视图转换
        /// </summary>
        private List<TitleBlockFile_UserView> TransferFileToView(List<WCF.CAD.Common.TitleBlockFile> dbfList)
        {
            List<TitleBlockFile_UserView> viewList = new List<TitleBlockFile_UserView>();
            try
            {
                // Empty input gives an empty list. Null input goes on to the foreach, throws
                // there, and after the message also yields an empty list.
                if (dbfList != null && dbfList.Count <= 0)
                {
                    return viewList;
                }

                foreach (WCF.CAD.Common.TitleBlockFile dbf in dbfList)
                {
                    viewList.Add(new TitleBlockFile_UserView(dbf));
                }
            }
            catch (Exception exc)
            {
                BaseHelper.ShowMessage("图签文件数据到视图转换过程中出错", exc);
            }

            return viewList;
        }
        #endregion



        /// <summary>
        /// Returns true when the lengthened long side is at most 2230. Each case multiplies the
        /// long side of that A size in millimetres by (1 + multiple). For example, A0 horizontal
        /// with a multiple of 1 gives 2378, which fails, and A1 with 1.625 gives 841 × 2.625 =
        /// 2207.625, which passes.
        /// </summary>
        private Boolean Validate()
        {
            Double length = 0;

            Object[] preValues = this.GetParameters();

            if (null == preValues || preValues.Length != 3)
            {
                return false;
            }

            Boolean isH = Convert.ToBoolean(preValues[0]);
            String size = preValues[1].ToString();
            Double multi = Convert.ToDouble(preValues[2]);

            if (isH)
            {
                switch (size)
                {
                    case "A0":
                        // The horizontal and vertical branches use the same formula, so
                        // orientation does not change the result.
                        length = 1189 * (1 + multi);
                        break;
                    case "A1":
                        length = 841 * (1 + multi);
                        break;
                    case "A2":
                        length = 594 * (1 + multi);
                        break;
                    case "A3":
                        length = 420 * (1 + multi);
                        break;
                    case "A4":
                        length = 297 * (1 + multi);
                        break;
                    // GetParameters only ever yields A0 to A4; any other value would leave the
                    // length at 0 and pass.
                    default:
                        break;
                }
            }
            //立式的情况下
            else
            {
                switch (size)
                {
                    case "A0":
                        // The vertical frame is lengthened on its long side too. For example, A0
                        // vertical with an extension of 0.5 gives 1189 × 1.5 = 1783.5, which passes.
                        length = 1189* (1 + multi);
                        break;
                    case "A1":
                        length = 841* (1 + multi);
                        break;
                    case "A2":
                        length = 594 * (1 + multi);
                        break;
                    case "A3":
                        length = 420 * (1 + multi);
                        break;
                    case "A4":
                        length = 297 * (1 + multi);
                        break;
                    default:
                        break;
                }
            }

            //如果长度大于2230 则为false
            if (length > 2230)
                return false;

            return true;
        }

    }
}
