using UnityEngine;

namespace _CustomUtilities
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// True for null and for a destroyed object.
        /// </summary>
        public static bool IsNull(this Object obj)
        {
            return obj == null;
        }
    }
}
