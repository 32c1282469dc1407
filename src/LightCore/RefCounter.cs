/*
 * Counts retains and releases and calls the overridable OnNoRef hook when the count drops to zero;
 * the owner argument is ignored.
 */
namespace LightCore
{
    public class RefCounter : IRefCounter
    {
        public int RefCount
        {
            get; private set;
        }

        public void Retain( object refOwner = null )
        {
            RefCount++;
        }

        public void Release( object refOwner = null )
        {
            RefCount--;

            // The hook fires on every release at or below zero.
            if(RefCount <= 0)
            {
                OnNoRef();
            }
        }

        public virtual void OnNoRef()
        {

        }
    }
}
