// Stand-in for the MEC coroutine library: the scripts only import its namespace.
namespace MEC
{
    public class Timing
    {
    }
}
