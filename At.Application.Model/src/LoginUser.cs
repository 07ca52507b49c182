/*
 * An immutable record of the signed-in user and session, except for PermissionsProfile, which
 * stays settable after construction.
 */
namespace At.Application.Model
{
    public sealed class LoginUser
    {
        public string Name { get; }

        public string UserId { get; }

        public string LoginSessionId { get; }

        public bool IsNormalUser { get; }

        public string ServerAddress { get; }

        public string Password { get; }

        public int MaxSessionLenght { get; }

        /// <summary>
        /// This is the only property that has a public setter. Neither constructor assigns it, so
        /// it starts as null.
        /// </summary>
        public byte[] PermissionsProfile { get; set; }

        public LoginUser(string name, string userId, string loginSessionId, string serverAddress,  bool isNormalUser, int maxSessionLenght)
        {
            Name = name;
            UserId = userId;
            LoginSessionId = loginSessionId;
            ServerAddress = serverAddress;            
            IsNormalUser = isNormalUser;
            MaxSessionLenght = maxSessionLenght;
        }

        /// <summary>
        /// Chains to the first constructor and then adds the password. Objects built with the first
        /// constructor keep Password as null.
        /// </summary>
        public LoginUser(string name, string userId, string loginSessionId, string serverAddress, bool isNormalUser, string password, int maxSessionLength) : this(name, userId, loginSessionId, serverAddress, isNormalUser, maxSessionLength)
        {
            Password = password;
        }
    }
}
