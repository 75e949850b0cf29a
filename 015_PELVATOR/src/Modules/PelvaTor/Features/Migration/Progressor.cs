using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obbenix.Core.Migration.Abstractions;
using IxtaVik;

namespace PelvaTor.Features.Migration
{
    /// <summary>
    /// Fortschrittsanzeige der Migration mit Text über dem Balken (Prozent oder der laufende Schritt). Wert und Text
    /// dürfen aus dem Hintergrund-Thread der Migration gesetzt werden: die Anzeige übernimmt sie im UI-Thread, mit
    /// UseTimer gesammelt über einen Zeitgeber, sonst sofort.
    /// </summary>
    public class Progressor : ProgressBar, IProgressor
    {
        private readonly Timer _timer;
        private readonly object _sync = new object();
        private int _value;
        private string _customText;
        private bool _changed;
        private bool _useTimer;
        private ProgressBarDisplayText _displayStyle = ProgressBarDisplayText.Percentage;

        public Progressor()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Minimum = 0;
            Maximum = 100;
            _timer = new Timer { Interval = 200 };
            _timer.Tick += (s, e) => ApplyChanges();
        }

        #region Properties

        /// <summary>Was über dem Balken steht.</summary>
        [DefaultValue(ProgressBarDisplayText.Percentage)]
        public ProgressBarDisplayText DisplayStyle
        {
            get { return _displayStyle; }
            set
            {
                _displayStyle = value;
                Invalidate();
            }
        }

        /// <summary>Der Text über dem Balken (mit DisplayStyle CustomText).</summary>
        [DefaultValue(null)]
        public string CustomText
        {
            get { lock (_sync) return _customText; }
            set
            {
                lock (_sync)
                {
                    _customText = value;
                    _changed = true;
                }
                RequestApply();
            }
        }

        /// <summary>Änderungen aus anderen Threads sammeln und über einen Zeitgeber anzeigen (statt je Änderung).</summary>
        [DefaultValue(false)]
        public bool UseTimer
        {
            get { return _useTimer; }
            set
            {
                _useTimer = value;
                _timer.Enabled = value && Visible;
            }
        }

        /// <summary>Fortschritt (Minimum..Maximum); darf aus jedem Thread gesetzt werden.</summary>
        public new int Value
        {
            get { lock (_sync) return _value; }
            set
            {
                lock (_sync)
                {
                    _value = Math.Max(Minimum, Math.Min(Maximum, value));
                    _changed = true;
                }
                RequestApply();
            }
        }

        #endregion

        #region Anzeige

        private void RequestApply()
        {
            if (_useTimer || IsDisposed)
                return;
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new System.Action(ApplyChanges));
            }
            else
                ApplyChanges();
        }

        private void ApplyChanges()
        {
            int value;
            lock (_sync)
            {
                if (!_changed)
                    return;
                _changed = false;
                value = _value;
            }
            if (IsDisposed)
                return;
            base.Value = value;
            Invalidate();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            _timer.Enabled = _useTimer && Visible;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = ClientRectangle;
            Graphics g = e.Graphics;
            g.Clear(SystemColors.Control);
            ControlPaint.DrawBorder(g, rect, SystemColors.ControlDark, ButtonBorderStyle.Solid);

            int range = Maximum - Minimum;
            if (range > 0)
            {
                int width = (int)((long)(rect.Width - 2) * (base.Value - Minimum) / range);
                if (width > 0)
                    using (Brush brush = new SolidBrush(Color.FromArgb(0xAF, 0xCA, 0x0B)))
                        g.FillRectangle(brush, rect.X + 1, rect.Y + 1, width, rect.Height - 2);
            }

            string text = _displayStyle == ProgressBarDisplayText.CustomText
                ? CustomText
                : (range > 0 ? (100 * (base.Value - Minimum) / range) : 0) + " %";
            if (!string.IsNullOrEmpty(text))
                TextRenderer.DrawText(g, text, Font, rect, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
