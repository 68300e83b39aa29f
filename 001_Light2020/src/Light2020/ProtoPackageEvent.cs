/*
 * Event carrying a raw protocol payload together with its ushort command id.
 */
namespace Light2020
{
    public class ProtoPackageEvent : BaseEvent
    {
        public ushort cmd_id;
        public byte[] package;
        public ProtoPackageEvent() : base(EventDef.EVD_PROTO_PACKAGE)
        {

        }
    }
}
