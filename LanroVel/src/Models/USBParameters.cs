using System;

namespace LanroVel.Models
{
    /// <summary>The family of USB loggers' parameter sets; no such set is made in this program.</summary>
    [Serializable]
    public abstract class USBParameters : Parameters
    {
    }
}
