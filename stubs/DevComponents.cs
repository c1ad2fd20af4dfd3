// Stand-in for the DevComponents DotNetBar control suite (a commercial library that can't be had here).
// Built on the standard Windows Forms controls, with only the members LMView uses.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eCornerType { Square }
    public enum eBorderType { SingleLine }
    public enum eDotNetBarStyle { StyleManagerControlled }
    public enum eColorSchemePart { PanelBackground, PanelBackground2, PanelBorder, PanelText }

    public class ButtonX : Button { }

    public class ElementStyle
    {
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
        public string Name { get; set; }
        public Color TextColor { get; set; }
    }

    public class ColorPart
    {
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class PanelStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorPart BackColor1 { get; } = new ColorPart();
        public ColorPart BackColor2 { get; } = new ColorPart();
        public ColorPart BorderColor { get; } = new ColorPart();
        public ColorPart ForeColor { get; } = new ColorPart();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
    }

    /// <summary>
    /// CanvasColor, ColorSchemeStyle and Style are only stored here, and the panel paints as a
    /// plain Panel. DotNetBar's PanelEx, by contrast, paints its background, border and text from
    /// them.
    /// </summary>
    public class PanelEx : Panel
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public PanelStyle Style { get; } = new PanelStyle();
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class DataGridViewX : DataGridView
    {
        public bool HighlightSelectedColumnHeaders { get; set; }
    }

    public class TextBoxX : TextBox { }
}

namespace DevComponents.AdvTree
{
    using DevComponents.DotNetBar;

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    public class Cell
    {
        public Control HostedControl { get; set; }
    }

    public class NodeCollection : Collection<Node>
    {
        private readonly Node owner;
        private readonly AdvTree tree;
        internal NodeCollection(Node owner, AdvTree tree) { this.owner = owner; this.tree = tree; }

        protected override void InsertItem(int index, Node item)
        {
            item.Parent = owner;
            item.Tree = tree;
            base.InsertItem(index, item);
            AdvTree t = tree ?? owner?.Tree;
            if (t != null) t.Arrange();
        }
    }

    /// <summary>A tree node: a check box for a root node, or a row of hosted controls.</summary>
    public class Node
    {
        private readonly CheckBox box = new CheckBox();
        internal Node Parent;
        private AdvTree tree;

        public Node() : this("") { }
        public Node(string text)
        {
            box.Text = text;
            box.AutoSize = true;
            box.Click += (s, e) => NodeClick?.Invoke(this, e);
            Nodes = new NodeCollection(this, null);
        }

        internal AdvTree Tree { get { return tree ?? Parent?.Tree; } set { tree = value; } }
        internal CheckBox Box { get { return box; } }

        public event System.EventHandler NodeClick;
        public string Name { get; set; }
        public string Text { get { return box.Text; } }
        public bool CheckBoxVisible { get; set; }
        public bool Checked { get { return box.Checked; } set { box.Checked = value; } }
        public List<Cell> Cells { get; } = new List<Cell>();
        public NodeCollection Nodes { get; }
    }

    /// <summary>The tree: every node on its own line, children indented under their parent.</summary>
    public class AdvTree : Panel
    {
        public AdvTree()
        {
            AutoScroll = true;
            Nodes = new NodeCollection(null, this);
        }

        public NodeCollection Nodes { get; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public NodeConnector NodesConnector { get; set; }
        public ElementStyle NodeStyle { get; set; }
        public string PathSeparator { get; set; }
        public List<ElementStyle> Styles { get; } = new List<ElementStyle>();

        /// <summary>
        /// Every node is laid out again as real controls on each insert, always expanded and with
        /// no connector lines. NodesConnector and NodeStyle are stored but unused, unlike
        /// DotNetBar's AdvTree, which draws its nodes itself and can collapse them.
        /// </summary>
        internal void Arrange()
        {
            SuspendLayout();
            Controls.Clear();
            int y = 0;
            foreach (Node node in Nodes)
                y = Place(node, 0, y);
            ResumeLayout();
        }

        private int Place(Node node, int x, int y)
        {
            if (node.Cells.Count == 0)
            {
                node.Box.Location = new Point(x, y);
                node.Box.AutoCheck = node.CheckBoxVisible;
                Controls.Add(node.Box);
            }
            int cx = x;
            foreach (Cell cell in node.Cells)
            {
                cell.HostedControl.Location = new Point(cx, y);
                Controls.Add(cell.HostedControl);
                cx += cell.HostedControl.Width + 2;
            }
            y += 24;
            foreach (Node child in node.Nodes)
                y = Place(child, x + 16, y);
            return y;
        }
    }
}
