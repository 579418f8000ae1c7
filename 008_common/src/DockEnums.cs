/*
 * Enums for docking: AllowedDockLocation values are single bits that combine, so Top | Left is 3.
 */
using System;

namespace common
{
    /// <summary>
    /// 允许的边框
    /// </summary>
    [Flags]
    public enum AllowedBorders : int
    {
        None = 0,
    }

    /// <summary>
    /// 允许停靠的位置
    /// </summary>
    [Flags]
    public enum AllowedDockLocation : byte
    {
        Top = 1,
        Left = 2,
        Bottom = 4,
        Right = 8,
        Floating = 16,
    }

    /// <summary>
    /// 停靠位置
    /// </summary>
    public enum DockLocation : byte
    {
        /// <summary>
        /// These values run 1 to 5 and do not match AllowedDockLocation bits.
        /// </summary>
        Top = 1,
        Left = 2,
        Bottom = 3,
        Right = 4,
        Floating = 5,
    }
}
