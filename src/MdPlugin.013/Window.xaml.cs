/*
 * Window hosting the multi-die control: it registers two legend colors, gives dies 1 to 3 color
 * keys and die 1 a description, and opens an empty titled window on each die click.
 */
using MultiDiePlugin.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MultiDiePlugin.PriveVik
{
    /// <summary>
    /// Interaction logic for Window.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
            bscMultiDie.DieClicked += bscMultiDie_DieClicked;
            bscMultiDie.AddLegend("Krone", Colors.Honeydew);
            bscMultiDie.AddLegend("Pontic", Colors.HotPink);
            // The indexer reduces the number modulo 100, so 1 addresses the same die as 101.
            bscMultiDie[1].ColorKey = "Krone";
            bscMultiDie[1].Description = "Patinet 1";
            bscMultiDie[3].ColorKey = "Krone"; 
            bscMultiDie[2].ColorKey = "Pontic"; 
        }

        void bscMultiDie_DieClicked(DieEventArgs e)
        {
            var wnd = new Window();
            wnd.Title = "Die " + e.DieNumber;
            wnd.Show();   
        }
    }
}
