/*
 * User control whose Text property passes straight through to the Text of its tbText element, so
 * it keeps no copy of its own.
 */
using System.Windows.Controls;

namespace MultiDiePlugin.Common
{
    /// <summary>
    /// Interaction logic for BorderedLabel.xaml
    /// </summary>
    public partial class BorderedLabel : UserControl
    {
        public BorderedLabel()
        {
            InitializeComponent();
        }

        public string Text
        {
            get { return tbText.Text; }
            set
            {
                tbText.Text = value;
            }
        }
    }
}
