// Stands in for the publisher SDK's Java side: the account service. Its login page signs the
// device in as a guest: the user's open id follows from the device id (the same player on every
// run), the session token is new for each login, and the user is real-name verified as an adult.
// The result goes to the global login callback the game set.
using System;
using UnityEngine;

namespace PublisherSdk
{
    public sealed class AccountService
    {
        private const int LoginTypeVisitor = 1;
        private const int InvokeModeNormalLogin = 1;

        internal static readonly AccountService Instance = new AccountService();

        private AndroidJavaProxy globalLoginCallback;

        public void setGlobalLoginCallback(AndroidJavaProxy callback)
        {
            globalLoginCallback = callback;
        }

        public void normalLogin(Activity activity)
        {
            var user = new User(LoginTypeVisitor, "guest" + AppLog.getDid(), Guid.NewGuid().ToString("N"));
            globalLoginCallback.Invoke("onSuccess", user, InvokeModeNormalLogin);
        }
    }

    public sealed class User
    {
        private readonly int loginType;
        private readonly string openId;
        private readonly string token;

        public User(int loginType, string openId, string token)
        {
            this.loginType = loginType;
            this.openId = openId;
            this.token = token;
        }

        public string getToken()
        {
            return token;
        }

        public string getOpenId()
        {
            return openId;
        }

        public string getNickName()
        {
            return "Guest" + openId.Substring(openId.Length - 4);
        }

        public string getAvatar()
        {
            return "";
        }

        public string getMobile()
        {
            return "";
        }

        public int getLoginType()
        {
            return loginType;
        }

        public bool isRealNameVerified()
        {
            return true;
        }

        public bool isAdult()
        {
            return true;
        }
    }
}
