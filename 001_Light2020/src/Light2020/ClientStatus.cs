/*
 * Client connection codes, ONLINE 1 and OFFLINE 2; EnvStatus numbers these differently.
 */
namespace Light2020
{
    public class ClientStatus
    {
        public const int ONLINE = 1;
        public const int OFFLINE = 2;
    }
}
