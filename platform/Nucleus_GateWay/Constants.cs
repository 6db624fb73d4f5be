namespace Nucleus_GateWay
{
    // What the data methods of Tools return on success.
    public enum Constants
    {
        RETURN_SUCCESS = 1
    }
}
