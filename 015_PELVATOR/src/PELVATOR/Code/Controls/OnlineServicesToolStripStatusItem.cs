/*
 * Shows whether the online services answer, using the image of a drop-down button on a status
 * strip. CheckStatus first shows the unknown image, then awaits the manager's availability check,
 * then shows the online or offline image and rearms a timer whose ticks call CheckStatus again.
 * The drop-down's menu item either runs a check or tells the user that the services are turned
 * off.
 */
namespace PelvaTor.Controls
{
    using Classes;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using PelriDor;
    using IxtaVik;

    public class OnlineServicesToolStripStatusItem : ToolStripDropDownButton
    {
        private System.Windows.Forms.Timer _timer;

        /// <summary>
        /// True while a check is awaiting its result, so a timer tick or a menu click during that
        /// time returns at once instead of starting a second check.
        /// </summary>
        bool _locked;

        public OnlineServicesToolStripStatusItem()
        {
            _timer = new Timer();

            _timer.Tick += (s, e) =>
            {
                CheckStatus();
            };

            Image = Properties.Resources.unknown.ToBitmap();

            DisplayStyle = ToolStripItemDisplayStyle.Image;
            Text = ToolTipText = "ID_MELROVIK_SERVICES".Localize();

            var mi_Check_Status = new TzMenuItem();
            mi_Check_Status.Localize("ID_CHECK_ONLINE_SERVICES_STATUS");
            mi_Check_Status.Click += mi_CheckStatus_Click;

            DropDownItems.Add(mi_Check_Status);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing && _timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        public async void CheckStatus()
        {
            if (_locked) return;
            _locked = true;

            // Stopping the timer keeps ticks from arriving during the await; it is set up again
            // after the result.
            _timer.Enabled = false;

            Image = Properties.Resources.unknown.ToBitmap();

            var connected = MelroVikManager.AllowMelroVikServices && await MelroVikManager.CheckIsAvailable();

            // The item may have been disposed during the await, which sets _timer to null, so the
            // method stops before touching Image or _timer.
            if (IsDisposed) return;

            Image = connected ? Properties.Resources.online.ToBitmap() : Properties.Resources.offline.ToBitmap();

            // When connected, the next check comes after 300000 ms (5 minutes); when not, after
            // 15000 ms (15 seconds), so a lost service is retried sooner.
            _timer.Interval = connected ? (int)TimeSpan.FromMinutes(5).TotalMilliseconds : (int)TimeSpan.FromSeconds(15).TotalMilliseconds;
            // If the services were turned off, the timer stays stopped and no further automatic
            // checks run.
            _timer.Enabled = MelroVikManager.AllowMelroVikServices;

            _locked = false;
        }

        protected override void OnParentChanged(ToolStrip oldParent, ToolStrip newParent)
        {
            base.OnParentChanged(oldParent, newParent);

            // Once the item leaves a tool strip, ticks stop; they resume only when CheckStatus
            // runs again.
            if (newParent == null)
                _timer.Enabled = false;
        }

        private void mi_CheckStatus_Click(object sender, EventArgs e)
        {
            if (_locked) return;

            // Stopping the timer first means it stays stopped when the services are off and the
            // method returns after the message.
            _timer.Enabled = false;

            if (!MelroVikManager.AllowMelroVikServices)
            {
                MessageBox.Show(Parent, "ID_ONLINE_SERVICE_TURNED_OFF".Localize(), "ID_CHECK_ONLINE_SERVICES_STATUS".Localize(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            CheckStatus();
        }
    }
}
