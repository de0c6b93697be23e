// Stand-in for WebKit.NET's WebKit.DOM: the page's real elements, as the WebKitBrowser
// stand-in loaded them; writing an attribute changes the page and repaints it.
using System.Collections;
using System.Xml;

namespace WebKit.DOM
{
    public class Node
    {
        protected readonly WebKitBrowser browser;
        protected readonly XmlNode node;

        internal Node(WebKitBrowser browser, XmlNode node)
        {
            this.browser = browser;
            this.node = node;
        }
    }

    public class Element : Node
    {
        internal Element(WebKitBrowser browser, XmlElement element) : base(browser, element) { }

        public void SetAttribute(string name, string value)
        {
            ((XmlElement)node).SetAttribute(name, value);
            browser.Invalidate();
        }
    }

    public class Document : Node
    {
        internal Document(WebKitBrowser browser, XmlDocument document) : base(browser, document) { }

        /// <summary>
        /// Tag names match case-sensitively in this stub, as XmlDocument matches them, whereas the
        /// DOM of an HTML page matches HTML element names regardless of case.
        /// </summary>
        public NodeList GetElementsByTagName(string tagName)
        {
            return new NodeList(browser, ((XmlDocument)node).GetElementsByTagName(tagName));
        }

        public Element GetElementById(string id)
        {
            foreach (XmlElement element in ((XmlDocument)node).GetElementsByTagName("*"))
            {
                if (element.GetAttribute("id") == id) { return new Element(browser, element); }
            }
            return null;
        }
    }

    public class NodeList : IEnumerable
    {
        private readonly WebKitBrowser browser;
        private readonly XmlNodeList nodes;

        internal NodeList(WebKitBrowser browser, XmlNodeList nodes)
        {
            this.browser = browser;
            this.nodes = nodes;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (XmlElement element in nodes) { yield return new Element(browser, element); }
        }
    }
}
