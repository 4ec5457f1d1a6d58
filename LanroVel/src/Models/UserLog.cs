using System;

namespace LanroVel.Models
{
    /// <summary>One audit entry: what a user did to a parameter set.</summary>
    [Serializable]
    public class UserLog
    {
        public DateTime CreatedAt { get; set; }
        public string Username { get; set; }
        public string Action { get; set; }
        public string Details { get; set; }
    }
}
