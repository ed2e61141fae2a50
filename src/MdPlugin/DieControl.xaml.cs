/*
 * Represents one die of the multi-die view. It exposes fill brush, label brush, label, description
 * and diameter as dependency properties bound from XAML, shows a color key badge, and reports key
 * and description edits to its parent through internal events. The fill comes from HighlightColor
 * unless that is Transparent, otherwise from DieBackground, and is rebuilt whenever either is set.
 * ResetControl clears key, description and tooltip without raising the description event.
 */
using MultiDiePlugin.Common;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MultiDiePlugin.PriveVik
{
    /// <summary>
    /// Carries the key before and after the change plus the sending die, so a listener can keep
    /// per-key usage counts.
    /// </summary>
    internal delegate void DieColorKeyChangedHandler(string oldKey, string newKey, DieControl dieCtrl);

    /// <summary>
    /// Interaction logic for DieControl.xaml
    /// </summary>
    public partial class DieControl : UserControl, IDieUnit
    {
        internal event DieColorKeyChangedHandler DieColorKeyChanged;
        internal event DieDescriptionChangedHandler DieDescriptionChanged;
        
        // Using a DependencyProperty as the backing store for DieColor.
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DieColorProperty = DependencyProperty.RegisterAttached("DieColor", typeof(Brush),
           typeof(DieControl), new PropertyMetadata(new SolidColorBrush(Colors.DarkGray)));

        public static readonly DependencyProperty DieLabelColorProperty = DependencyProperty.RegisterAttached("DieLabelColor", typeof(Brush),
           typeof(DieControl), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public static readonly DependencyProperty LabelProperty = DependencyProperty.RegisterAttached("Label", typeof(string),
           typeof(DieControl), new PropertyMetadata(""));
        public static readonly DependencyProperty DieDescriptionProperty = DependencyProperty.RegisterAttached("Description", typeof(string),
           typeof(DieControl), new PropertyMetadata(""));

        /// <summary>
        /// The defaults 100 and 50 keep DieCenter at half of DieDiameter before any setter runs.
        /// </summary>
        public static readonly DependencyProperty DieDiameterProperty = DependencyProperty.RegisterAttached("DieDiameter", typeof(double),
           typeof(DieControl), new PropertyMetadata(100.0));

        public static readonly DependencyProperty DieCenterProperty = DependencyProperty.RegisterAttached("DieCenter", typeof(double),
           typeof(DieControl), new PropertyMetadata(50.0));


        private const double diam = 100d;
        public Brush DieColor
        {
            get { return (Brush)GetValue(DieColorProperty); }
            set
            {
                SetValue(DieColorProperty, value);
            }
        }

        public Brush DieLabelColor
        {
            get { return (Brush)GetValue(DieLabelColorProperty); }
            set
            {
                SetValue(DieLabelColorProperty, value);
            }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set
            {
                SetValue(LabelProperty, value);
            }
        }

        public string Description
        {
            get { return (string)GetValue(DieDescriptionProperty); }
            set
            {
                SetValue(DieDescriptionProperty, value);
                // The bordered label follows only this setter; a value written to the dependency
                // property directly does not reach borderedLabel.
                borderedLabel.Text = value;
            }
        }

        public double DieDiameter
        {
            get { return (double)GetValue(DieDiameterProperty); }
            set
            {
                SetValue(DieDiameterProperty, value);
                // Keeps the center at half the diameter, e.g. 80 gives 40.
                this.DieCenter = value / 2;
            }
        }

        public double DieCenter
        {
            get { return (double)GetValue(DieCenterProperty); }
            protected set
            {
                SetValue(DieCenterProperty, value);
            }
        }

        /// <summary>
        /// Assigned by the selection control as slot plus 100, e.g. 101 for the first die.
        /// </summary>
        public int DieId { get; internal set; }

        private string _colorKey;

        [Description("Specifies color key with which tooth image is colored")]
        public string ColorKey
        {
            get { return _colorKey; }
            set
            {
                // The event fires before _colorKey changes, so listeners get the previous key as
                // oldKey.
                OnDieColorKeyChanged(_colorKey, value);
                _colorKey = value;
                // A null or empty key clears the badge and hides it with Hidden, which keeps its
                // layout space.
                if (!string.IsNullOrEmpty(_colorKey))
                {
                    tbKey.Text = _colorKey;
                    tbKey.Visibility = Visibility.Visible;
                }
                else
                {
                    tbKey.Text = "";
                    tbKey.Visibility = Visibility.Hidden;
                }
            }
        }

        private Color _highlightColor = Colors.Transparent;
        public Color HighlightColor
        {
            get => _highlightColor;
            set
            {
                _highlightColor = value;
                UpdateDieColor();
            }
        }

        /// <summary>
        /// Transparent means no highlight, so the die shows DieBackground; a new brush is created
        /// on each call.
        /// </summary>
        private void UpdateDieColor()
        {
            if (HighlightColor == Colors.Transparent)
            {
                DieColor = new SolidColorBrush(DieBackground);
            }
            else
            {
                DieColor = new SolidColorBrush(HighlightColor);
            }
        }

        private Color _dieBackground = Colors.LightGray;
        public Color DieBackground
        {
            get => _dieBackground;
            set
            {
                _dieBackground = value;
                UpdateDieColor();
            }
        }

        protected void OnDieColorKeyChanged(string oldKey, string newKey)
        {
            if (DieColorKeyChanged != null)
                DieColorKeyChanged(oldKey, newKey, this);
        }

        public DieControl()
        {
            // Set before InitializeComponent so XAML bindings resolve against this control's own
            // properties.
            this.DataContext = this;
            InitializeComponent();
            // Must follow InitializeComponent because the setter touches the named description
            // elements.
            UseLabelForDescription = false;
        }

        internal void ResetControl()
        {
            // Goes through the setter, so the parent's key handler still updates its counts and
            // drops the highlight.
            ColorKey = "";
            // The handler is detached while Description is cleared, so a text change caused by the
            // reset does not raise DieDescriptionChanged, then reattached.
            tbDieDescription.TextChanged -= tbDieDescription_TextChanged;
            Description = "";
            tbDieDescription.TextChanged += tbDieDescription_TextChanged;
            ToolTip = null;
        }

        private void tbDieDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Reports the text box content, not the Description property.
            if (this.DieDescriptionChanged != null)
                this.DieDescriptionChanged(tbDieDescription.Text, this);
        }

        private bool _useLabelForDescription;
        public bool UseLabelForDescription
        {
            get
            {
                return _useLabelForDescription;
            }
            set
            {
                _useLabelForDescription = value;
                // Only one description presenter shows: true shows the bordered label, false the
                // text block container; the other is Collapsed and takes no space.
                textBlockDescriptionContainer.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
                borderedLabel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #region IDieUnit

        /// <summary>
        /// Explicit implementation maps the interface's ToolTip onto the element's own ToolTip.
        /// </summary>
        object IDieUnit.ToolTip
        {
            get
            {
                return this.ToolTip;
            }
            set
            {
                this.ToolTip = value;
            }
        }
        #endregion
    }
}
