/*
 * Manages title-block categories as a tree on the left and the title-block files of the selected
 * category in a grid on the right, with every read and write going through
 * ServiceHepler_CAD.MLSService. On load it fills the image list, builds the tree from all
 * categories, selects the first root and loads that root's files. The grid is bound to
 * _TitleBlockFile_UserViewList. GetDataList replaces that list from the service for the selected
 * node, and RefreshDataList rebinds the grid to it. Add and edit dialogs report back through
 * events that patch the tree or the list in place instead of reloading. Drag-and-drop moves a
 * category under another node or a file into a category, and SourceType records whether the drag
 * began in the tree or the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using WCF.CAD.Common;
using BaseFunction;

namespace Revit.Archive
{
    /// <summary>
    /// The designer layout, the event wiring and the data logic all live in this one class, so
    /// InitializeComponent is the only place the handlers below are attached.
    /// </summary>
    public class Form_TitleBlockManage : Form
    {
        /// <summary>
        /// Holds the view rows of the currently selected category. GetDataList replaces it as a
        /// whole, the file add and delete handlers change it in place, and RefreshDataList binds
        /// the grid to it. It stays null until the first GetDataList succeeds.
        /// </summary>
        List<TitleBlockFile_UserView> _TitleBlockFile_UserViewList;

        #region 事件

        /// <summary>
        /// Order matters: the image list is filled before the tree is built, so nodes created with
        /// image index 0 have the folder image. Building the tree also loads the first node's
        /// files.
        /// </summary>
        private void Form_CADDrawBlock_Load(object sender, EventArgs e)
        {
            try
            {
                InitImageList();
                InitBlockTreeList();

                // These are set only after initialisation succeeds. If the tree build throws, the
                // auto-properties keep their defaults (false, false, 0), so drag and drop stay
                // disabled.
                SourceType = 0;
                IsAllowDrag = true;
                IsAllowDrop = true;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("图签管理初始化过程中出错", ex);
            }

        }

        //左侧树形菜单的右击菜单
        #region 菜单事件

        private void MenuItem_CatageryAdd_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode treeNode = treeView_Block.SelectedNode;
                // The selected category becomes the parent of the new category.
                if (treeNode == null) return;

                Form_AddCatagery dlg = new Form_AddCatagery();
                // When the dialog raises OnAdded, DrawBlockCategory_OnAdded inserts a node under
                // the parent's node. ShowDialog blocks until the dialog closes, so the handler
                // runs before Dispose.
                dlg.InitAddUI(treeNode.Tag as TitleBlockCategory);
                dlg.OnAdded += DrawBlockCategory_OnAdded;
                dlg.ShowDialog();
                dlg.Dispose();

            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("添加目录菜单响应过程中出错", ex);
            }
        }
        private void MenuItem_CatageryMod_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode treeNode = treeView_Block.SelectedNode;
                if (treeNode == null) return;

                Form_AddCatagery dlg = new Form_AddCatagery();
                // A root node has no parent category to give the dialog, so editing a root is
                // refused.
                if (treeNode.Parent == null)
                {
                    BaseHelper.ShowWarning("是根节点，不允许修改！");
                    return;
                }
                // The dialog receives both the current parent and the category itself. If the
                // saved category ends up with a different ParentID, DrawBlockCategory_OnUpdated
                // moves its node.
                dlg.InitUpdateUI(treeNode.Parent.Tag as TitleBlockCategory, treeNode.Tag as TitleBlockCategory);
                dlg.OnUpdated += DrawBlockCategory_OnUpdated;
                dlg.ShowDialog();
                dlg.Dispose();

            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("修改目录菜单响应过程中出错", ex);
            }
        }

        private void MenuItem_CatageryDel_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode treeNode = treeView_Block.SelectedNode;
                if (treeNode == null) return;

                // Only leaf categories can be deleted, and the check is made against the tree's
                // child nodes, not the service.
                if (treeView_Block.SelectedNode.Nodes.Count == 0)
                {
                    // The selected category's files are loaded first, since the selection may have
                    // changed without a node click. If that list has any file, the delete is refused.
                    GetDataList();
                    RefreshDataList();
                    if (_TitleBlockFile_UserViewList != null && _TitleBlockFile_UserViewList.Count > 0)
                    {
                        BaseHelper.ShowWarning("当前节点有关联的图签数据，不能删除当前节点。");
                        return;
                    }

                    if (MessageBox.Show("是否删除当前节点。", "删除", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The service delete runs before the node is removed. If the call throws,
                        // the node stays and the catch shows the error.
                        ServiceHepler_CAD.MLSService.TitleBlockCategory_Delete((treeView_Block.SelectedNode.Tag as TitleBlockCategory).ID);
                        treeView_Block.SelectedNode.Remove();
                    }
                }
                else
                {
                    BaseHelper.ShowWarning("当前节点有子节点，不能删除当前节点。");
                }

            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("删除目录菜单响应过程中出错", ex);
            }
        }

        private void MenuItem_FileAdd_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode treeNode = treeView_Block.SelectedNode;
                if (treeNode == null) return;

                Form_AddBlockFile dlg = new Form_AddBlockFile();
                dlg.InitAddUI(treeNode.Tag as TitleBlockCategory);
                dlg.OnAdded += DrawBlockFile_OnAdded;
                dlg.ShowDialog();
                dlg.Dispose();
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("添加图签文件菜单响应过程中出错", ex);
            }
        }

        private void MenuItem_FileMod_Click(object sender, EventArgs e)
        {
            try
            {
                // Every file action works on the first selected row. The grid uses full-row
                // selection and is read-only.
                if (dataGridView_Block.SelectedRows == null || dataGridView_Block.SelectedRows.Count <= 0) return;

                DataGridViewRow dr = dataGridView_Block.SelectedRows[0];
                if (dr == null) return;

                Form_AddBlockFile dlg = new Form_AddBlockFile();
                // The row's bound item is passed to the dialog. DrawBlockFile_OnUpdated does not
                // reload from the service; it only rebinds the list already held.
                dlg.InitUpdateUI(dr.DataBoundItem as TitleBlockFile_UserView);
                dlg.OnUpdated += DrawBlockFile_OnUpdated;
                dlg.ShowDialog();
                dlg.Dispose();
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("修改图签文件菜单响应过程中出错", ex);
            }
        }

        private void MenuItem_FileDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView_Block.SelectedRows == null || dataGridView_Block.SelectedRows.Count < 1) return;

                DataGridViewRow dr = dataGridView_Block.SelectedRows[0];
                if (MessageBox.Show("是否删除当前记录", "删除", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The record is deleted on the service, and the same view object is then
                    // removed from the local list by reference. The grid is rebound without a
                    // reload, and RefreshDataList keeps the old row index or clamps it to the last
                    // row.
                    ServiceHepler_CAD.MLSService.TitleBlockFile_Delete((dr.DataBoundItem as TitleBlockFile_UserView).ID);
                    _TitleBlockFile_UserViewList.Remove((dr.DataBoundItem as TitleBlockFile_UserView));
                    RefreshDataList();
                }

            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("删除图签文件菜单响应过程中出错", ex);
            }
        }

        private void MenuItem_FileDownLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView_Block.SelectedRows != null && dataGridView_Block.SelectedRows.Count > 0)
                {
                    TitleBlockFile_UserView item = dataGridView_Block.SelectedRows[0].DataBoundItem as TitleBlockFile_UserView;
                    if (item != null)
                    {
                        int iModID = item.ID;
                        string sName = item.Name;

                        // The download folder is a subfolder next to the executing assembly and is
                        // created on demand. The file name is the row's Name plus ".rfa".
                        string sFileDir = Path.Combine(BaseHelper.GetAssemblyPath(), "示例标准图签");

                        // The full record is fetched by ID because FileDownload writes its DBFile
                        // bytes. A null result skips the download silently.
                        TitleBlockFile dbf = ServiceHepler_CAD.MLSService.TitleBlockFile_GetByID(iModID);
                        if (dbf != null)
                        {
                            DirectoryInfo dirInfo = new DirectoryInfo(sFileDir);
                            if (!dirInfo.Exists) dirInfo.Create();
                            FileInfo fInfo = new FileInfo(Path.Combine(sFileDir, sName + ".rfa"));
                            // An existing file is overwritten only after the user confirms.
                            // FileDownload's Create truncates it.
                            if (!fInfo.Exists)
                            {
                                FileDownload(fInfo, dbf);
                            }
                            else
                            {
                                if (DialogResult.Yes == MessageBox.Show("文件已存在，是否重新需下载。", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                                {
                                    FileDownload(fInfo, dbf);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("下载图签文件菜单响应过程中出错", ex);
            }
        }
        #endregion

        /// <summary>
        /// 当鼠标左键按下的时候，获得鼠标相对于所在点的节点，把他设为选择节点 
        /// </summary>
        private void treeView_Block_MouseDown(object sender, MouseEventArgs e)
        {
            // Selecting the node under the pointer on any mouse button means right-click
            // context-menu actions and the NodeMouseClick reload both act on that node. Clicking
            // empty space leaves the selection unchanged.
            TreeNode node = this.treeView_Block.GetNodeAt(e.X, e.Y);
            if (node != null)
                this.treeView_Block.SelectedNode = node;
        }

        /// <summary>
        /// 获取当前拖放的是树形节点
        /// </summary>
        private void treeView_Block_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (IsAllowDrag)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // SourceType 0 tells treeView_Block_DragDrop to treat the drop as a category
                    // move. DoDragDrop blocks until the drop ends.
                    SourceType = 0;
                    this.treeView_Block.DoDragDrop(e.Item as TreeNode, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// 获取当前拖放的是数据列表的行
        /// </summary>
        private void dataGridView_Block_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsAllowDrag && e.Button == MouseButtons.Left && dataGridView_Block.CurrentRow != null)
            {
                // SourceType 1 marks a drag that started in the grid.
                SourceType = 1;
                // MouseMove fires repeatedly while the button is held, so the drag carries
                // whichever row is current at that moment.
                this.dataGridView_Block.DoDragDrop(dataGridView_Block.CurrentRow, DragDropEffects.Move);
            }
        }

        private void treeView_Block_DragDrop(object sender, DragEventArgs e)
        {
            if (IsAllowDrop)
            {
                // The branch is chosen only by which control last started a drag, not by the type
                // of the dropped data.
                if (SourceType == 0)
                {
                    MoveTreeNodeToTreeNode(sender, e);
                }
                else
                {
                    MoveDataGridRowToTreeNode(sender, e);
                }
            }
        }

        private void treeView_Block_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (IsAllowDrop)
                {
                    // The Move effect is offered only when GetSelectedObject finds data. The node
                    // under the pointer is also selected so the target is highlighted.
                    object myObject = GetSelectedObject(e.Data);
                    if (myObject != null)
                    {
                        e.Effect = DragDropEffects.Move;
                        // The event coordinates are in screen space and must be converted to
                        // tree-client coordinates before GetNodeAt.
                        System.Drawing.Point point = treeView_Block.PointToClient(new Point(e.X, e.Y));
                        TreeNode tn = treeView_Block.GetNodeAt(point);
                        if (tn != null)
                        {
                            treeView_Block.SelectedNode = tn;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("鼠标拖放事件响应过程中出错", ex);
            }
        }

        private void treeView_Block_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                if (IsAllowDrop)
                {
                    System.Drawing.Point point = treeView_Block.PointToClient(new Point(e.X, e.Y));
                    TreeNode tn = treeView_Block.GetNodeAt(point);
                    if (tn != null)
                    {
                        // Over a node the drop is allowed with whatever effect the source offered.
                        // Over empty space it is refused, so a drop always has a target node under
                        // the pointer when it starts.
                        e.Effect = e.AllowedEffect;
                        treeView_Block.SelectedNode = tn;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("鼠标拖动过程中出错", ex);
            }
        }

        private void treeView_Block_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Each node click reloads that category's files from the service. The MouseDown
            // handler has already set SelectedNode, so GetDataList reads the clicked node.
            GetDataList();
            RefreshDataList();
        }

        /// <summary>
        /// 修改目录后事件（同步修改树目录）
        /// </summary>
        private void DrawBlockCategory_OnUpdated(object sender, EventArgs e)
        {
            try
            {
                TitleBlockCategory dbc = sender as TitleBlockCategory;
                // Node keys are category IDs as strings (see AddNode), so a recursive Find by key
                // locates the node. Nothing is changed unless exactly one node matches.
                TreeNode[] t = treeView_Block.Nodes.Find(dbc.ID.ToString(), true);
                if (t != null && t.Length == 1)
                {
                    t[0].Text = dbc.Name;
                    t[0].Tag = dbc;
                    // If the new parent's node is already the node's parent, only the text and tag
                    // change. Otherwise the node is moved: for example, category 7 whose ParentID
                    // went from 3 to 5 is removed from node "3" and appended to node "5".
                    TreeNode[] tNode = treeView_Block.Nodes.Find(dbc.ParentID.ToString(), true);
                    if (tNode.Length == 1 && tNode[0] == t[0].Parent)
                        return;
                    if (tNode != null && tNode.Length == 1)
                    {
                        t[0].Parent.Nodes.Remove(t[0]);
                        tNode[0].Nodes.Add(t[0]);
                    }
                }

            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("图签目录修改过程中出错", ex);
            }
        }

        /// <summary>
        /// 添加目录后事件（同步修改树目录）
        /// </summary>
        private void DrawBlockCategory_OnAdded(object sender, EventArgs e)
        {
            // This reuses AddNode, so the new category is placed under its parent's node by
            // ParentID, or as a root when ParentID is 0.
            AddNode(sender as TitleBlockCategory);
        }

        /// <summary>
        /// 添加图签文件后事件（同步修改数据列表）
        /// </summary>
        private void DrawBlockFile_OnAdded(object sender, EventArgs e)
        {
            try
            {
                // The new file is wrapped as a view row and appended to the current list without a
                // service reload. The dialog was opened for the selected category, so the file
                // belongs to the list being shown.
                _TitleBlockFile_UserViewList.Add(new TitleBlockFile_UserView(sender as TitleBlockFile));
                RefreshDataList();
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("图签文件添加过程中出错", ex);
            }
        }

        /// <summary>
        /// 修改图签文件后事件（同步修改数据列表）
        /// </summary>
        private void DrawBlockFile_OnUpdated(object sender, EventArgs e)
        {
            RefreshDataList();
        }

        private TreeNode AddNode(TitleBlockCategory obj)
        {
            try
            {
                TreeNode tn = null;
                // A ParentID of 0 marks a root category.
                if (obj.ParentID == 0)
                {
                    tn = treeView_Block.Nodes.Add(obj.ID.ToString(), obj.Name);
                    // Index 0 is the folder image that InitImageList loads.
                    tn.ImageIndex = tn.SelectedImageIndex = 0;
                    tn.Tag = obj;
                }
                else
                {
                    // Otherwise the parent node is looked up by its ID key. If the parent is not
                    // in the tree yet, or the key matches more than one node, nothing is added and
                    // null is returned. InitBlockTreeList therefore depends on parents arriving
                    // before children: [A(1,parent 0), B(2,parent 1)] builds both nodes, but [B,
                    // A] leaves B out.
                    TreeNode[] treeNodeArr = treeView_Block.Nodes.Find(obj.ParentID.ToString(), true);
                    if (treeNodeArr != null && treeNodeArr.Length == 1)
                    {
                        tn = treeNodeArr[0].Nodes.Add(obj.ID.ToString(), obj.Name);
                        tn.ImageIndex = tn.SelectedImageIndex = 0;
                        tn.Tag = obj;
                    }
                }
                return tn;
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// 刷新图签文件数据列表
        /// </summary>
        private void RefreshDataList()
        {
            try
            {
                // The current row index is remembered so the same position can be reselected after
                // rebinding.
                int iIndex = 0;
                if (dataGridView_Block.CurrentRow != null)
                {
                    iIndex = dataGridView_Block.CurrentRow.Index;
                }

                dataGridView_Block.AutoGenerateColumns = false;
                // Clearing DataSource first forces the grid to rebind even when the same list
                // instance is assigned again. With AutoGenerateColumns off, only the designer
                // columns appear, matched by DataPropertyName.
                dataGridView_Block.DataSource = null;
                dataGridView_Block.DataSource = SortOderTool<TitleBlockFile_UserView>.GetList(_TitleBlockFile_UserViewList);

                if (_TitleBlockFile_UserViewList != null && _TitleBlockFile_UserViewList.Count > 0)
                {
                    // The old index is clamped to the new row count. For example, row 4 of 5 is
                    // current, one row is deleted, 4 >= 4, so the last row (index 3) is selected.
                    // An empty list leaves no selection.
                    if (iIndex >= dataGridView_Block.RowCount)
                    {
                        dataGridView_Block.Rows[dataGridView_Block.RowCount - 1].Selected = true;
                        dataGridView_Block.CurrentCell = dataGridView_Block.Rows[dataGridView_Block.RowCount - 1].Cells[0];
                    }
                    else
                    {
                        dataGridView_Block.Rows[iIndex].Selected = true;
                        dataGridView_Block.CurrentCell = dataGridView_Block.Rows[iIndex].Cells[0];
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 获取某目录的下属图签文件列表
        /// </summary>
        private void GetDataList()
        {
            try
            {
                // The list is built from the selected node's category ID. On success the field
                // always gets a fresh list, empty if the service returns none; on an exception the
                // previous list is kept.
                List<TitleBlockFile> fileList = ServiceHepler_CAD.MLSService.TitleBlockFile_GetListByParentID((treeView_Block.SelectedNode.Tag as TitleBlockCategory).ID);
                List<TitleBlockFile_UserView> viewList = new List<TitleBlockFile_UserView>();
                if (fileList != null && fileList.Count > 0)
                {
                    foreach (TitleBlockFile db in fileList)
                    {
                        viewList.Add(new TitleBlockFile_UserView(db));
                    }
                }
                _TitleBlockFile_UserViewList = viewList;
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MoveTreeNodeToTreeNode(object sender, DragEventArgs e)
        {
            try
            {
                TreeNode currentNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                object myObject = GetSelectedObject(e.Data);

                System.Drawing.Point point = treeView_Block.PointToClient(new Point(e.X, e.Y));
                TreeNode tn = treeView_Block.GetNodeAt(point);
                // A category cannot be dropped onto itself or into one of its own descendants; its
                // full path and a separator are a prefix of theirs.
                if ((tn.FullPath + treeView_Block.PathSeparator).StartsWith(currentNode.FullPath + treeView_Block.PathSeparator))
                    return;
                // Dropping a category onto its current parent changes nothing.
                if (currentNode.Parent == tn)
                    return;
                if (myObject != null)
                    return;
                if (currentNode == null || tn == null)
                    return;


                //修改数据库
                TitleBlockCategory dbc = currentNode.Tag as TitleBlockCategory;
                // The moved category takes the target's ID as its parent. Its Number becomes the
                // target's Number plus one in at least two digits, so "03" gives "04" and "9"
                // gives "10". A non-numeric Number makes Convert throw, and the catch reports it
                // before anything is saved.
                dbc.ParentID = (tn.Tag as TitleBlockCategory).ID;
                dbc.Number = (Convert.ToInt32((tn.Tag as TitleBlockCategory).Number) + 1).ToString("00");
                // The service is updated before the tree, so a failed update leaves the tree as it
                // was.
                ServiceHepler_CAD.MLSService.TitleBlockCategory_Update(dbc);

                //界面修改
                currentNode.Parent.Nodes.Remove(currentNode); //在父节点中移除当前节点
                // Re-adding the same TreeNode object keeps its key, tag and subtree, and expanding
                // the target shows where it landed.
                tn.Nodes.Add(currentNode);//移动到目标节点去
                tn.Expand();
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MoveDataGridRowToTreeNode(object sender, DragEventArgs e)
        {
            try
            {
                DataGridViewRow currentRow = (DataGridViewRow)e.Data.GetData(typeof(DataGridViewRow));
                object myObject = GetSelectedObject(e.Data);

                System.Drawing.Point point = treeView_Block.PointToClient(new Point(e.X, e.Y));
                TreeNode tn = treeView_Block.GetNodeAt(point); //目标节点

                if (myObject != null)
                    return;
                if (currentRow == null || tn == null)
                    return;

                //修改数据库
                TitleBlockFile dbf = ServiceHepler_CAD.MLSService.TitleBlockFile_GetByID((currentRow.DataBoundItem as TitleBlockFile).ID);
                // Dropping a file on the category it already belongs to does nothing.
                if (dbf.ParentID == (tn.Tag as TitleBlockCategory).ID) return;
                dbf.ParentID = (tn.Tag as TitleBlockCategory).ID;
                // ParentName is stored next to ParentID, so both are written in the same update.
                dbf.ParentName = (tn.Tag as TitleBlockCategory).Name;
                ServiceHepler_CAD.MLSService.TitleBlockFile_Update(dbf);
                //界面刷新
                tn.Expand();
                treeView_Block.SelectedNode = tn;
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns whatever the drag data holds under the System.Object format. DragEnter and both
        /// move handlers branch on whether this is null.
        /// </summary>
        private object GetSelectedObject(IDataObject data)
        {
            //如果有Object对象就表示是DataGridViewRow或者TreeNode
            return data.GetData(typeof(object));
        }

        #endregion

        #region 属性字段

        /// <summary>
        /// 树形菜单与数据列表之间是否允许拖拽
        /// </summary>
        public bool IsAllowDrop
        {
            // Gates treeView_Block_DragEnter, DragOver and DragDrop.
            get;
            set;
        }

        /// <summary>
        /// 数据列表是否允许拖拽之到树形菜单
        /// </summary>
        public bool IsAllowDrag
        {
            // Gates starting a drag from both the tree (ItemDrag) and the grid (MouseMove).
            get;
            set;
        }

        /// <summary>
        /// 拖拽开始节点位置
        /// </summary>
        public int SourceType
        {
            // 0 means the drag started in the tree and 1 means it started in the grid.
            // treeView_Block_DragDrop reads this to pick its handler.
            get;
            set;
        }


        #endregion

        #region 自定义方法

        private void InitImageList()
        {
            // Clearing first ensures the folder image sits at index 0, which AddNode and the
            // designer's ImageIndex rely on.
            imageList_Block.Images.Clear();
            imageList_Block.Images.Add(Revit.Archive.Properties.Resource.Folder);
        }

        /// <summary>
        /// 加载图签目录导航树
        /// </summary>
        private void InitBlockTreeList()
        {
            try
            {
                List<TitleBlockCategory> categoryList = ServiceHepler_CAD.MLSService.TitleBlockCategory_GetListAll();
                // The tree is cleared before any node is added, and categories are added in the
                // order the service returns them, so child placement depends on that order (see
                // AddNode).
                treeView_Block.Nodes.Clear();
                if (categoryList != null && categoryList.Count > 0)
                {
                    //循环增加节点
                    foreach (TitleBlockCategory category in categoryList)
                    {
                        AddNode(category);
                    }
                    treeView_Block.ExpandAll();

                    if (treeView_Block.Nodes != null && treeView_Block.Nodes.Count > 0)
                    {
                        // The first root is selected and its files loaded. With no categories this
                        // block is skipped, so the grid is never bound and the list stays null.
                        treeView_Block.SelectedNode = treeView_Block.Nodes[0];
                        //界面刷新
                        GetDataList();
                        RefreshDataList();
                    }
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("初始化图签目录树过程中出错", ex);
            }
        }

        private void FileDownload(FileInfo fInfo, TitleBlockFile dbf)
        {
            try
            {
                // Create makes a new file or truncates an existing one. The using block closes the
                // stream before the success message is shown.
                using (FileStream fs = fInfo.Create())
                    fs.Write(dbf.DBFile.ToArray(), 0, dbf.DBFile.Length);
                MessageBox.Show("已下载成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any write failure, such as the file being held open elsewhere, ends up here with
                // this message.
                BaseHelper.ShowMessage("模版文件已经打开", ex);
            }
        }
        #endregion


        #region UI

        /// <summary>
        /// Only the controls are built here; data is loaded in the Load handler.
        /// </summary>
        public Form_TitleBlockManage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The container owns the context menus and the image list, so disposing it releases them
        /// with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The top menu and both context menus share the same click handlers. The grid is
        /// read-only, uses full-row selection and does not let users add or delete rows.
        /// HideSelection is false so the selected category stays highlighted while the grid has
        /// focus. Tree AllowDrop is enabled here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView_Block = new System.Windows.Forms.TreeView();
            this.contextMenuStrip_Left = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_AddCatagery = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_UpdateCatagery = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_DeleteCatagery = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_DirAndFile = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_AddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList_Block = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.dataGridView_Block = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip_Right = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_AddCatagery = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip_Block = new System.Windows.Forms.MenuStrip();
            this.MenuItem_ModCatagery = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_DelCatagery = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_AddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ModFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_DelFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_DownLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.Column_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_SizeView = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_CreationDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_LastModificationDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_CreateUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Desc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip_Left.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Block)).BeginInit();
            this.contextMenuStrip_Right.SuspendLayout();
            this.menuStrip_Block.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView_Block);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new System.Drawing.Size(867, 435);
            this.splitContainer1.SplitterDistance = 230;
            this.splitContainer1.TabIndex = 1;
            // 
            // treeView_Block
            // 
            this.treeView_Block.AllowDrop = true;
            this.treeView_Block.ContextMenuStrip = this.contextMenuStrip_Left;
            this.treeView_Block.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Block.HideSelection = false;
            this.treeView_Block.ImageIndex = 0;
            this.treeView_Block.ImageList = this.imageList_Block;
            this.treeView_Block.Location = new System.Drawing.Point(0, 0);
            this.treeView_Block.Name = "treeView_Block";
            this.treeView_Block.SelectedImageIndex = 0;
            this.treeView_Block.Size = new System.Drawing.Size(230, 435);
            this.treeView_Block.TabIndex = 0;
            this.treeView_Block.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_Block_ItemDrag);
            this.treeView_Block.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_Block_NodeMouseClick);
            this.treeView_Block.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView_Block_DragDrop);
            this.treeView_Block.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView_Block_DragEnter);
            this.treeView_Block.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_Block_DragOver);
            this.treeView_Block.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_Block_MouseDown);
            // 
            // contextMenuStrip_Left
            // 
            this.contextMenuStrip_Left.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_AddCatagery,
            this.toolStripMenuItem_UpdateCatagery,
            this.toolStripMenuItem_DeleteCatagery,
            this.toolStripSeparator_DirAndFile,
            this.toolStripMenuItem_AddFile});
            this.contextMenuStrip_Left.Name = "contextMenuStrip1";
            this.contextMenuStrip_Left.Size = new System.Drawing.Size(125, 98);
            // 
            // toolStripMenuItem_AddCatagery
            // 
            this.toolStripMenuItem_AddCatagery.Name = "toolStripMenuItem_AddCatagery";
            this.toolStripMenuItem_AddCatagery.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem_AddCatagery.Text = "添加分类";
            this.toolStripMenuItem_AddCatagery.Click += new System.EventHandler(this.MenuItem_CatageryAdd_Click);
            // 
            // toolStripMenuItem_UpdateCatagery
            // 
            this.toolStripMenuItem_UpdateCatagery.Name = "toolStripMenuItem_UpdateCatagery";
            this.toolStripMenuItem_UpdateCatagery.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem_UpdateCatagery.Text = "修改分类";
            this.toolStripMenuItem_UpdateCatagery.Click += new System.EventHandler(this.MenuItem_CatageryMod_Click);
            // 
            // toolStripMenuItem_DeleteCatagery
            // 
            this.toolStripMenuItem_DeleteCatagery.Name = "toolStripMenuItem_DeleteCatagery";
            this.toolStripMenuItem_DeleteCatagery.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem_DeleteCatagery.Text = "删除分类";
            this.toolStripMenuItem_DeleteCatagery.Click += new System.EventHandler(this.MenuItem_CatageryDel_Click);
            // 
            // toolStripSeparator_DirAndFile
            // 
            this.toolStripSeparator_DirAndFile.Name = "toolStripSeparator_DirAndFile";
            this.toolStripSeparator_DirAndFile.Size = new System.Drawing.Size(121, 6);
            // 
            // toolStripMenuItem_AddFile
            // 
            this.toolStripMenuItem_AddFile.Name = "toolStripMenuItem_AddFile";
            this.toolStripMenuItem_AddFile.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem_AddFile.Text = "增加文件";
            this.toolStripMenuItem_AddFile.Click += new System.EventHandler(this.MenuItem_FileAdd_Click);
            // 
            // imageList_Block
            // 
            this.imageList_Block.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList_Block.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList_Block.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dataGridView_Block);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(633, 435);
            this.panel2.TabIndex = 2;
            // 
            // dataGridView_Block
            // 
            this.dataGridView_Block.AllowUserToAddRows = false;
            this.dataGridView_Block.AllowUserToDeleteRows = false;
            this.dataGridView_Block.AllowUserToOrderColumns = true;
            this.dataGridView_Block.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Block.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Block.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Name,
            this.Column_SizeView,
            this.Column_CreationDate,
            this.Column_LastModificationDate,
            this.Column_CreateUserName,
            this.Column_Desc});
            this.dataGridView_Block.ContextMenuStrip = this.contextMenuStrip_Right;
            this.dataGridView_Block.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Block.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_Block.Name = "dataGridView_Block";
            this.dataGridView_Block.ReadOnly = true;
            this.dataGridView_Block.RowHeadersVisible = false;
            this.dataGridView_Block.RowTemplate.Height = 23;
            this.dataGridView_Block.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_Block.Size = new System.Drawing.Size(633, 435);
            this.dataGridView_Block.TabIndex = 2;
            this.dataGridView_Block.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridView_Block_MouseMove);
            // 
            // contextMenuStrip_Right
            // 
            this.contextMenuStrip_Right.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7});
            this.contextMenuStrip_Right.Name = "contextMenuStrip1";
            this.contextMenuStrip_Right.Size = new System.Drawing.Size(153, 114);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem4.Text = "增加文件";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.MenuItem_FileAdd_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem5.Text = "修改文件";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.MenuItem_FileMod_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem6.Text = "删除文件";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.MenuItem_FileDel_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem7.Text = "下载文件";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.MenuItem_FileDownLoad_Click);
            // 
            // MenuItem_AddCatagery
            // 
            this.MenuItem_AddCatagery.Name = "MenuItem_AddCatagery";
            this.MenuItem_AddCatagery.Size = new System.Drawing.Size(65, 20);
            this.MenuItem_AddCatagery.Text = "增加分类";
            this.MenuItem_AddCatagery.Click += new System.EventHandler(this.MenuItem_CatageryAdd_Click);
            // 
            // menuStrip_Block
            // 
            this.menuStrip_Block.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_AddCatagery,
            this.MenuItem_ModCatagery,
            this.MenuItem_DelCatagery,
            this.MenuItem_AddFile,
            this.MenuItem_ModFile,
            this.MenuItem_DelFile,
            this.MenuItem_DownLoad});
            this.menuStrip_Block.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_Block.Name = "menuStrip_Block";
            this.menuStrip_Block.Size = new System.Drawing.Size(867, 24);
            this.menuStrip_Block.TabIndex = 0;
            this.menuStrip_Block.Text = "menuStrip_Block";
            // 
            // MenuItem_ModCatagery
            // 
            this.MenuItem_ModCatagery.Name = "MenuItem_ModCatagery";
            this.MenuItem_ModCatagery.Size = new System.Drawing.Size(65, 20);
            this.MenuItem_ModCatagery.Text = "修改分类";
            this.MenuItem_ModCatagery.Click += new System.EventHandler(this.MenuItem_CatageryMod_Click);
            // 
            // MenuItem_DelCatagery
            // 
            this.MenuItem_DelCatagery.Name = "MenuItem_DelCatagery";
            this.MenuItem_DelCatagery.Size = new System.Drawing.Size(65, 20);
            this.MenuItem_DelCatagery.Text = "删除分类";
            this.MenuItem_DelCatagery.Click += new System.EventHandler(this.MenuItem_CatageryDel_Click);
            // 
            // MenuItem_AddFile
            // 
            this.MenuItem_AddFile.Name = "MenuItem_AddFile";
            this.MenuItem_AddFile.Size = new System.Drawing.Size(65, 20);
            this.MenuItem_AddFile.Text = "添加文件";
            this.MenuItem_AddFile.Click += new System.EventHandler(this.MenuItem_FileAdd_Click);
            // 
            // MenuItem_ModFile
            // 
            this.MenuItem_ModFile.Name = "MenuItem_ModFile";
            this.MenuItem_ModFile.Size = new System.Drawing.Size(65, 20);
            this.MenuItem_ModFile.Text = "修改文件";
            this.MenuItem_ModFile.Click += new System.EventHandler(this.MenuItem_FileMod_Click);
            // 
            // MenuItem_DelFile
            // 
            this.MenuItem_DelFile.Name = "MenuItem_DelFile";
            this.MenuItem_DelFile.Size = new System.Drawing.Size(65, 20);
            this.MenuItem_DelFile.Text = "删除文件";
            this.MenuItem_DelFile.Click += new System.EventHandler(this.MenuItem_FileDel_Click);
            // 
            // MenuItem_DownLoad
            // 
            this.MenuItem_DownLoad.Name = "MenuItem_DownLoad";
            this.MenuItem_DownLoad.Size = new System.Drawing.Size(65, 20);
            this.MenuItem_DownLoad.Text = "下载文件";
            this.MenuItem_DownLoad.Click += new System.EventHandler(this.MenuItem_FileDownLoad_Click);
            // 
            // Column_Name
            // 
            this.Column_Name.DataPropertyName = "Name";
            this.Column_Name.HeaderText = "名称";
            this.Column_Name.Name = "Column_Name";
            this.Column_Name.ReadOnly = true;
            // 
            // Column_SizeView
            // 
            this.Column_SizeView.DataPropertyName = "SizeView";
            this.Column_SizeView.HeaderText = "大小(KB)";
            this.Column_SizeView.Name = "Column_SizeView";
            this.Column_SizeView.ReadOnly = true;
            // 
            // Column_CreationDate
            // 
            this.Column_CreationDate.DataPropertyName = "CreationDate";
            this.Column_CreationDate.HeaderText = "创建日期";
            this.Column_CreationDate.Name = "Column_CreationDate";
            this.Column_CreationDate.ReadOnly = true;
            // 
            // Column_LastModificationDate
            // 
            this.Column_LastModificationDate.DataPropertyName = "LastModificationDate";
            this.Column_LastModificationDate.HeaderText = "修改日期";
            this.Column_LastModificationDate.Name = "Column_LastModificationDate";
            this.Column_LastModificationDate.ReadOnly = true;
            // 
            // Column_CreateUserName
            // 
            this.Column_CreateUserName.DataPropertyName = "CreateUserName";
            this.Column_CreateUserName.HeaderText = "创建用户";
            this.Column_CreateUserName.Name = "Column_CreateUserName";
            this.Column_CreateUserName.ReadOnly = true;
            // 
            // Column_Desc
            // 
            this.Column_Desc.DataPropertyName = "Desc";
            this.Column_Desc.HeaderText = "描述";
            this.Column_Desc.Name = "Column_Desc";
            this.Column_Desc.ReadOnly = true;
            // 
            // Form_TitleBlockManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(867, 459);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip_Block);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip_Block;
            this.Name = "Form_TitleBlockManage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "院标准图签管理";
            this.Load += new System.EventHandler(this.Form_CADDrawBlock_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip_Left.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Block)).EndInit();
            this.contextMenuStrip_Right.ResumeLayout(false);
            this.menuStrip_Block.ResumeLayout(false);
            this.menuStrip_Block.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The designer container that tracks the context menus and the image list for disposal.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView_Block;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ImageList imageList_Block;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Left;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AddCatagery;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_UpdateCatagery;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DeleteCatagery;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator_DirAndFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AddFile;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_AddCatagery;
        private System.Windows.Forms.MenuStrip menuStrip_Block;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ModCatagery;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_DelCatagery;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_AddFile;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ModFile;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_DelFile;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_DownLoad;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Right;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        /// <summary>
        /// Bound to the sorted view list by RefreshDataList. It is also the drag source for moving
        /// files into categories.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView_Block;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_SizeView;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_CreationDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_LastModificationDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_CreateUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Desc;

        #endregion
    }
}
