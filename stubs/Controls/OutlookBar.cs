// Replacement for OutlookStyleControls' OutlookBar (outside control library): a navigation bar of
// stacked gradient buttons, each with an image and a text; a mouse click selects a button and raises Click.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OutlookStyleControls
{
    /// <summary>
    /// One button of an OutlookBar.
    /// </summary>
    public class OutlookBarButton
    {
        /// <summary>
        /// Creates an enabled button with no image and no text.
        /// </summary>
        public OutlookBarButton()
        {
            Enabled = true;
        }

        /// <summary>
        /// False greys the button out and ignores clicks on it.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Image drawn at the button's left (may be null).
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Any object the program keeps with the button.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Text drawn beside the image.
        /// </summary>
        public string Text { get; set; }
    }

    /// <summary>
    /// A bar of buttons stacked from the top, each ButtonHeight tall, drawn with vertical gradients.
    /// </summary>
    public class OutlookBar : UserControl
    {
        /// <summary>
        /// Handler of the Click event.
        /// </summary>
        public delegate void ButtonClickEventHandler(object sender, OutlookBar.ButtonClickEventArgs e);

        /// <summary>
        /// Raised when a button is clicked with the mouse, after it has become the SelectedButton.
        /// </summary>
        public new event ButtonClickEventHandler Click;

        private readonly OutlookBarButtons buttons;
        private int buttonHeight = 30;
        private OutlookBarButton selectedButton;
        private OutlookBarButton hoveredButton;

        /// <summary>
        /// Creates an empty bar.
        /// </summary>
        public OutlookBar()
        {
            buttons = new OutlookBarButtons(this);
            DoubleBuffered = true;
            ResizeRedraw = true;
            GradientButtonNormalLight = Color.FromArgb(222, 239, 246);
            GradientButtonNormalDark = Color.LightSteelBlue;
            GradientButtonHoverLight = Color.FromArgb(255, 255, 220);
            GradientButtonHoverDark = Color.FromArgb(247, 192, 91);
            GradientButtonSelectedLight = Color.FromArgb(251, 230, 148);
            GradientButtonSelectedDark = Color.FromArgb(239, 150, 21);
        }

        /// <summary>
        /// The bar's buttons, top first.
        /// </summary>
        public OutlookBarButtons Buttons
        {
            get { return buttons; }
        }

        /// <summary>
        /// Height of each button in pixels.
        /// </summary>
        public int ButtonHeight
        {
            get { return buttonHeight; }
            set { buttonHeight = Math.Max(1, value); Invalidate(); }
        }

        /// <summary>
        /// The selected button, drawn with the selected colours; null for none.
        /// </summary>
        public OutlookBarButton SelectedButton
        {
            get { return selectedButton; }
            set { selectedButton = value; Invalidate(); }
        }

        /// <summary>Dark (bottom) colour of a button under the mouse.</summary>
        public Color GradientButtonHoverDark { get; set; }

        /// <summary>Light (top) colour of a button under the mouse.</summary>
        public Color GradientButtonHoverLight { get; set; }

        /// <summary>Dark (bottom) colour of a button.</summary>
        public Color GradientButtonNormalDark { get; set; }

        /// <summary>Light (top) colour of a button.</summary>
        public Color GradientButtonNormalLight { get; set; }

        /// <summary>Dark (bottom) colour of the selected button.</summary>
        public Color GradientButtonSelectedDark { get; set; }

        /// <summary>Light (top) colour of the selected button.</summary>
        public Color GradientButtonSelectedLight { get; set; }

        /// <summary>
        /// Draws the buttons over the background.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            for (int i = 0; i < buttons.Count; i++)
            {
                OutlookBarButton button = buttons[i];
                Rectangle bounds = ButtonBounds(i);
                if (bounds.Width <= 0 || !bounds.IntersectsWith(e.ClipRectangle))
                {
                    continue;
                }
                Color light = GradientButtonNormalLight;
                Color dark = GradientButtonNormalDark;
                if (button == selectedButton)
                {
                    light = GradientButtonSelectedLight;
                    dark = GradientButtonSelectedDark;
                }
                else if (button == hoveredButton && button.Enabled)
                {
                    light = GradientButtonHoverLight;
                    dark = GradientButtonHoverDark;
                }
                using (LinearGradientBrush brush = new LinearGradientBrush(bounds, light, dark, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, bounds);
                }
                using (Pen pen = new Pen(ControlPaint.Dark(GradientButtonNormalDark)))
                {
                    g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
                }
                int textLeft = bounds.Left + 8;
                if (button.Image != null)
                {
                    int side = Math.Min(Math.Max(button.Image.Width, button.Image.Height), bounds.Height - 6);
                    Rectangle imageBounds = new Rectangle(bounds.Left + 8, bounds.Top + (bounds.Height - side) / 2, side, side);
                    g.DrawImage(button.Image, imageBounds);
                    textLeft = imageBounds.Right + 8;
                }
                Rectangle textBounds = new Rectangle(textLeft, bounds.Top, bounds.Right - textLeft, bounds.Height);
                TextRenderer.DrawText(g, button.Text ?? "", Font, textBounds, button.Enabled ? ForeColor : SystemColors.GrayText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// Shows the button under the mouse in the hover colours.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SetHovered(ButtonAt(e.Location));
        }

        /// <summary>
        /// Clears the hover colours.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetHovered(null);
        }

        /// <summary>
        /// A click (any but the right or middle mouse button) on an enabled button selects it and raises Click.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle)
            {
                return;
            }
            OutlookBarButton button = ButtonAt(e.Location);
            if (button == null || !button.Enabled)
            {
                return;
            }
            SelectedButton = button;
            Update();
            ButtonClickEventHandler handler = Click;
            if (handler != null)
            {
                handler(this, new ButtonClickEventArgs(button, e));
            }
        }

        private Rectangle ButtonBounds(int index)
        {
            return new Rectangle(0, index * buttonHeight, ClientSize.Width, buttonHeight);
        }

        private OutlookBarButton ButtonAt(Point point)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (ButtonBounds(i).Contains(point))
                {
                    return buttons[i];
                }
            }
            return null;
        }

        private void SetHovered(OutlookBarButton button)
        {
            if (button != hoveredButton)
            {
                hoveredButton = button;
                Invalidate();
            }
        }

        /// <summary>
        /// The buttons of an OutlookBar.
        /// </summary>
        public class OutlookBarButtons
        {
            private readonly OutlookBar owner;
            private readonly List<OutlookBarButton> list = new List<OutlookBarButton>();

            internal OutlookBarButtons(OutlookBar owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Number of buttons.
            /// </summary>
            public int Count
            {
                get { return list.Count; }
            }

            /// <summary>
            /// The button at index (0 = top).
            /// </summary>
            public OutlookBarButton this[int index]
            {
                get { return list[index]; }
            }

            /// <summary>
            /// Adds a button below the others.
            /// </summary>
            public void Add(OutlookBarButton button)
            {
                list.Add(button);
                owner.Invalidate();
            }
        }

        /// <summary>
        /// Arguments of the Click event: the mouse event and the clicked button.
        /// </summary>
        public class ButtonClickEventArgs : MouseEventArgs
        {
            /// <summary>
            /// Creates the arguments for a click on button.
            /// </summary>
            public ButtonClickEventArgs(OutlookBarButton button, MouseEventArgs e)
                : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
            {
                Button = button;
            }

            /// <summary>
            /// The clicked OutlookBarButton (hides MouseEventArgs.Button; cast to MouseEventArgs for the mouse button).
            /// </summary>
            public new OutlookBarButton Button { get; private set; }
        }
    }
}
