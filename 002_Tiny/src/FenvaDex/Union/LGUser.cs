/*
 * The signed-in user a login reports: its token and open id, profile fields, how it signed in,
 * and whether it is real-name verified and an adult.
 */
namespace FenvaDex.Union
{
    public class LGUser
    {
        public string Token;
        public string OpenID;
        public string NickName;
        public string Avatar;
        public string Mobile;
        public LGLoginType LoginType;
        public bool isRealNameVerified;
        public bool isAdult;
    }
}
