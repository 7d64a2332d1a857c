/*
 * Holds two static helper classes: StringUtils, with null-tolerant comparisons and substring
 * trimming around marker strings, and UIUtils, with the WinForms side of the program. UIUtils
 * shows message boxes titled with Globals.g_msgTitle and builds a TreeView from a ProductList by
 * recursing through each product's Children. It also unchecks the descendants of unchecked nodes,
 * tests whether any top-level node is checked, and switches the current thread's culture.
 */
using TeldeVik.Objects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace TeldeVik.Utilities
{
    public static class StringUtils
    {
        /// <summary>
        /// Comparison ignores case, but null, empty or whitespace-only input on either side returns
        /// false, so two empty strings are not equal.
        /// </summary>
        public static bool StringEqual(string s1, string s2)
        {
            if (StringValid(s1) && StringValid(s2))
            {
                return string.Compare(s1, s2, true) == 0;
            }
            return false;
        }

        public static bool StringValid(string s)
        {
            return s != null && s.Trim().Length > 0;
        }

        public static bool StringContains(string str1, string str2)
        {
            if (StringValid(str1) && StringValid(str2))
            {
                // Both sides are lowered using the current culture, so "ABC" contains "b".
                int index = str1.ToLower().IndexOf(str2.ToLower());
                return index > -1;
            }
            return false;
        }

        public static string DoubleQuoteString(string s)
        {
            if (s == null) s = string.Empty;
            return "\"" + s + "\"";
        }
        /// <summary>
        /// Only a literal space triggers quoting, so "my file" comes back wrapped in double quotes
        /// while tabs are left alone; a null input throws here rather than being quoted.
        /// </summary>
        public static string EscapeSpace(string input)
        {
            if (input.IndexOf(' ') > -1)
            {
                return DoubleQuoteString(input);
            }
            return input;
        }

        /// <summary>
        /// Removes Strings up to an inclusive/exclusive string
        /// </summary>
        /// <param name="strInput"></param>
        /// <param name="searchString"></param>
        /// <param name="inclusive"></param>
        /// <returns></returns>
        public static string RemoveStringBefore(string strInput, string searchString, bool inclusive = true)
        {
            // Uses the first match: with "a=b=c" and "=", the inclusive result is "b=c" and the
            // exclusive one "=b=c". No match returns the input unchanged.
            int loc = strInput.IndexOf(searchString);
            if (loc > -1)
            {
                if (inclusive)
                {
                    loc += searchString.Length;
                }
                return strInput.Substring(loc);
            }
            return strInput;
        }
        /// <summary>
        /// Removes Strings after an inclusive/exclusive string
        /// </summary>
        /// <param name="strInput"></param>
        /// <param name="searchString"></param>
        /// <param name="inclusive"></param>
        /// <returns></returns>
        public static string RemoveStringAfter(string strInput, string searchString, bool inclusive = true)
        {
            // Uses the last match: with "a=b=c" and "=", the inclusive result is "a=b" and the
            // exclusive one keeps the marker, giving "a=b=".
            int loc = strInput.LastIndexOf(searchString);
            if (loc > -1)
            {
                if (!inclusive)
                {
                    loc += searchString.Length;
                }
                return strInput.Substring(0, loc);
            }
            return strInput;
        }
        /// <summary>
        /// Remove all characters after and before a given string
        /// </summary>
        /// <param name="strInput"></param>
        /// <param name="strBefore"></param>
        /// <param name="strAfter"></param>
        /// <param name="inclusive"></param>
        /// <returns></returns>
        public static string GetStringBetween(string strInput, string strBefore, string strAfter, bool inclusive = false)
        {
            // Each marker is optional: if strBefore is absent, trimming starts at the beginning,
            // and strAfter is searched only in the text left after strBefore. With "k=(v)", "("
            // and ")", the default gives "v" and inclusive gives "(v)".
            int loc = strInput.IndexOf(strBefore);
            if (loc > -1)
            {
                if (!inclusive)
                {
                    loc += strBefore.Length;
                }
                strInput = strInput.Substring(loc);
            }
            loc = strInput.IndexOf(strAfter);
            if (loc > -1)
            {
                if (inclusive)
                {
                    loc += strAfter.Length;
                }
                strInput = strInput.Substring(0, loc);
            }
            return strInput;
        }

    }


    internal static class UIUtils
    {
        #region Message Boxes

        /// <summary>
        /// Show dialog box with message
        /// </summary>
        /// <param name="msg"></param>
        internal static void ShowMessage(string msg)
        {
            MessageBox.Show(msg, Globals.g_msgTitle, MessageBoxButtons.OK);

        }

        /// <summary>
        /// Continue with install
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal static bool ShowQuestion(string msg)
        {
            if (MessageBox.Show(msg, Globals.g_msgTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Setup the child and parent nodes of the tree view
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="list"></param>
        internal static void SetupTreeView(TreeView tree, ProductList list)
        {
            // A null or empty list adds nothing, and existing nodes are not cleared, so a second
            // call appends another copy. Each node's Tag holds its Product so handlers can read it
            // back.
            if (list != null && list.Count > 0)
            {
                foreach (Product p in list.List)
                {
                    TreeNode node = new TreeNode();
                    node.Text = p.DisplayName;
                    node.Tag = p;
                    tree.Nodes.Add(node);
                    if (p.Children.Count > 0)
                    {
                        foreach (Product c in p.Children.List)
                        {
                            AddNode(node, c);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Recursive add child nodes
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="prod"></param>
        private static void AddNode(TreeNode parent, Product prod)
        {
            // Recurses once per level of Children, giving each product a node under its parent
            // with the product in Tag.
            TreeNode node = new TreeNode();
            node.Text = prod.DisplayName;
            node.Tag = prod;
            parent.Nodes.Add(node);
            if (prod.Children.Count > 0)
            {
                foreach (Product p in prod.Children.List)
                {
                    AddNode(node, p);
                }
            }
        }

        /// <summary>
        /// Check that the child nodes are checked recursively
        /// </summary>
        /// <param name="node"></param>
        internal static void CheckNode(TreeNode node)
        {
            // Only unchecking cascades: an unchecked node clears every descendant, while checking
            // a node leaves its children as they are. Setting Checked here can raise the
            // TreeView's check events for each child.
            if (!node.Checked)
            {
                foreach (TreeNode n in node.Nodes)
                {
                    n.Checked = false;
                    CheckNode(n);
                }
            }
        }

        /// <summary>
        /// Turn the user interface to the language that was evaluated from Locale OR Requested
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        internal static bool SetUICulture(string culture)
        {
            try
            {
                // Sets both the UI culture (resource lookup) and the formatting culture, for the
                // calling thread only; an empty or whitespace name returns false.
                if (StringUtils.StringValid(culture))
                {
                    CultureInfo ci = new CultureInfo(culture);
                    System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
                    System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                // An unknown culture name throws above; the error is shown only when
                // Globals.g_debugging is set, and false is returned.
                if (Globals.g_debugging)
                {
                    ShowMessage("Failed to set culture, error = " + ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Checks to see if the tree has checked the items
        /// </summary>
        /// <param name="tree"></param>
        /// <returns></returns>
        internal static bool TreeChacked(TreeView tree)
        {
            // Only top-level nodes are examined; a checked child under an unchecked parent does
            // not count.
            foreach (TreeNode node in tree.Nodes)
            {
                if (node.Checked)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
