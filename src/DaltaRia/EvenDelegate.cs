/*
 * Generic delegate type for a void callback that takes one argument of type T.
 */
namespace DaltaRia
{
    public delegate void EvenDelegate<T>(T t);
}
