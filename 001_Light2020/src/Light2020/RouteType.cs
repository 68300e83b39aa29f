/*
 * Message route codes: server-to-client is 1, client-to-client 2.
 */
namespace Light2020
{
    public class RouteType
    { 
	    public const int ServerToClient = 1; 
        public const int ClientToClient = 2;
    }
}
