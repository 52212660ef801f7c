namespace LCARS_Terminal
{
    /// <summary>
    /// Side of an LCARSButton on which its checker is shown; None shows no checker.
    /// </summary>
    public enum CheckerPosition
    {
        None,
        Left,
        Right
    }
}
