/*
 * Lists every device from a LittleMasterFileData as a checkable top-level node in an AdvTree, with
 * read-only detail rows and one editable operator name row under each node. Ticking a node or the
 * Select All box sets the Enable flag of the device whose list position is stored in the node's
 * Name. Editing the operator name writes the name back into the device and the file data, then
 * asks LMView to refresh table captions. The Update button rebuilds and shows the tables through
 * LMView only when at least one device is enabled. Positions stored in control names index
 * getLMDevices(), so that list must keep its order and size while the panel exists.
 */
#region using

using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;

#endregion

namespace LMView
{
    public class OfflinePanel : Panel
    {
        #region Members and properties

        /// <summary>
        /// Owner view that rebuilds and shows the data tables and refreshes their captions.
        /// </summary>
        private LMView lmView;
        /// <summary>
        /// Shared device data; every handler reads and writes device state through it, so no
        /// separate selection copy is kept here.
        /// </summary>
        private LittleMasterFileData objLittleMasterFileData;

        private DevComponents.AdvTree.AdvTree advTree;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.ButtonX btnUpdate;
        private CheckBox chkAllDevice;
        private Panel labelPanel = new Panel();

        #endregion
        public OfflinePanel(SplitContainer sc, LMView lmView, LittleMasterFileData littleMasterFileData)
        {
            // intialization
            this.lmView = lmView;
            this.objLittleMasterFileData = littleMasterFileData;
            // The panel and all child sizes follow the left split pane, measured once here, so
            // later pane resizes do not resize the children.
            this.SetBounds(0, 0, sc.Panel1.Width, sc.Panel1.Height);

            chkAllDevice = new CheckBox();
            chkAllDevice.Location = new Point(20, 5);
            chkAllDevice.Name = "chkAllDevice";
            chkAllDevice.Text = "Select All";
            // Set before the handler is attached, so the initial tick does not run
            // chkAllDevice_Clicked or change any device's Enable flag.
            chkAllDevice.Checked = true;
            chkAllDevice.Size = new Size(sc.Panel1.Width - 40, 20);
            chkAllDevice.CheckedChanged += new System.EventHandler(chkAllDevice_Clicked);
            this.Controls.Add(chkAllDevice);

            advTree = new DevComponents.AdvTree.AdvTree();
            nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            elementStyle1 = new DevComponents.DotNetBar.ElementStyle();

            this.advTree.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTree.AllowDrop = true;
            this.advTree.BackColor = this.BackColor;
            this.advTree.BackgroundStyle.Class = "TreeBorderKey";
            this.advTree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.advTree.Location = new System.Drawing.Point(20, 30);
            this.advTree.Name = "advTree";
            this.advTree.NodesConnector = this.nodeConnector1;
            this.advTree.NodeStyle = this.elementStyle1;
            this.advTree.PathSeparator = ";";
            // The 80 pixels left over hold the checkbox above and the button below. For example, a
            // pane 600 high gives a tree 520 high spanning y 30 to 550.
            this.advTree.Size = new System.Drawing.Size(sc.Panel1.Width - 40, sc.Panel1.Height - 80);
            this.advTree.Styles.Add(this.elementStyle1);
            this.advTree.TabIndex = 64;
            this.advTree.Text = "advTree1";
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            this.elementStyle1.Class = "";
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;

            this.btnUpdate = new DevComponents.DotNetBar.ButtonX();
            // The tree starts at y 30, so this puts the button 10 pixels below the tree's bottom
            // edge (560 in the 600 example).
            this.btnUpdate.Location = new System.Drawing.Point(20, this.advTree.Height + 40);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(sc.Panel1.Width - 40, 25);
            this.btnUpdate.TabIndex = 11;
            this.btnUpdate.Text = "&Update";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.Controls.Add(this.btnUpdate);
            // advTree
            List<LMDevice> list = littleMasterFileData.getLMDevices();
            for (int j = 0; j < list.Count; j++)
            {
                LMDevice lmDevice = list[j];

                DevComponents.AdvTree.Node nodeStage = new Node(lmDevice.SerialNumber);
                nodeStage.CheckBoxVisible = true;
                nodeStage.Checked = true;
                // The list position is stored as text so the click and Select All handlers can
                // parse it back and index getLMDevices().
                nodeStage.Name = j.ToString();
                // Only top-level device nodes get this handler. Clicks on their detail rows do not
                // change selection.
                nodeStage.NodeClick += new System.EventHandler(this.nodeStage_NodeClick);
                this.advTree.Nodes.Add(nodeStage);

                // Each detail row is a three-cell label, separator and value row built by getNode,
                // with read-only text.
                DevComponents.AdvTree.Node nodeSerial = getNode("Serial No.", lmDevice.SerialNumber);
                nodeStage.Nodes.Add(nodeSerial);

                DevComponents.AdvTree.Node nodeProduct = getNode("Product No.", lmDevice.ProductCode);
                nodeStage.Nodes.Add(nodeProduct);

                DevComponents.AdvTree.Node nodeVersion = getNode("Version No.", lmDevice.VersionNumber);
                nodeStage.Nodes.Add(nodeVersion);
                #region Stage Options

                // This row is built inline instead of through getNode because its value box must
                // be editable and carry the device index.
                TextBoxX txtBoxType = new DevComponents.DotNetBar.Controls.TextBoxX();
                txtBoxType.Height = 10;
                txtBoxType.Width = 60;
                txtBoxType.Text = "ID Name";
                txtBoxType.ReadOnly = true;
                txtBoxType.TextAlign = HorizontalAlignment.Left;
                txtBoxType.Font = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
                Cell c1Type = new DevComponents.AdvTree.Cell();
                c1Type.HostedControl = txtBoxType;

                TextBoxX txtBoxSign = new DevComponents.DotNetBar.Controls.TextBoxX();
                txtBoxSign.Height = 10;
                txtBoxSign.Width = 10;
                txtBoxSign.Text = " : ";
                txtBoxSign.ReadOnly = true;
                txtBoxSign.TextAlign = HorizontalAlignment.Left;
                txtBoxSign.Font = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
                Cell c1Sign = new DevComponents.AdvTree.Cell();
                c1Sign.HostedControl = txtBoxSign;

                TextBoxX txtBoxOption = new DevComponents.DotNetBar.Controls.TextBoxX();
                txtBoxOption.Height = 10;
                txtBoxOption.Width = 60;
                // Same index as the node Name; txtBoxID_TextChanged parses it to find the device
                // to update.
                txtBoxOption.Name = j.ToString();
                txtBoxOption.Text = lmDevice.BatchConfiguration.getOperatorName();
                txtBoxOption.ReadOnly = false;
                txtBoxOption.Font = new System.Drawing.Font("Arial", 8, FontStyle.Regular);
                // Attached after Text is set, so filling in the stored name does not trigger an
                // update or a caption refresh.
                txtBoxOption.TextChanged += new System.EventHandler(txtBoxID_TextChanged);
                Cell c1Option = new DevComponents.AdvTree.Cell();
                c1Option.HostedControl = txtBoxOption;

                DevComponents.AdvTree.Node nodeBatchID0 = new DevComponents.AdvTree.Node();
                nodeBatchID0.Cells.Add(c1Type);
                nodeBatchID0.Cells.Add(c1Sign);
                nodeBatchID0.Cells.Add(c1Option);

                nodeStage.Nodes.Add(nodeBatchID0);
                #endregion
            }
            // advTree
            this.Controls.Add(this.advTree);
        }
        #region Node Gathering
        #region Root Node
        /// <summary>
        /// Builds a detail row of three hosted text boxes: a bold read-only label, a bold " : "
        /// separator and a read-only value. The caller adds the row under a device node.
        /// </summary>
        private DevComponents.AdvTree.Node getNode(string sType, string sValue)
        {
            TextBoxX txtBoxType = new DevComponents.DotNetBar.Controls.TextBoxX();
            txtBoxType.Height = 10;
            txtBoxType.Width = 60;
            txtBoxType.Text = sType;
            txtBoxType.ReadOnly = true;
            txtBoxType.TextAlign = HorizontalAlignment.Left;
            txtBoxType.Font = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
            Cell c1Type = new DevComponents.AdvTree.Cell();
            c1Type.HostedControl = txtBoxType;

            TextBoxX txtBoxSign = new DevComponents.DotNetBar.Controls.TextBoxX();
            txtBoxSign.Height = 10;
            txtBoxSign.Width = 10;
            txtBoxSign.Text = " : ";
            txtBoxSign.ReadOnly = true;
            txtBoxSign.TextAlign = HorizontalAlignment.Left;
            txtBoxSign.Font = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
            Cell c1Sign = new DevComponents.AdvTree.Cell();
            c1Sign.HostedControl = txtBoxSign;

            TextBoxX txtBoxOption = new DevComponents.DotNetBar.Controls.TextBoxX();
            txtBoxOption.Height = 10;
            txtBoxOption.Width = 60;
            txtBoxOption.Text = sValue;
            txtBoxOption.ReadOnly = true;
            txtBoxOption.Font = new System.Drawing.Font("Arial", 8, FontStyle.Regular);
            Cell c1Option = new DevComponents.AdvTree.Cell();
            c1Option.HostedControl = txtBoxOption;

            DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node();
            node.Cells.Add(c1Type);
            node.Cells.Add(c1Sign);
            node.Cells.Add(c1Option);

            return node;
        }
        #endregion
        #endregion
        #region Events
        #region TextBoxX
        /// <summary>
        /// Runs on every text change, including each keystroke, so the device, the shared name and
        /// the captions stay in step with the box.
        /// </summary>
        private void txtBoxID_TextChanged(object obj, System.EventArgs args)
        {
            TextBoxX txtBoxU = (TextBoxX)obj;
            // The sender's Name holds the device's list index set in the constructor.
            int deviceID = int.Parse(txtBoxU.Name);
            string text = txtBoxU.Text;
            // Trailing spaces are trimmed before storing. Leading spaces are kept.
            this.objLittleMasterFileData.getLMDevices()[deviceID].BatchConfiguration.setOperatorName(text.TrimEnd(' '));
            // The file-wide operator name takes the last edited device's value, whichever device
            // that is.
            this.objLittleMasterFileData.operatorName = text.TrimEnd(' ');
            // Refreshes the table captions so they show the new name right away.
            this.lmView.updateCaptionOfDataTables();
        }
        #endregion
        #region nodeStage
        private void nodeStage_NodeClick(object obj, System.EventArgs args)
        {
            DevComponents.AdvTree.Node nd = (DevComponents.AdvTree.Node)obj;
            int deviceID = int.Parse(nd.Name);
            // Read after the click has toggled the box, so this is the node's new state.
            bool check = nd.Checked;

            // Blocks unchecking the only enabled device. For example, if A is enabled and B is
            // disabled, unchecking A gives a count of 1, check false and A enabled, so the message
            // shows and A is ticked again. Unchecking B gives B.Enable false, so the else branch
            // runs instead.
            if (objLittleMasterFileData.getEnableLMDevices().Count == 1 && (!check) && objLittleMasterFileData.getLMDevices()[deviceID].Enable)
            {
                MyMessageBox.ShowBox("At least one device selection required for tabular data.", "Device Select",
                               MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                nd.Checked = true;
            }
            else
                objLittleMasterFileData.getLMDevices()[deviceID].Enable = check;
        }

        #endregion
        #region btnUpdate
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // Select All can disable every device, because it skips the per-node rule, so this
            // check runs again before the tables are built.
            if (objLittleMasterFileData.getEnableLMDevices().Count == 0)
            {
                MyMessageBox.ShowBox("At least one device selection required for tabular data.", "Update Data",
                               MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            }
            else
            {
                // The order matters: tables are created from the enabled devices, then filled,
                // then shown.
                lmView.initDataTables(objLittleMasterFileData);
                lmView.loadDataTables();
                lmView.showBatchData(true);
            }
        }
        #endregion
        #region chkAllDevice
        /// <summary>
        /// Applies the box state to every top-level device node and its device. Unlike
        /// nodeStage_NodeClick, it does not keep one device enabled, so clearing it can leave no
        /// device selected until Update reports it.
        /// </summary>
        private void chkAllDevice_Clicked(object sender, System.EventArgs e)
        {
            foreach (DevComponents.AdvTree.Node nd in this.advTree.Nodes)
            {
                nd.Checked = chkAllDevice.Checked;
                // Parses the same index stored in each node's Name when the node was built.
                int deviceID = int.Parse(nd.Name);
                this.objLittleMasterFileData.getLMDevices()[deviceID].Enable = chkAllDevice.Checked;
            }
        }
        #endregion
        #endregion
    }
}
