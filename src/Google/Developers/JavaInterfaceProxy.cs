/*
 * Abstract base whose constructor accepts an interface name but stores nothing.
 */
namespace Google.Developers
{
public abstract class JavaInterfaceProxy
{
    public JavaInterfaceProxy(string interfaceName)
    {
    }
}
}
