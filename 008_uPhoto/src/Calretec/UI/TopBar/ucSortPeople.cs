/*
 * Shows a "Sort:" label that opens a drop-down menu of three people-sort choices and passes the
 * chosen sort on. SetSortFilter hands the control a SortFilter and checks the matching item. A
 * menu item click then rewrites PeopleSort on that same object, raises OnFilterChanged and passes
 * the filter to DataContext.Instance.ChangeFilter. A flag shared by the menu's MouseClick and
 * Closing handlers keeps the menu open after a mouse click on it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using uPhoto;
using uPhoto.Controls;

using uCoreServices;

using Calretec;
using Calretec.BusinessLogic;

namespace Calretec.UI.TopBar
{
    public partial class ucSortPeople : uPhoto.Controls.UserControlTR
    {
        /// <summary>
        /// Raised after a menu choice, with the updated SortFilter as its argument and the clicked
        /// menu item as sender.
        /// </summary>
        public EventHandler<SortFilter> OnFilterChanged=null;

        /// <summary>
        /// Set by SetSortFilter and changed in place by the click handler, so whoever passed the
        /// object in also sees the new sort.
        /// </summary>
        private SortFilter m_CurrSortFilter = null;
        /// <summary>
        /// While false, the next Closing of the menu is cancelled.
        /// </summary>
        private bool m_highlight_on = true;

        public ucSortPeople()
        {
            InitializeComponent();

            // In the designer the constructor stops here, so no runtime handlers or DataContext
            // subscription are attached.
            if (this.DesignMode) return;

            uCoreServices.DataContext.Instance.OnFilterChange += new EventHandler(Instance_OnFilterChange);

            this.m_lblSort.Click += new EventHandler(m_lblSort_Click);
            this.m_ctxmSort.Closing += new ToolStripDropDownClosingEventHandler(m_ctxmSort_Closing);
            this.m_ctxmSort.MouseClick += new MouseEventHandler(m_ctxmSort_MouseClick);
            this.m_mniSNAME.Click += new EventHandler(m_ctxmSort_Click);
            this.m_mniLNAME.Click += new EventHandler(m_ctxmSort_Click);
            this.m_mniPCOUNT.Click += new EventHandler(m_ctxmSort_Click);

            this.m_lblSort.ForeColor = Color.LightGray;
        }

        #region General

        public override void Translate()
        {
            base.Translate();
            this.m_mniSNAME.Text = TR.General.By_First_Name;
            this.m_mniLNAME.Text = TR.General.By_Last_Name;
            this.m_mniPCOUNT.Text = TR.General.By_Count;
            this.m_lblSort.Text = TR.General.Sort + ":";
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        #endregion

        internal void SetSortFilter(SortFilter filter)
        {
            this.m_CurrSortFilter = filter;
            m_SetText();

            // Items map to sorts as in m_ctxmSort_Click: m_mniSNAME to LastName and m_mniLNAME to
            // FirstName. Keep both places in step, or the check mark and the applied sort
            // disagree.
            m_mniSNAME.Checked = filter.PeopleSort == PeopleSort.LastName;
            m_mniLNAME.Checked = filter.PeopleSort == PeopleSort.FirstName;
            m_mniPCOUNT.Checked = filter.PeopleSort == PeopleSort.Count;
        }
        #region Event handlers

        private void m_ctxmSort_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem m = (ToolStripMenuItem)sender;

            this.m_mniPCOUNT.Checked = m_mniPCOUNT == m;
            this.m_mniLNAME.Checked = m_mniLNAME == m;
            this.m_mniSNAME.Checked = m_mniSNAME == m;

            // oldFilter is the same object as m_CurrSortFilter, so the assignment below changes
            // the current filter. SetSortFilter must have run before any click, or this handler
            // meets a null filter.
            SortFilter oldFilter = this.m_CurrSortFilter;
            // After the three Checked lines above, only the clicked item is checked. For example,
            // clicking m_mniPCOUNT leaves both others unchecked and falls through to Count.
            PeopleSort newSort =
                  this.m_mniLNAME.Checked ? PeopleSort.FirstName :
                                             this.m_mniSNAME.Checked ? PeopleSort.LastName :
                                                                                  PeopleSort.Count;
            oldFilter.PeopleSort = newSort;
            m_SetText();
            this.Refresh();
            // Listeners are told before the global DataContext, and both receive the same filter
            // object.
            if (OnFilterChanged != null)
                OnFilterChanged(sender, m_CurrSortFilter);
            uCoreServices.DataContext.Instance.ChangeFilter(m_CurrSortFilter);
        }

        private void m_SetText()
        {
            this.m_lblSort.Text = TR.General.Sort + ":";
        }

        private void m_ctxmSort_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Example: a mouse click on the menu sets the flag false, so the following close
            // request is cancelled and the flag returns to true. The close after that goes
            // through.
            e.Cancel = !m_highlight_on;
            m_highlight_on = true;
        }

        private void m_lblSort_Click(object sender, EventArgs e)
        {
            // Opens the menu just below the label; the point is in the label's own coordinates, so
            // its height is the offset.
            m_ctxmSort.Show(m_lblSort, new Point(0, this.m_lblSort.Height));
        }

        private void Instance_OnFilterChange(object sender, EventArgs e)
        {
        }

        #endregion

        private void m_ctxmSort_MouseClick(object sender, MouseEventArgs e)
        {
            m_highlight_on = false;
        }
    }
}
