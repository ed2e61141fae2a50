using System.Collections.Generic;
using System.Windows.Media;

namespace MultiDiePlugin.Common
{
    /// <summary>
    /// Colors of the color keys, by key
    /// </summary>
    public class Legend
    {
        public IDictionary<string, Color> LegendPair { get; } = new Dictionary<string, Color>();

        public void AddLegend(string text, Color color)
        {
            // Dictionary.Add throws on a duplicate or null key, so add each key once.
            LegendPair.Add(text, color);
        }
    }
}
