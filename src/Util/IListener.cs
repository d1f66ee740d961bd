/*
 * Listener objects that Listeners0 and Listeners1 fire; callers hand in their own.
 */
namespace Util
{
    public interface IListener
    {
        void Fire();
    }

    public interface IListener<T>
    {
        void Fire(T t);
    }
}
