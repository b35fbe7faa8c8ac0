// Replacement of the maker's Java-style layer (java.util): a list of objects.
namespace java.util
{
    using System.Collections.Generic;

    public class Vector : List<object>
    {
        public void AddElement(object obj)
        {
            Add(obj);
        }

        public int Size()
        {
            return Count;
        }

        public object ElementAt(int index)
        {
            return this[index];
        }
    }
}
