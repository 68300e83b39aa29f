/*
 * Online codes where OFFLINE is 0 and ONLINE is 1, unlike ClientStatus.
 */
namespace Light2020
{
    public class EnvStatus
    {
        public const int OFFLINE = 0;
        public const int ONLINE = 1;
    }
}
