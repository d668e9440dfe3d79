/*
 * Which account call a native login result answers, numbered as LGLoginInvokeMode: a normal
 * login, an account bind, an account switch.
 */
namespace FenvaDex.Union
{
    public enum LGApiLoginType
    {
        NormalLogin = 1,
        AccountBind = 2,
        SwitchAccount = 3,
    }
}
