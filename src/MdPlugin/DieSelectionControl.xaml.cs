/*
 * Hosts eight die controls on a canvas, places seven of them evenly on a circle and scales the
 * whole view to fit its size. Each die is found by its XAML name, gets an id of slot plus 100, and
 * has its clicks, key changes and description edits routed here, where clicks and descriptions are
 * raised again as public events. A usage count per color key is kept as keys change, and each key
 * is mapped to a highlight color through the Legend, with yellow for keys it does not know.
 * DieColor and UseLabelForDescription are pushed to dies 1 to DieCount.
 */
using MultiDiePlugin.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MultiDiePlugin.PriveVik
{
    /// <summary>
    /// Interaction logic for DieSelectionControl.xaml
    /// </summary>
    public partial class DieSelectionControl : UserControl, IMultiDie
    {
        /// <summary>
        /// Design size of the view; only WIDTH enters the scale factor.
        /// </summary>
        private const double WIDTH = 511, HEIGHT = 511;

        public event DieClickedHandler DieClicked;
        public event DieDescriptionChangedHandler DieDescriptionChanged;

        // Using a DependencyProperty as the backing store for DieCount.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DieCountProperty = DependencyProperty.RegisterAttached("DieCount", typeof(int),
           typeof(DieSelectionControl), new PropertyMetadata(8));

        public static readonly DependencyProperty MultiDieBackgroundProperty = DependencyProperty.RegisterAttached("MultiDieBackground", typeof(Brush),
           typeof(DieSelectionControl), new PropertyMetadata(new SolidColorBrush(Colors.LightGray)));

        public static readonly DependencyProperty MultiDieBorderColorProperty = DependencyProperty.RegisterAttached("MultiDieBorderColor", typeof(Brush),
          typeof(DieSelectionControl), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        public static readonly DependencyProperty DieColorProperty = DependencyProperty.RegisterAttached("DieColor", typeof(Color),
           typeof(DieSelectionControl));

        public int DieCount 
        {
            get { return (int)GetValue(DieCountProperty); }
            set
            {
                SetValue(DieCountProperty, value);
                // Setting the count through this setter also clears dieContainer's children.
                UpdateDieLayout();
            }
        }

        public Brush MultiDieBackground
        {
            get { return (Brush)GetValue(MultiDieBackgroundProperty); }
            set
            {
                SetValue(MultiDieBackgroundProperty, value);
            }
        }

        public Brush MultiDieBorderColor
        {
            get { return (Brush)GetValue(MultiDieBorderColorProperty); }
            set
            {
                SetValue(MultiDieBorderColorProperty, value);
            }
        }

        public Color DieColor
        {
            get { return (Color)GetValue(DieColorProperty); }
            set
            {
                SetValue(DieColorProperty, value);
                // Goes to each die's DieBackground, which shows only while that die has no
                // highlight.
                for (int id = 1; id <= this.DieCount; id++)
                {
                    var dieCtrl = GetDieById(id);
                    dieCtrl.DieBackground = value;
                }
            }
        }

        public double DieRadius
        {
            get
            {
                // The radius is stored as the ButtonDiameter resource, e.g. setting 30 stores 60
                // and reading gives 30 back.
                double diameter = (double)this.Resources["ButtonDiameter"];
                return diameter / 2;
            }
            set
            {
                this.Resources["ButtonDiameter"] = value * 2;
            }
        }

        public IDieUnit this[int dieNumber]
        {
            get
            {
                // Modulo 100 lets callers pass either slot or id: 3 and 103 both give die 3, while
                // 0, 100 or any slot above DieCount gives null.
                int id = dieNumber % 100;
                if (id < 1 || id > this.DieCount)
                    return null;
                return GetDieById(id);
            }
        }

        public IDictionary<int, string> GetDiesDescriptions()
        {
            // Keys are slots 1 to DieCount, not the 101-based DieId.
            var diesDescriptions = new Dictionary<int, string>();
            for (int id = 1; id <= this.DieCount; id++)
            {
                var dieCtrl = GetDieById(id);
                diesDescriptions.Add(id, dieCtrl.Description);
            }
            return diesDescriptions;
        }

        private DieControl GetDieById(int id)
        {
            // Relies on dies being named bDie1, bDie2 and so on; yields null when that name is not
            // a DieControl.
            return this.FindName("bDie" + id) as DieControl;
        }

        private void UpdateDieLayout()
        {
            dieContainer.Children.Clear();
        }
        
        int _radius = 250;
        int _border = 20;

        /// <summary>
        /// Number of dies using each color key; a key is removed instead of dropping to zero.
        /// </summary>
        Dictionary<string, int> _usedColorKeys = new Dictionary<string, int>();

        private Legend Legend { get; set; }

        public void AddLegendBunch(IDictionary<string, Color> legendBunch)
        {
            foreach (var legend in legendBunch)
            {
                Legend.AddLegend(legend.Key, legend.Value);
            }
        }

        public void AddLegend(string text, Color color)
        {
            try
            {
                Legend.AddLegend(text, color);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public DieSelectionControl()
        {
            this.DataContext = this;
            InitializeComponent();
            // Set after InitializeComponent because the setter reaches the named dies.
            DieColor = Colors.DarkGray; //set inital Dies color to gray

            // Seven dies share the circle about -51.43 degrees apart; die 1 starts at -90 + 3 ×
            // -51.43 ≈ -244.3 degrees (lower left), so die 5 lands at -90, straight above the
            // center.
            double angleStep = -360.0 / 7;
            double curAngle = -90 + 3 * angleStep;
            
            for (int iDie = 1; iDie <= 8; iDie++)
            {
                var dieCtrl = GetDieById(iDie);
                dieCtrl.DieLabelColor = new SolidColorBrush(Colors.Black);
                // Die 8 is not placed here and keeps the position the XAML gives it.
                if (iDie != 8)
                {
                    // Orbit radius is _radius minus die radius, border and a 10 unit gap, e.g. 250
                    // - 40 - 20 - 10 = 180 for radius 40; subtracting DieRadius turns the die
                    // center into its top-left corner and adding _radius centers the circle at
                    // (250, 250).
                    double left = Math.Cos(curAngle / 180.0 * Math.PI) * (_radius - this.DieRadius - _border - 10) - this.DieRadius + _radius;
                    double top = Math.Sin(curAngle / 180.0 * Math.PI) * (_radius - this.DieRadius - _border - 10) - this.DieRadius + _radius;
                    curAngle += angleStep;
                    Canvas.SetLeft(dieCtrl, left);
                    Canvas.SetTop(dieCtrl, top);
                }
                // Ids run 101 to 108, the range GetInvalidDieIds accepts when DieCount is 8.
                dieCtrl.DieId = iDie + 100;
                dieCtrl.PreviewMouseLeftButtonDown += Die_PreviewMouseLeftButtonDown;
                dieCtrl.DieColorKeyChanged += DieColorKeyChanged;
                dieCtrl.DieDescriptionChanged += Die_DieDescriptionChanged;
            }
            
            Legend = new Legend();
        }

        public void ResetToDefault()
        {
            // Counts are cleared first, so when each reset empties ColorKey the old key is not
            // found and nothing is decremented; the highlight is still removed.
            _usedColorKeys.Clear();
            for (int id = 1; id <= this.DieCount; id++)
            {
                var dieCtrl = GetDieById(id);
                dieCtrl.ResetControl();
            }
        }

        private void DieColorKeyChanged(string oldKey, string newKey, DieControl dieCtrl)
        {
            //reusage count
            if (oldKey != null && this._usedColorKeys.ContainsKey(oldKey))
                if (this._usedColorKeys[oldKey] == 1)
                    this._usedColorKeys.Remove(oldKey);
                else
                    this._usedColorKeys[oldKey] -= 1;
            
            // E.g. two dies on Krone give Krone 2; moving one to Pontic leaves Krone 1 and adds
            // Pontic 1. Empty keys are never counted.
            if (newKey != null && this._usedColorKeys.ContainsKey(newKey))
                this._usedColorKeys[newKey] += 1;
            else if (newKey != null && newKey != string.Empty)
                this._usedColorKeys.Add(newKey, 1);
            
            // No key removes the highlight, so the die falls back to DieBackground.
            if (newKey == null || newKey == string.Empty)
            {
                dieCtrl.HighlightColor = Colors.Transparent;
                return;
            }

            var clr = Legend.LegendPair.ContainsKey(newKey) ? Legend.LegendPair[newKey] : Colors.Yellow;

            dieCtrl.HighlightColor = clr;
        }

        protected void OnDieClicked(DieEventArgs e)
        {
            if (this.DieClicked != null)
                this.DieClicked(e);
        }

        private void Die_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var dieControl = sender as DieControl;
            // Only presses whose original source is an Ellipse raise DieClicked; presses on the
            // die's text do not.
            if (dieControl != null && e.OriginalSource is Ellipse)
            {
                OnDieClicked(new DieEventArgs(dieControl.DieId, dieControl.Label));
            }
        }

        private void Die_DieDescriptionChanged(string newText, IDieUnit dieCntrl)
        {
            if (this.DieDescriptionChanged != null)
                this.DieDescriptionChanged(newText, dieCntrl);
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            AjustMultiDieSize(e.NewSize);
        }

        private void AjustMultiDieSize(Size newSize)
        {
            // Scales uniformly by the smaller side, e.g. 400 × 255 gives 255 / 511 ≈ 0.5.
            double SIZE = Math.Min(newSize.Height, newSize.Width);
            double scale = SIZE / WIDTH;
            multiDieContainer.LayoutTransform = new ScaleTransform(scale, scale);
        }


        public FrameworkElement VisualElement
        {
            get { return this; }
        }

        public IList<int> GetInvalidDieIds(IList<int> ids)
        {
            // Valid ids are 101 to 100 + DieCount: with 8 dies, [100, 101, 109] gives [100, 109].
            return ids.Where(id => id < 101 || id > 100 + DieCount).ToList();
        }

        private bool _useLabelForDescription;
        public bool UseLabelForDescription
        {
            get {
                return _useLabelForDescription;
            }
            set
            {
                _useLabelForDescription = value;
                // Each die then shows only the presenter matching this flag.
                for (int id = 1; id <= this.DieCount; id++)
                {
                    var dieCtrl = GetDieById(id);
                    dieCtrl.UseLabelForDescription = value;
                }
            }
        }
    }
}
