/*
 * Records one signature on a set: its index, the signer's user name and full name, its meaning,
 * and its time.
 */
using System;

namespace LanroVel.Models
{
    /// <summary>One signature on a parameter set.</summary>
    [Serializable]
    public class SignInfo
    {
        public int Index { get; set; }
        public string Username { get; set; }
        public string Fullname { get; set; }
        public string Meaning { get; set; }
        public DateTime Time { get; set; }
    }
}
