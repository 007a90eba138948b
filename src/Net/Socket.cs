/*
 * Declares an empty singleton component with no members of its own.
 */
namespace Net
{
    public class Socket : MonoSingleton<Socket>
    {
    }
}
