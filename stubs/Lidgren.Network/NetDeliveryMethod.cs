// Stand-in for Lidgren.Network (not the original library): the one delivery method 003 uses.
namespace Lidgren.Network
{
    public enum NetDeliveryMethod
    {
        ReliableOrdered,
    }
}
