/*
 * Holds five grid spacing values with default settings and compares instances by value. Both
 * Equals overloads go through AreEqual, and GetHashCode mixes the same five values, read through
 * their getters.
 */
using System;

internal sealed partial class GridMetrics : IEquatable<GridMetrics>
{
    #region Private Fields

    private int maxValue   = 255;
    private int rowSpacing = 12;
    private int baseDpi    = 96;
    private int margin     = 10;
    private int padding    = 4;

    private static readonly GridMetrics Default = new GridMetrics();
    #endregion Private Fields

    #region Public Constructors

    public GridMetrics() { }
    #endregion Public Constructors

    #region Public Methods

    /// <summary>
    /// An object that is not a GridMetrics becomes null through the as cast before it reaches
    /// AreEqual.
    /// </summary>
    public override bool Equals(object obj) => AreEqual(this, obj as GridMetrics);

    public bool Equals(GridMetrics other) => AreEqual(this, other);

    public override int GetHashCode()
    {
        // Unchecked so overflow wraps instead of throwing; each value is added to the running
        // hash, and the sum is multiplied by the constant.
        unchecked
        {
            int hash = -8832819;
            hash = (hash + GetMaxValue().GetHashCode()) * -1521134295;
            hash = (hash + GetRowSpacing().GetHashCode()) * -1521134295;
            hash = (hash + GetBaseDpi().GetHashCode()) * -1521134295;
            hash = (hash + GetMargin().GetHashCode()) * -1521134295;
            return hash + GetPadding().GetHashCode();
        }
    }
    #endregion Public Methods
}
