/*
 * Login details passed between the login window and LoginTask. New instances hold empty strings,
 * the platform user type and the role "expert". On success, LoginTask fills SID and UserName from
 * the server reply.
 */
namespace ZenroTor.Model
{
    class LoginDataInfo
    {
        public LoginDataInfo()
        {
            UserId = string.Empty;
            Password = string.Empty;
            UserType = UserType.UserTypePlatform;
            SID = string.Empty;
            UserName = string.Empty;
            UserRole = "expert";
        }

        public string UserId { get; set; }

        public string Password { get; set; }

        public UserType UserType { get; set; }

        public string SID { get; set; }

        public string UserName { get; set; }

        public string UserRole { get; set; }
    }
}
