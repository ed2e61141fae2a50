/*
 * Callback given a die's new description text and the die unit itself.
 */
namespace MultiDiePlugin.Common
{
    public delegate void DieDescriptionChangedHandler(string newText, IDieUnit dieUnit);
}
