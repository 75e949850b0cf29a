/*
 * A picker dialog for number ranges built on TzButtonEditExtForm. It hides the inherited New,
 * Properties and separator toolbar items and supplies TzNumRangeDVManager as the data view manager
 * the base form creates in OnShown.
 */
using System.Windows.Forms;

using ObbenixEnums;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
    public class TzNumRangeButtonEditForm : TzButtonEditExtForm
    {
        #region Constructor
        public TzNumRangeButtonEditForm()
            : base()
        {
            // Its InitializeComponent is empty, so layout comes only from the base constructor.
            InitializeComponent();
        }

        public TzNumRangeButtonEditForm(TzButtonEdit parent)
            : base(parent)
        {
        }
        #endregion

        #region Overrides
        protected override void InitForm()
        {
            base.InitForm();

            // Hidden after base.InitForm creates them. OnShown still appends them to the toolbar,
            // but they stay invisible.
            this.tbtn_Separator.Visible = false;
            this.tbtn_Separator2.Visible = false;
            this.tbtn_New.Visible = false;
            this.tbtn_Properties.Visible = false;
        }

        #endregion

        /// <summary>
        /// Creates the data view manager.
        /// </summary>
        protected override void CreateDataViewManager()
        {
            // Called by the base OnShown between showing and hiding the loading label.
            manager = new TzNumRangeDVManager();
        }
        #region InitializeComponent
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion
    }
}
