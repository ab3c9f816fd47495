/*
 * Searches a WinForms tree depth-first in pre-order, either for the node whose Tag equals an
 * integer id or for nodes whose text contains a string, ignoring case. To step through text
 * matches, the caller passes back a PreviousSearch holding the text and the last match's Tag. One
 * SearchState, shared by ref across the recursion, lets any level end the whole walk.
 */
using System;
using System.Windows.Forms;

namespace Telrino.OnTime.UserInterface
{
    public static class TreeViewSearcher
    {
        /// <summary>
        /// Checks each node before its children, and every Tag is cast to int, so each node must
        /// hold one.
        /// </summary>
        private static TreeNode FindNodeById(TreeNodeCollection nodes, int id)
        {
            foreach (TreeNode node in nodes)
            {
                if ((int)node.Tag == id)
                    return node;
                TreeNode match = FindNodeById(node.Nodes, id);
                if (match != null)
                    return match;
            }
            return null;
        }

        public static TreeNode FindById(TreeView treeView, int id)
        {
            if (treeView == null || treeView.Nodes.Count == 0)
                return null;
            return FindNodeById(treeView.Nodes, id);
        }

        private struct SearchState
        {
            public TreeNode Match;
            public bool FinalMatch;
            public bool PastPreviousMatch;
        }

        public struct PreviousSearch
        {
            public string SearchValue;
            public int? MatchTag;

            public static PreviousSearch Empty
            {
                get { return new PreviousSearch(); }
            }
        }

        /// <summary>
        /// Match first takes the earliest hit as a wrap-around result, and once the node tagged
        /// previousMatchTag is passed, the next hit replaces it and ends the walk. With hits tagged
        /// 1, 2 and 3 and previous 3, no later hit exists, so the node tagged 1 is returned.
        /// </summary>
        private static void FindNextNodeByText(TreeNodeCollection nodes, string searchValue, int? previousMatchTag, ref SearchState state)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text.IndexOf(searchValue, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    if (state.Match == null || state.PastPreviousMatch)
                    {
                        state.Match = node;
                        //if no previous match, or we are looking for the next one
                        if (previousMatchTag == null || state.PastPreviousMatch)
                        {
                            state.FinalMatch = true;
                            break;
                        }
                    }
                    // Runs after the assignment, so when the first hit is itself the previous
                    // match, the following hit is still taken.
                    if (previousMatchTag != null && previousMatchTag.Value == (int)node.Tag)
                        state.PastPreviousMatch = true;

                }
                if (node.Nodes.Count > 0)
                {
                    FindNextNodeByText(node.Nodes, searchValue, previousMatchTag, ref state);
                    if (state.FinalMatch)
                        break;
                }
            }
        }

        public static TreeNode FindByText(TreeView treeView, string searchValue)
        {
            return FindNextByText(treeView, searchValue, PreviousSearch.Empty);
        }

        public static TreeNode FindNextByText(TreeView treeView, string searchValue, PreviousSearch previousSearch)
        {
            if (treeView == null || string.IsNullOrEmpty(searchValue) || treeView.Nodes.Count == 0)
                return null;
            int? previousMatchTag = null;
            // A changed search text drops the old tag, so the search restarts from the top.
            if (previousSearch.MatchTag != null && searchValue.Equals(previousSearch.SearchValue, StringComparison.OrdinalIgnoreCase))
                previousMatchTag = previousSearch.MatchTag;
            SearchState state = new SearchState();
            FindNextNodeByText(treeView.Nodes, searchValue, previousMatchTag, ref state);
            return state.Match;
        }
    }
}
