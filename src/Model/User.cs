/*
 * Holds a user's id, display name, login name and login password as four string properties, each a
 * plain get/set over its private field with no validation or transformation, so the password is
 * kept exactly as assigned.
 */
namespace PTLSystems.Model
{
    public class User
    {
        private string userId;
        private string userName;
        private string loginName;
        private string loginPwd;

        public string LoginName
        {
            get { return loginName; }
            set { loginName = value; }
        }

        public string LoginPwd
        {
            get { return loginPwd; }
            set { loginPwd = value; }
        }

        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
    }
}
