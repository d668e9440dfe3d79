/*
 * Result of opening the customer-service chat: success, or a code and message on failure.
 */
namespace FenvaDex.Union
{
    public interface IOpenCustomerSystemCallback
    {
        void OnSuc();

        void OnFail(int code, string msg);
    }
}
