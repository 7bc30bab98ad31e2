/*
 * Dialog that lists the files under a game's or a mod's resources or database folder as a tree and
 * returns the chosen file's path relative to that folder. The constructor fills the tree through
 * CollectResources. CollectResources walks the disk with ProcessDirectory, prunes folders that
 * hold no matching file when asked to, then reapplies any selection target and expands nodes.
 * Callers adjust it with SetSelected, SetAutoExpand, SetViewerMode or SetImages, and most of these
 * act on later CollectResources calls or on the buttons. Once the dialog closes, GetResourcePath
 * returns the live selection or, failing that, the Tag that treeResources_AfterSelect recorded.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Common
{
    public partial class FormResourcePicker : Form
    {
        /// <summary>
        /// File glob handed to DirectoryInfo.GetFiles. Folders are listed whether or not they match
        /// it.
        /// </summary>
        private string pattern;
        /// <summary>
        /// When true, each top-level ProcessDirectory call removes every folder that has no
        /// matching file anywhere beneath it.
        /// </summary>
        private bool smart;
        /// <summary>
        /// Last path passed to SetSelected, kept so that each CollectResources call can select it
        /// again in the grown tree.
        /// </summary>
        private string selectionTarget;
        /// <summary>
        /// Read only by CollectResources, so SetAutoExpand affects the calls made after it and not
        /// the constructor's.
        /// </summary>
        private bool autoExpand;
        /// <summary>
        /// In viewer mode Okay stays enabled whatever is selected, because
        /// treeResources_AfterSelect skips its toggling.
        /// </summary>
        private bool viewerMode;
        /// <summary>
        /// The Tag of the last selected node: Mono clears the tree's selection when the dialog
        /// closes, before the caller asks for the path.
        /// </summary>
        private string selectedPath = "";

        public void CollectResources(string path, bool mod)
        {
            // An empty path returns before anything else, so this call reapplies neither the
            // selection nor the expansion.
            if (path == "")
            {
                return;
            }

            DirectoryInfo root = new DirectoryInfo(path);
            // A missing folder adds nothing, but the selection and expansion below still run.
            if (root.Exists)
            {
                // With mod true, nodes of the same name are reused, so mod content merges into the
                // base tree instead of duplicating its folders.
                ProcessDirectory(path, root, null, mod);
            }

            // The target is applied again to the tree collected so far. The constructor's own
            // calls run while the target is still "".
            SetSelected(selectionTarget);

            if (autoExpand)
            {
                treeResources.ExpandAll();
            }
            else if (treeResources.Nodes.Count == 1)
            {
                // When only one top-level folder exists it is opened, so its contents show without
                // a click.
                treeResources.Nodes[0].Expand();
            }
        }

        public FormResourcePicker(string resourcePath, string modName, string searchPattern, bool smartRemoveDirs)
        {
            // The tree must exist before CollectResources adds nodes to it.
            InitializeComponent();

            string rootDirName;
            // Only the exact pattern "*.dbr" selects the "database" folder. Every other pattern,
            // "*.DBR" included, uses "resources".
            if (searchPattern == "*.dbr")
            {
                rootDirName = "database";
            }
            else
            {
                rootDirName = "resources";
            }

            // ProcessDirectory and CollectResources read these fields, so they are set before the
            // first CollectResources call.
            pattern = searchPattern;
            smart = smartRemoveDirs;
            selectionTarget = "";
            autoExpand = false;
            viewerMode = false;

            string resourcesDir = Path.Combine(resourcePath, rootDirName);
            CollectResources(resourcesDir, false);

            if (modName != "")
            {
                // For resourcePath "C:\game" and modName "m" with a non-dbr pattern, this yields
                // "C:\game\mods\m\resources". It is collected after the base folder so that its
                // entries merge into the base tree.
                string modDir = Path.Combine(Path.Combine(Path.Combine(resourcePath, "mods"), modName), rootDirName);
                CollectResources(modDir, true);
            }
        }

        private void buttonOkay_Click(object sender, EventArgs e)
        {
            // Reports OK even in viewer mode, where this button reads Close.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        public string GetResourcePath()
        {
            // A live selection wins. For a folder node its Tag is null, so null is returned.
            if (treeResources.SelectedNode != null)
            {
                return (string)treeResources.SelectedNode.Tag;
            }

            // Used once Mono has cleared the selection. It holds the Tag of the last node
            // selected, which is null if that node was a folder.
            return selectedPath;
        }

        /// <summary>
        /// True if the node or any descendant has a Tag. Only file nodes get one, so this asks
        /// whether a matching file lies beneath. The depth-first search stops at the first hit.
        /// </summary>
        private bool ContainsResource(TreeNode node)
        {
            if (node.Tag != null)
            {
                return true;
            }

            foreach (TreeNode child in node.Nodes)
            {
                if (ContainsResource(child))
                {
                    return true;
                }
            }

            return false;
        }

        private void RemoveEmptyNodes(TreeNode node, TreeNode parent)
        {
            if (ContainsResource(node))
            {
                // Children are visited from the end, so removing one does not shift the indices
                // still to be visited.
                for (int i = node.Nodes.Count - 1; i >= 0; i--)
                {
                    RemoveEmptyNodes(node.Nodes[i], node);
                }
            }
            else if (parent != null)
            {
                // A node without resources goes with its whole subtree, so its children need no
                // visit.
                parent.Nodes.Remove(node);
            }
            else
            {
                treeResources.Nodes.Remove(node);
            }
        }

        /// <summary>
        /// rootPath stays the same through the recursion, so every file's Tag is relative to the
        /// folder that CollectResources started from. Subfolders are handled before files, so
        /// within a newly created folder node the subfolders come first.
        /// </summary>
        private void ProcessDirectory(string rootPath, DirectoryInfo dir, TreeNode parent, bool checkExisting)
        {
            // Process directories.
            DirectoryInfo[] dirs = dir.GetDirectories();
            FileInfo[] files = dir.GetFiles(pattern);
            foreach (DirectoryInfo subDir in dirs)
            {
                TreeNode node = null;
                // Matching compares Text exactly, case included. A folder found here keeps its
                // node and only gains new children.
                if (checkExisting)
                {
                    if (parent != null)
                    {
                        foreach (TreeNode child in parent.Nodes)
                        {
                            if (child.Text == subDir.Name)
                            {
                                node = child;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (TreeNode child in treeResources.Nodes)
                        {
                            if (child.Text == subDir.Name)
                            {
                                node = child;
                                break;
                            }
                        }
                    }
                }

                if (node == null)
                {
                    node = new TreeNode();
                    node.Text = subDir.Name;
                    node.Tag = null;
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 0;

                    if (parent != null)
                    {
                        parent.Nodes.Add(node);
                    }
                    else
                    {
                        treeResources.Nodes.Add(node);
                    }
                }

                ProcessDirectory(rootPath, subDir, node, checkExisting);
            }

            // Process files.
            foreach (FileInfo file in files)
            {
                TreeNode node = null;
                if (checkExisting)
                {
                    if (parent != null)
                    {
                        foreach (TreeNode child in parent.Nodes)
                        {
                            if (child.Text == file.Name)
                            {
                                node = child;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (TreeNode child in treeResources.Nodes)
                        {
                            if (child.Text == file.Name)
                            {
                                node = child;
                                break;
                            }
                        }
                    }
                }

                // A file already present from an earlier call is left unchanged, so the Tag of the
                // first collected copy is kept.
                if (node == null)
                {
                    node = new TreeNode();
                    node.Text = file.Name;
                    // For rootPath "C:\game\resources" and file
                    // "C:\game\resources\Items\Sword.TEX", this gives "items/sword.tex". The +1
                    // skips the separator after the root.
                    node.Tag = file.FullName.Substring(rootPath.Length + 1).ToLower().Replace('\\', '/');
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;

                    if (parent != null)
                    {
                        parent.Nodes.Add(node);
                    }
                    else
                    {
                        treeResources.Nodes.Add(node);
                    }
                }
            }

            // Pruning waits until the top-level call has built the whole tree: a folder pruned
            // earlier, while its resources were still to come, would take them with it.
            if (smart && parent == null)
            {
                // Remove all empty nodes.
                for (int i = treeResources.Nodes.Count - 1; i >= 0; i--)
                {
                    RemoveEmptyNodes(treeResources.Nodes[i], null);
                }
            }
        }

        private void formResourcePicker_Shown(object sender, EventArgs e)
        {
            // Focus goes to the tree when the dialog appears, so keyboard input reaches it first.
            treeResources.Focus();
        }

        public void SetViewerMode()
        {
            // Cancel is hidden, and Okay, relabelled Close, stays enabled because AfterSelect no
            // longer changes it.
            viewerMode = true;

            buttonCancel.Visible = false;

            buttonOkay.Text = "Close";
            buttonOkay.Enabled = true;
        }

        public void SetImages(ImageList imageList)
        {
            // ProcessDirectory sets index 0 on folders and 1 on files, so a replacement list must
            // keep that order.
            treeResources.ImageList = imageList;
        }

        public void SetTitle(string title)
        {
            this.Text = title;
        }

        private void SetSelected(TreeNode node, string[] parts, int partIndex)
        {
            foreach (TreeNode child in node.Nodes)
            {
                // parts is already lower-case, so lowering Text makes the match ignore case. For
                // "items/weapons/sword.tex", the public overload matches "items" at top level;
                // this call then expands "weapons" and selects "sword.tex". A part with no match
                // leaves the selection as it was.
                if (child.Text.ToLower() == parts[partIndex])
                {
                    if (partIndex < parts.Length-1)
                    {
                        child.Expand();
                        SetSelected(child, parts, partIndex + 1);
                    }
                    else
                    {
                        treeResources.SelectedNode = child;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Selects the target in the tree collected so far, and in each later CollectResources
        /// call. Matching ignores case, and parts[0] is the first folder under the root.
        /// </summary>
        public void SetSelected(string selection)
        {
            // Stored even when empty, so "" stops later CollectResources calls from reselecting.
            // It does not clear a selection already made.
            selectionTarget = selection;
            if (selectionTarget != "")
            {
                string[] parts = selectionTarget.ToLower().Split('/');

                for (int i = 0; i < treeResources.Nodes.Count; i++)
                {
                    if (treeResources.Nodes[i].Text.ToLower() == parts[0])
                    {
                        SetSelected(treeResources.Nodes[i], parts, 1);
                        break;
                    }
                }
            }
        }

        public void SetAutoExpand()
        {
            autoExpand = true;
        }

        private void treeResources_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Recorded for GetResourcePath before the Okay state is set. Folder nodes store null.
            selectedPath = (string)e.Node.Tag;
            if (!viewerMode)
            {
                // Okay is enabled only while a file node, the only kind with a Tag, is selected.
                if (treeResources.SelectedNode != null && treeResources.SelectedNode.Tag != null)
                {
                    buttonOkay.Enabled = true;
                }
                else
                {
                    buttonOkay.Enabled = false;
                }
            }
        }
    }
}
