/*
 * Drives the title-block manager form through its private event handlers, called by name with
 * Ui.Call, and checks each change both in the form's tree and grid and at the service. Dialogs a
 * handler opens are answered by Ui.On callbacks registered before the call, and yes/no prompts by
 * strings queued in ui.Answers, so the queue must follow the order of the prompts. Tree nodes are
 * keyed by category ID, which Node uses to find them at any depth.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BaseFunction;
using WCF.CAD.Common;
using Xunit;

namespace Revit.Archive.Tests
{
    /// <summary>图签管理: the manager's own handlers, as its menus and the tree's drag and drop call them, against the MLS service.</summary>
    public class ManagerTests
    {
        static IMLSService Service
        {
            get { return ServiceHepler_CAD.MLSService; }
        }

        /// <summary>
        /// Searches every level of the tree; Single throws if the ID is missing or appears twice.
        /// </summary>
        static TreeNode Node(TreeView tree, int id)
        {
            return tree.Nodes.Find(id.ToString(), true).Single();
        }

        /// <summary>Drops what the drag carries on a tree node, as the tree's DragDrop event does.</summary>
        static void Drop(Form_TitleBlockManage form, TreeView tree, object dragged, TreeNode target, int sourceType)
        {
            // SourceType tells the drop handler what is dragged; these tests pass 1 for a grid row
            // and 0 for a tree node.
            form.SourceType = sourceType;
            // The drop point is in screen coordinates, two pixels into the target node and halfway
            // down it, as DragEventArgs carry it.
            System.Drawing.Point at = tree.PointToScreen(new System.Drawing.Point(target.Bounds.X + 2, target.Bounds.Y + target.Bounds.Height / 2));
            // Calls the private handler directly with a Move effect instead of a real mouse drag.
            Ui.Call(form, "treeView_Block_DragDrop", tree, new DragEventArgs(new DataObject(dragged), 1, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        static void Select(Form_TitleBlockManage form, TreeView tree, TreeNode node)
        {
            tree.SelectedNode = node;
            // The click handler loads the selected category's files into the grid; it is called
            // here with null event arguments.
            Ui.Call(form, "treeView_Block_NodeMouseClick", tree, null);
        }

        [Fact]
        public void ManagerKeepsCategoriesAndFilesAtTheService()
        {
            // A random suffix keeps the name unique, so Single finds only this run's category.
            string name = "测试分类" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string rfa = Path.Combine(Path.GetTempPath(), name + ".rfa");
            // These bytes are compared later with what the service stores and what a download
            // writes.
            File.WriteAllText(rfa, "Category=OST_TitleBlocks\nParam=Length|Double|0\n");
            string download = Path.Combine(Revit.AddinFolder, "示例标准图签", "测试图签.rfa");
            // A leftover download would make the first download ask about overwriting.
            if (File.Exists(download))
                File.Delete(download);
            using (Ui ui = new Ui())
            using (Form_TitleBlockManage form = new Form_TitleBlockManage())
            {
                form.Show();
                TreeView tree = Ui.Get<TreeView>(form, "treeView_Block");
                DataGridView grid = Ui.Get<DataGridView>(form, "dataGridView_Block");
                // Waits for the tree to fill before touching nodes.
                Assert.True(Ui.WaitFor(() => tree.Nodes.Count > 0));

                // With category 1 selected, the added category becomes its child.
                tree.SelectedNode = Node(tree, 1);
                ui.On<Form_AddCatagery>(f =>
                {
                    Ui.Get<TextBox>(f, "textBox_Name").Text = name;
                    Ui.Get<Button>(f, "button_OK").PerformClick();
                });
                Ui.Call(form, "MenuItem_CatageryAdd_Click", null, EventArgs.Empty);
                TitleBlockCategory added = Service.TitleBlockCategory_GetListAll().Single(c => c.Name == name);
                Assert.Equal(1, added.ParentID);
                TreeNode node = Node(tree, added.ID);

                tree.SelectedNode = node;
                ui.On<Form_AddCatagery>(f =>
                {
                    Ui.Get<TextBox>(f, "textBox_Name").Text = name + "改";
                    Ui.Get<Button>(f, "button_OK").PerformClick();
                });
                Ui.Call(form, "MenuItem_CatageryMod_Click", null, EventArgs.Empty);
                Assert.Equal(name + "改", node.Text);
                Assert.Equal(name + "改", Service.TitleBlockCategory_GetListAll().Single(c => c.ID == added.ID).Name);

                Select(form, tree, node);
                ui.On<Form_AddBlockFile>(f =>
                {
                    Ui.Get<TextBox>(f, "textBox_File").Text = rfa;
                    Ui.Get<TextBox>(f, "textBox_Name").Text = "测试图签";
                    Ui.Get<Button>(f, "button_OK").PerformClick();
                });
                Ui.Call(form, "MenuItem_FileAdd_Click", null, EventArgs.Empty);
                Assert.Equal(1, grid.RowCount);
                TitleBlockFile file = Service.TitleBlockFile_GetListByParentID(added.ID).Single();
                // The service returns the file's bytes unchanged.
                Assert.Equal(File.ReadAllBytes(rfa), file.DBFile.ToArray());

                ui.On<Form_AddBlockFile>(f =>
                {
                    Ui.Get<TextBox>(f, "textBox_Desc").Text = "横式加长";
                    Ui.Get<Button>(f, "button_OK").PerformClick();
                });
                Ui.Call(form, "MenuItem_FileMod_Click", null, EventArgs.Empty);
                Assert.Equal("横式加长", Service.TitleBlockFile_GetByID(file.ID).Desc);

                // The first download succeeds; the second finds the file present and asks, and the
                // queued No skips it, so both messages appear.
                Ui.Call(form, "MenuItem_FileDownLoad_Click", null, EventArgs.Empty);
                ui.Answers.Enqueue("No");
                Ui.Call(form, "MenuItem_FileDownLoad_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "已下载成功。", "文件已存在，是否重新需下载。" }, ui.Messages);
                Assert.Equal(File.ReadAllBytes(rfa), File.ReadAllBytes(download));

                // Dropping the grid row on category 3 moves the file there at the service.
                Drop(form, tree, grid.Rows[0], Node(tree, 3), 1);
                Assert.Equal(3, Service.TitleBlockFile_GetByID(file.ID).ParentID);
                // Dropping the category node on category 3 moves it in the tree and at the
                // service, which gives it the number 03.
                Drop(form, tree, node, Node(tree, 3), 0);
                Assert.Same(Node(tree, 3), node.Parent);
                TitleBlockCategory moved = Service.TitleBlockCategory_GetListAll().Single(c => c.ID == added.ID);
                Assert.Equal(3, moved.ParentID);
                Assert.Equal("03", moved.Number);

                Select(form, tree, Node(tree, 3));
                // Selects the moved file's row in category 3; the queued Yes confirms its
                // deletion.
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((TitleBlockFile)r.DataBoundItem).ID == file.ID).Cells[0];
                ui.Answers.Enqueue("Yes");
                Ui.Call(form, "MenuItem_FileDel_Click", null, EventArgs.Empty);
                Assert.Null(Service.TitleBlockFile_GetByID(file.ID));

                // A category below the top of the tree leaves the tree when deleted, so its parent can be deleted next.
                tree.SelectedNode = node;
                ui.On<Form_AddCatagery>(f =>
                {
                    Ui.Get<TextBox>(f, "textBox_Name").Text = name + "子";
                    Ui.Get<Button>(f, "button_OK").PerformClick();
                });
                // Adds a child under the moved category, then deletes it.
                Ui.Call(form, "MenuItem_CatageryAdd_Click", null, EventArgs.Empty);
                TitleBlockCategory child = Service.TitleBlockCategory_GetListAll().Single(c => c.Name == name + "子");
                Select(form, tree, Node(tree, child.ID));
                ui.Answers.Enqueue("Yes");
                Ui.Call(form, "MenuItem_CatageryDel_Click", null, EventArgs.Empty);
                Assert.Empty(tree.Nodes.Find(child.ID.ToString(), true));
                Assert.Empty(node.Nodes);

                // With its child gone, the emptied category can now be deleted.
                Select(form, tree, node);
                ui.Answers.Enqueue("Yes");
                Ui.Call(form, "MenuItem_CatageryDel_Click", null, EventArgs.Empty);
                Assert.DoesNotContain(Service.TitleBlockCategory_GetListAll(), c => c.ID == added.ID);
                Assert.Empty(tree.Nodes.Find(added.ID.ToString(), true));
            }
        }

        [Fact]
        public void ManagerRefusesToChangeRootsAndFullCategoriesAndSortsByHeader()
        {
            using (Ui ui = new Ui())
            using (Form_TitleBlockManage form = new Form_TitleBlockManage())
            {
                form.Show();
                TreeView tree = Ui.Get<TreeView>(form, "treeView_Block");
                DataGridView grid = Ui.Get<DataGridView>(form, "dataGridView_Block");
                Assert.True(Ui.WaitFor(() => tree.Nodes.Count > 0));

                // Category 1 is a root: modifying it is refused, and deleting it is refused
                // because it has children.
                Select(form, tree, Node(tree, 1));
                Ui.Call(form, "MenuItem_CatageryMod_Click", null, EventArgs.Empty);
                Ui.Call(form, "MenuItem_CatageryDel_Click", null, EventArgs.Empty);
                // Selected without a node click (keyboard): the refusal still sees this category's files.
                tree.SelectedNode = Node(tree, 2);
                // Category 2 holds files, so deletion is refused and the service still has it.
                Ui.Call(form, "MenuItem_CatageryDel_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "是根节点，不允许修改！", "当前节点有子节点，不能删除当前节点。", "当前节点有关联的图签数据，不能删除当前节点。" }, ui.Messages);
                Assert.Contains(Service.TitleBlockCategory_GetListAll(), c => c.ID == 2);

                // Sorting by Column_Name ascending then descending must move the first name to the
                // end.
                grid.Sort(grid.Columns["Column_Name"], ListSortDirection.Ascending);
                string first = grid.Rows[0].Cells["Column_Name"].Value.ToString();
                grid.Sort(grid.Columns["Column_Name"], ListSortDirection.Descending);
                Assert.Equal(first, grid.Rows[grid.RowCount - 1].Cells["Column_Name"].Value.ToString());
                Assert.NotEqual(first, grid.Rows[0].Cells["Column_Name"].Value.ToString());
            }
        }
    }
}
