/*
 * Contract for the multi-die view as a host sees it: the host reaches each die through the number
 * indexer and gets VisualElement to display. It supplies legend colors under text keys, one at a
 * time or in bunches, and listens for click and description-change events.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MultiDiePlugin.Common
{
    /// <summary>
    /// The multi-die plug-in's contract with its host
    /// </summary>
    public interface IMultiDie
    {
        event DieClickedHandler DieClicked;
        event DieDescriptionChangedHandler DieDescriptionChanged;

        IDieUnit this[int dieNumber] { get; }

        FrameworkElement VisualElement { get; }

        bool UseLabelForDescription { get; set; }

        void AddLegend(string text, Color color);

        void AddLegendBunch(IDictionary<string, Color> legendBunch);

        IDictionary<int, string> GetDiesDescriptions();

        IList<int> GetInvalidDieIds(IList<int> ids);

        void ResetToDefault();
    }
}
