namespace MultiDiePlugin.Common
{
    /// <summary>
    /// One die of the multi-die model, as the host sees it
    /// </summary>
    public interface IDieUnit
    {
        string ColorKey { get; set; }
        string Description { get; set; }
        /// <summary>
        /// Typed as object like WPF ToolTip, so text or elements fit.
        /// </summary>
        object ToolTip { get; set; }
    }
}
