using System.Collections.Generic;
using LanroVel.Utils;

namespace LanroVel.Models
{
    /// <summary>The signed-in user; the program's start makes it from the account that runs it.</summary>
    public class User
    {
        public User(string username)
        {
            Username = username;
        }

        public string Username { get; }

        public List<UserLog> RecentLogs(int parameterID)
        {
            return new Db().GetUserLogs(Username, parameterID);
        }
    }
}
