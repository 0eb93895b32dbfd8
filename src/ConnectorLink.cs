/*
 * Declares an empty internal generic class taking two type parameters.
 */
namespace LanmeLin{
    internal class ConnectorLink<T, R>{

    }
}
