/*
 * Declares connect and disconnect calls that each return a bool.
 */
namespace GARMERO.NetWork
{
    public interface IConnectManager
    {
        bool Connect();

        bool DisConnect();

    }
}
