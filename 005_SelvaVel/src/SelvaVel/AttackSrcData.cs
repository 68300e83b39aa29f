/*
 * Holds one attack's data as a struct of public fields, so assigning or passing it copies every
 * field and edits never reach the original.
 */
namespace SelvaVel
{
    public struct AttackSrcData
    {
        public long gameID;
        public int attackID;
        public float currentHeat;
        public float gametime;
        public int userId;
        public float x;
        public float y;
        public float z;
        public float compass;
        public int hitType;
        public float speed;
        public float gunYaw;
        public float gunPitch;
        public float freq;
    }
}
