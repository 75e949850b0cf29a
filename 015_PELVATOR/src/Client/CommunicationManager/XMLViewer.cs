using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace XMLViewer
{
    /// <summary>
    /// Ansicht eines XML-Dokuments als Baum (WPF, TreeView): Elemente mit ihren Attributen, darunter Kinder und Texte.
    /// FormOrderReport zeigt sie in seinem ElementHost; die Umwandlung in ein UIElement baut den Baum. Die Klasse selbst
    /// hängt nicht von WPF ab (unter Mono gibt es WPF nicht: dort scheitert erst das Anzeigen).
    /// </summary>
    public class XMLViewer
    {
        /// <summary>Das angezeigte Dokument</summary>
        public XmlDocument xmlDocument;

        public static explicit operator UIElement(XMLViewer viewer)
        {
            TreeView tree = new TreeView();
            if (viewer.xmlDocument != null && viewer.xmlDocument.DocumentElement != null)
            {
                tree.Items.Add(CreateItem(viewer.xmlDocument.DocumentElement));
            }
            return tree;
        }

        private static TreeViewItem CreateItem(XmlNode node)
        {
            TreeViewItem item = new TreeViewItem { IsExpanded = true };
            if (node.NodeType != XmlNodeType.Element)
            {
                item.Header = node.Value;
                return item;
            }

            System.Text.StringBuilder header = new System.Text.StringBuilder("<").Append(node.Name);
            foreach (XmlAttribute attribute in node.Attributes)
            {
                header.Append(' ').Append(attribute.Name).Append("=\"").Append(attribute.Value).Append('"');
            }
            header.Append('>');
            item.Header = header.ToString();

            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element || child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.CDATA)
                {
                    item.Items.Add(CreateItem(child));
                }
            }
            return item;
        }
    }
}
