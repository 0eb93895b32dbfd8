/*
 * Declares an empty internal generic class taking one type parameter.
 */
namespace LanmeLin{
    internal class Connector<T>{

    }
}
