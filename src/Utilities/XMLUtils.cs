/*
 * Wraps System.Xml lookups so callers can load a document, select elements or attributes by XPath,
 * and read their text as string, bool, int or float. Numeric and boolean parsing is handed to
 * ConvertUtils. Missing elements and attributes read as empty strings before conversion, and small
 * builders assemble XPath steps and attribute predicates.
 */
using TeldeVik.Objects;
using System;
using System.Windows.Forms;
using System.Xml;

namespace TeldeVik.Utilities
{
    public static class XMLUtils
    {
        #region Convenience Methods

        public static XmlDocument GetXmlDocByPath(string xmlPathName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlPathName);
            return xmlDoc;
        }
        public static XmlNodeList GetXmlNodeList (XmlElement pParent, string xPath)
        {
            return pParent.SelectNodes(xPath);
        }
        public static int GetTotalNodeCount(XmlElement pParent, string xPath)
        {
            // The path is made to start with "//", which XPath evaluates from the document root,
            // so the count covers matches anywhere in the document, not only under pParent.
            string path = GetAbsoultePath(xPath);
            return GetXmlNodeList(pParent, path).Count;
        }
        public static XmlElement GetXmlElemet(XmlElement pParent, string xPath)
        {
            // A match that is not an element, such as an attribute or text node, becomes null.
            return pParent.SelectSingleNode(xPath) as XmlElement;
        }
        public static string GetXmlElemetValue(XmlElement pParent, string xPath)
        {
            string value = string.Empty;
            XmlElement pElement = GetXmlElemet(pParent, xPath);
            if (pElement != null)
            {
                value = pElement.InnerText;
            }
            return value;
        }
        public static bool GetXmlElemetBooleanValue(XmlElement pParent, string xPath)
        {
            return ConvertUtils.ToBoolean(GetXmlElemetValue(pParent, xPath));
        }
        public static int GetXmlElemetIntValue(XmlElement pParent, string xPath)
        {
            return ConvertUtils.ToInt(GetXmlElemetValue(pParent, xPath), false);
        }
        public static Single GetXmlElemetFloatValue(XmlElement pParent, string xPath)
        {
            return ConvertUtils.ToFloat(GetXmlElemetValue(pParent, xPath));
        }

        public static XmlAttribute GetAttribute(XmlElement pElement, string attribName)
        {
            return pElement.Attributes.GetNamedItem(attribName) as XmlAttribute;
        }

        public static string GetAttributeValue(XmlElement pElement, string attribName)
        {
            // XmlElement.GetAttribute returns an empty string for a missing attribute, whereas
            // GetAttribute above returns null.
            return pElement.GetAttribute(attribName);
        }

        public static int GetAttributeIntValue(XmlElement pElement, string attribName)
        {
            return ConvertUtils.ToInt(GetAttributeValue(pElement, attribName), false);
        }

        public static Single GetAttributeFloatValue(XmlElement pElement, string attribName)
        {
            return ConvertUtils.ToFloat(GetAttributeValue(pElement, attribName));
        }

        public static bool GetAttributeBooleanValue(XmlElement pElement, string attribName)
        {
            return ConvertUtils.ToBoolean(GetAttributeValue(pElement, attribName));
        }

        /// <summary>
        /// "//a" is returned as is, "/a" becomes "//a", and "a" becomes "//a".
        /// </summary>
        public static string GetAbsoultePath(string path)
        {
            // this means that the path is ready
            if (path.StartsWith("//"))
            {
                return path;
            }
            // almost ready
            else if (path.StartsWith("/"))
            {
                return "/" + path;
            }
            // needs to be created
            return "//" + path;
        }

        public static string GetXPathByNames(params string[] names)
        {
            string path = string.Empty;
            foreach (string step in names)
            {
                // An empty step leaves the path empty so the next one starts it: ("a","b") gives
                // "a/b", and ("","b") gives "b".
                if (path == string.Empty)
                {
                    path = step;
                }
                else
                {
                    path = path + "/" + step;
                }
            }
            return path;
        }

        public static string GetXPathByAttribute(string name, string value)
        {
            // Produces only a predicate, such as "[@id='x']" for ("id","x"), to be appended to a
            // step name.
            return string.Format("[@{0}='{1}']", name, value);
        }
        #endregion

    }
}
