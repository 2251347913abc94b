/*
 * Shows a caller-built tree of messages with check boxes and lets the user have Revit show the
 * elements behind the checked entries. The constructor adds the given node as the single root and
 * expands it. AfterCheck copies a node's state to all its descendants, clears every ancestor of an
 * unchecked node, and enables Show only while some node below the root is checked. Show collects
 * the Element objects stored in the Tag of checked nodes and passes them to
 * UIDocument.ShowElements.
 */
using SITES.Sites_Core;
using SITES.Utilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DraviLix
{
    public class ErrorTreeListForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Wrapped in a UIDocument when Show is clicked.
        /// </summary>
        private Document m_CurDocument;
        private System.ComponentModel.IContainer components;
        private GroupBox m_MessagesGroupBox;
        private TreeView m_MessagesTreeView;
        private Button m_CloseButton;
        private Button m_ShowButton;


        public ErrorTreeListForm(Document _CurDocument, string _strFormTitle, TreeNode _CurrentNode)
        {
            InitializeComponent();

            this.Text                = _strFormTitle;
            m_CloseButton.Text       = EPShared.LocalRM.GetString("AMP_CloseDialog");
            m_ShowButton.Text        = EPShared.LocalRM.GetString("AMP_ShowDialog");
            m_MessagesGroupBox.Text  = EPShared.LocalRM.GetString("MessagesDialog");

            m_CurDocument = _CurDocument;

            // The caller's node becomes the only root, so the handlers below treat Nodes[0] as the
            // whole tree.
            m_MessagesTreeView.Nodes.Add(_CurrentNode);

            m_MessagesTreeView.ExpandAll();
        }

        #region Events - Handlers
        private void OnCloseButtonClicked(object sender, EventArgs e)
        {
            // When the form is shown modally, setting DialogResult closes it.
            DialogResult = DialogResult.OK;
        }
        
        private void OnMessagesTreeViewAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                // Setting Checked in code raises AfterCheck again, so the handler detaches itself
                // while it changes descendants and ancestors and reattaches afterwards.
                m_MessagesTreeView.AfterCheck -= new TreeViewEventHandler(OnMessagesTreeViewAfterCheck);
                SetChildTreeNodeSelectionState(e.Node);
                UnselectParentTreeNode(e.Node);

                if (m_MessagesTreeView.Nodes.Count > 0)
                {
                    m_ShowButton.Enabled = AreAnyTreeNodesChecked(m_MessagesTreeView.Nodes[0]);
                }

                m_MessagesTreeView.AfterCheck += new TreeViewEventHandler(OnMessagesTreeViewAfterCheck);
            }
        }

        /// <summary>
        /// Recursively copies the parent's state to every descendant, so checking a group node
        /// checks all its entries.
        /// </summary>
        private void SetChildTreeNodeSelectionState(TreeNode _ParentTreeNode)
        {
            if (_ParentTreeNode.Nodes != null && _ParentTreeNode.Nodes.Count > 0)
            {
                foreach (TreeNode CurrentChildNode in _ParentTreeNode.Nodes)
                {
                    CurrentChildNode.Checked = _ParentTreeNode.Checked;
                    SetChildTreeNodeSelectionState(CurrentChildNode);
                }
            }
        }

        private void UnselectParentTreeNode(TreeNode _ChildTreeNode)
        {
            // Checking a node leaves its parent unchanged; unchecking walks up and clears each
            // ancestor.
            if (_ChildTreeNode.Checked == false && _ChildTreeNode.Parent != null)
            {
                _ChildTreeNode.Parent.Checked = false;
                UnselectParentTreeNode(_ChildTreeNode.Parent);
            }
        }

        /// <summary>
        /// Collects depth-first and skips the node passed in. A checked child with an Element tag
        /// is added, and unchecked children are still searched, so a checked grandchild under an
        /// unchecked child is found.
        /// </summary>
        private List<Element> FindAllChildTreeNodeElements(TreeNode _ParentTreeNode)
        {
            List<Element> TreeNodeElementIds = new List<Element>();

            if (_ParentTreeNode.Nodes != null && _ParentTreeNode.Nodes.Count > 0)
            {
                Element CurrentElement = null;
                foreach (TreeNode CurrentNode in _ParentTreeNode.Nodes)
                {
                    if (CurrentNode.Checked && CurrentNode.Tag != null)
                    {
                        CurrentElement = CurrentNode.Tag as Element;
                        if (CurrentElement != null)
                        {
                            TreeNodeElementIds.Add(CurrentElement);
                        }
                    }
                    TreeNodeElementIds.AddRange(FindAllChildTreeNodeElements(CurrentNode));
                }
            }
            return TreeNodeElementIds;
        }

        /// <summary>
        /// Returns true at the first checked descendant; the node passed in is not itself tested.
        /// </summary>
        private bool AreAnyTreeNodesChecked(TreeNode _TreeNode)
        {
            if (_TreeNode.Nodes != null && _TreeNode.Nodes.Count > 0)
            {
                foreach (TreeNode CurrentChildNode in _TreeNode.Nodes)
                {
                    if (CurrentChildNode.Checked || AreAnyTreeNodesChecked(CurrentChildNode))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void OnShowButtonClick(object sender, EventArgs e)
        {
            List<Element> TreeNodeElements = null;

            if (m_MessagesTreeView.Nodes.Count > 0)
            {
                TreeNodeElements = FindAllChildTreeNodeElements(m_MessagesTreeView.Nodes[0]);
            }

            if (TreeNodeElements != null && TreeNodeElements.Count > 0)
            {
                UIDocument CurrentUIDocument = new UIDocument(m_CurDocument);

                ElementSet CurrentElementSet = new ElementSet();
                foreach (Element CurrentElement in TreeNodeElements)
                {
                    CurrentElementSet.Insert(CurrentElement);
                }

                if (CurrentElementSet.Size > 0)
                {
                    CurrentUIDocument.ShowElements(CurrentElementSet);
                }
            }
        }
        #endregion // Events - Handlers

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_MessagesGroupBox = new System.Windows.Forms.GroupBox();
            this.m_MessagesTreeView = new System.Windows.Forms.TreeView();
            this.m_CloseButton = new System.Windows.Forms.Button();
            this.m_ShowButton = new System.Windows.Forms.Button();
            this.m_MessagesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_MessagesGroupBox
            // 
            this.m_MessagesGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_MessagesGroupBox.Controls.Add(this.m_MessagesTreeView);
            this.m_MessagesGroupBox.Location = new System.Drawing.Point(12, 12);
            this.m_MessagesGroupBox.Name = "m_MessagesGroupBox";
            this.m_MessagesGroupBox.Size = new System.Drawing.Size(628, 316);
            this.m_MessagesGroupBox.TabIndex = 0;
            this.m_MessagesGroupBox.TabStop = false;
            this.m_MessagesGroupBox.Text = "Messages";
            // 
            // m_MessagesTreeView
            // 
            this.m_MessagesTreeView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_MessagesTreeView.CheckBoxes = true;
            this.m_MessagesTreeView.Location = new System.Drawing.Point(6, 19);
            this.m_MessagesTreeView.Name = "m_MessagesTreeView";
            this.m_MessagesTreeView.Size = new System.Drawing.Size(616, 291);
            this.m_MessagesTreeView.TabIndex = 0;
            this.m_MessagesTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.OnMessagesTreeViewAfterCheck);
            // 
            // m_CloseButton
            // 
            this.m_CloseButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_CloseButton.Location = new System.Drawing.Point(565, 334);
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.Size = new System.Drawing.Size(75, 23);
            this.m_CloseButton.TabIndex = 2;
            this.m_CloseButton.Text = "&Close";
            this.m_CloseButton.UseVisualStyleBackColor = true;
            this.m_CloseButton.Click += new System.EventHandler(this.OnCloseButtonClicked);
            // 
            // m_ShowButton
            // 
            this.m_ShowButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_ShowButton.Enabled = false;
            this.m_ShowButton.Location = new System.Drawing.Point(484, 334);
            this.m_ShowButton.Name = "m_ShowButton";
            this.m_ShowButton.Size = new System.Drawing.Size(75, 23);
            this.m_ShowButton.TabIndex = 1;
            this.m_ShowButton.Text = "&Show";
            this.m_ShowButton.UseVisualStyleBackColor = true;
            this.m_ShowButton.Click += new System.EventHandler(this.OnShowButtonClick);
            // 
            // ErrorTreeListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(652, 369);
            this.Controls.Add(this.m_ShowButton);
            this.Controls.Add(this.m_CloseButton);
            this.Controls.Add(this.m_MessagesGroupBox);
            this.Icon = global::SITES.Sites_Core.Resources.Siteworks;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(260, 200);
            this.Name = "ErrorTreeListForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ErrorTreeListForm";
            this.m_MessagesGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.AcceptButton = this.m_ShowButton;
            this.CancelButton = this.m_CloseButton;
        }
    }
}
